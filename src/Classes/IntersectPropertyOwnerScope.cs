/*
 * Wraps an intersection scope from the properties model as a full-MDM scope. The
 * PropertyOwnerScope base holds the shared wrapping state, and this constructor only adds the API
 * identifier.
 */
using System.Linq.Expressions;
using Welletec.Polynom.Api.Service.Events;
using Welletec.Polynom.Api.Service.Events.ApiEntityEvents;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using System;
using Welletec.Polynom.Common.Subscriptions;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>Область действия с пересечением</summary>
    public class IntersectPropertyOwnerScope : PropertyOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IIntersectPropertyOwnerScope
    {
        #region Implementation of PropertyOwnerScope
        /// <summary>
        /// The wrapped scope and the four services are passed straight to the base constructor,
        /// which completes before the identifier is built.
        /// </summary>
        public IntersectPropertyOwnerScope(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IIntersectPropertyOwnerScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // nameof names an existing ObjectType member, so the parse succeeds and
            // IntersectPropertyOwnerScope is paired with the ObjectId of the inherited wrapper.
            if (Enum.TryParse(nameof(ObjectType.IntersectPropertyOwnerScope), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
    }
}
