/*
 * Wraps a dynamic-properties scope from the properties model as a full-MDM scope. The
 * PropertyOwnerScope base does the shared wrapping, and the constructor only sets the API
 * identifier.
 */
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
    /// <summary>Базовая область действия выражения "динамические свойства"</summary>
    public class DynamicPropertyOwnerScope : PropertyOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDynamicPropertyOwnerScope
    {
        #region Implementation of PropertyOwnerScope
        /// <summary>
        /// The properties-model scope and the four services go straight to the base constructor,
        /// which runs before the identifier is set.
        /// </summary>
        public DynamicPropertyOwnerScope(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IDynamicPropertyOwnerScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // The type name here is a plain string, not nameof. If ObjectType has no member
            // spelled exactly this way, TryParse returns false and Identifier is not assigned.
            if (Enum.TryParse("DynamicPropertyOwnerScope", out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
    }
}
