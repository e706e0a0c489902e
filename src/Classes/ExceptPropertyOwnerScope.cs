/*
 * Wraps an exclusion scope from the properties model as a full-MDM scope. The PropertyOwnerScope
 * base carries the shared wrapping state, and this class only adds its API identifier.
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
    /// <summary>Область действия с исключением</summary>
    public class ExceptPropertyOwnerScope : PropertyOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IExceptPropertyOwnerScope
    {
        #region Implementation of PropertyOwnerScope
        /// <summary>
        /// The wrapped scope, factory, subscriptions manager, id mapper and registry all go to the
        /// base constructor, which finishes before the identifier is built.
        /// </summary>
        public ExceptPropertyOwnerScope(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IExceptPropertyOwnerScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // nameof names an existing ObjectType member, so the parse succeeds and
            // ExceptPropertyOwnerScope is paired with the ObjectId of the inherited wrapper.
            if (Enum.TryParse(nameof(ObjectType.ExceptPropertyOwnerScope), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
    }
}
