/*
 * Wraps a full-text search scope from the properties model as a full-MDM scope. The shared
 * wrapping lives in the PropertyOwnerScope base, so this class only fixes its API identifier.
 */
using System.Linq.Expressions;
using Welletec.Polynom.Api.Service.Events;
using Welletec.Polynom.Api.Service.Events.ApiEntityEvents;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;
using System;
using Welletec.Polynom.Common.Subscriptions;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>Область действия выражения полнотекстового поиска</summary>
    public class FullTextSearchScope : PropertyOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullTextSearchScope
    {
        #region Implementation of PropertyOwnerScope
        /// <summary>
        /// Every argument is forwarded unchanged to the base constructor, which has already run
        /// when the identifier line executes.
        /// </summary>
        public FullTextSearchScope(Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText.IFullTextSearchScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
        {
            // nameof names an existing ObjectType member, so the parse succeeds and
            // FullTextSearchScope is paired with the ObjectId of the inherited wrapper.
            if (Enum.TryParse(nameof(ObjectType.FullTextSearchScope), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperPropertyOwnerScope.ObjectId);
        }

        #endregion Implementation of PropertyOwnerScope
    }
}
