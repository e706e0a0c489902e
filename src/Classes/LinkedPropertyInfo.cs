/*
 * Exposes a wrapper-level linked property info as an API object, returning its link definition end
 * and linkable item as API objects built by the factory. Setting the linkable item stores that
 * item's wrapper linkable back on the wrapped info. The constructor subscribes to the wrapped info
 * at medium priority and sets the identifier from its object id.
 */
using System;
using Welletec.Polynom.Api.Service.Internal.Model;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkedPropertyInfo : ApiObject, ILinkedPropertyInfo
    {
        private readonly IFullMdmFactory _factory;

        public LinkedPropertyInfo(
            Wrapper.Properties.Extensions.Model.Formulas.ILinkedPropertyInfo wrapperLinkedPropertyInfo,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
            ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperLinkedPropertyInfo = wrapperLinkedPropertyInfo;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperLinkedPropertyInfo, new SubscriptionInfo(SubscriptionPriority.Medium));

            // Identifier is set only when parsing the enum member's own name succeeds; otherwise
            // the constructor returns early.
            if (!Enum.TryParse(Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType.LinkedPropertyInfo.ToString(), out Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectType)) return;
            Identifier = new ApiObjectIdentifier(objectType, WrapperLinkedPropertyInfo.ObjectId);
        }

        #region Class properties

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperLinkedPropertyInfo.LinkDefinitionEnd) as ILinkDefinitionEnd;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public ILinkable LinkableItem
        {
            get => _factory.Create(WrapperLinkedPropertyInfo.LinkableItem) as ILinkable;
            // Assigning null stores null on the wrapped info, because the null-conditional passes
            // it through.
            set => WrapperLinkedPropertyInfo.LinkableItem = value?.WrapperLinkable;
        }

        #endregion
        #region Class implementations

        /// <summary>
        /// Write access is taken directly from the wrapped info.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperLinkedPropertyInfo.WriteAccess;
        #endregion

        public Wrapper.Properties.Extensions.Model.Formulas.ILinkedPropertyInfo WrapperLinkedPropertyInfo { get; }
    }
}
