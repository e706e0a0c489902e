/*
 * Wraps a named scope from the properties model as a full-MDM scope. It keeps a typed reference to
 * that scope so the name can be read through it. The PropertyOwnerScope base handles the rest of
 * the wrapping.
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
    /// <summary>Область действия с именем</summary>
    public class NamedPropertyOwnerScope : PropertyOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.INamedPropertyOwnerScope
    {
        #region Implementation of PropertyOwnerScope
        public NamedPropertyOwnerScope(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.INamedPropertyOwnerScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // This must come before the identifier step, which reads ObjectId from this property.
            // Swapping the two lines would dereference a null reference.
            WrapperNamedPropertyOwnerScope = propertyOwnerScope;
            // nameof names an existing ObjectType member, so the parse succeeds and Identifier is
            // set.
            if (Enum.TryParse(nameof(ObjectType.NamedPropertyOwnerScope), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperNamedPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
        
        /// <summary>
        /// Получить исходный объект
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.INamedPropertyOwnerScope WrapperNamedPropertyOwnerScope { get; }
        /// <summary>
        /// Read from the wrapped scope on each access, so a rename there shows up here without any
        /// cached copy.
        /// </summary>
        public string Name => WrapperNamedPropertyOwnerScope.Name;
    }
}
