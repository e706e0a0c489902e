/*
 * Wraps a standard-reference scope from the properties model as a full-MDM scope. The
 * PropertyOwnerScope base does the shared wrapping, and this class only sets its API identifier.
 */
using Welletec.Polynom.Api.Service.Events;
using Welletec.Polynom.Api.Service.Events.ApiEntityEvents;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;
using Welletec.Polynom.Common.Subscriptions;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>Область действия свойства со стандартной ссылкой</summary>
    public class AllStandardReferencesScope : PropertyOwnerScope, IAllStandardReferencesScope
    {
        #region Implementation of PropertyOwnerScope
        /// <summary>
        /// All five arguments go unchanged to the base constructor, which runs before the body
        /// below.
        /// </summary>
        public AllStandardReferencesScope(IAllStandardReferences propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // nameof yields the name of an existing ObjectType member, so the parse succeeds and
            // the identifier pairs AllStandardReferences with the ObjectId of the inherited
            // wrapper.
            if (Enum.TryParse(nameof(ObjectType.AllStandardReferences), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
    }
}
