/*
 * Exposes a string attribute's read-only value through the API model, reading it from the wrapped
 * attribute on each access. The constructor subscribes to the wrapped attribute and builds the
 * identifier from its ObjectId. Deletion depends on the owner: an attribute owned by an element is
 * removed through the element logger, and any other attribute is deleted directly.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using WrapperFullMdm = Welletec.Polynom.Wrapper.FullMdm;
using WrapperCommon = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using EngineCommon = Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Extensions;
    using Extensions.Manual;
    using FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class StringAttribute : ApiObject, WrapperFullMdm.Interfaces.IStringAttribute
    {
        private readonly IFullMdmFactory _factory;

        public StringAttribute(WrapperCommon.StringAttributes.IStringAttribute wrapperStringAttribute,
            IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperStringAttribute = wrapperStringAttribute;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperStringAttribute, new SubscriptionInfo(SubscriptionPriority.Normal));

            if (Enum.TryParse<WrapperFullMdm.Enums.ObjectType>(nameof(StringAttribute), out var thisType))
            {
                Identifier = new ApiObjectIdentifier(thisType, WrapperStringAttribute.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string Value => WrapperStringAttribute.Value;

        public WrapperCommon.StringAttributes.IStringAttribute WrapperStringAttribute { get; }

        /// <summary>
        /// The cast is evaluated on each access and throws InvalidCastException if the wrapped
        /// attribute does not implement IDeleteable.
        /// </summary>
        public new WrapperCommon.IDeleteable WrapperDeleteableApiObject => (WrapperCommon.IDeleteable)WrapperStringAttribute;
        public override WrapperFullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperStringAttribute.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperStringAttribute.WriteAccess;

        public override bool WrapperIsAlive() => WrapperStringAttribute?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperStringAttribute?.SignAllDerived();
        }

        public void Delete()
        {
            // The as cast gives null both when there is no owner and when the owner is not an
            // element, and both cases take the direct delete path.
            var owner = WrapperStringAttribute.StringAttributeOwner as WrapperProperties.StandardReferences.IElement;

            if (owner == null)
            {
                WrapperStringAttribute.Delete();
            }
            else
            {
                // Delete is handed over as a delegate, together with the owner and the attribute,
                // rather than being invoked here, so the removal runs through the element logger.
                Registry.EventLoggersSource.ElementLogger.LogRemovingExtraLocation(WrapperStringAttribute.Delete, owner, WrapperStringAttribute);
            }
        }
    }
}
