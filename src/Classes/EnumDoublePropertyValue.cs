/*
 * Adapts a wrapped property value of a double-valued enumeration into the full MDM API object,
 * using the same constructor pattern as the definition: store the wrapped value, subscribe to it
 * at highest priority, then set the identifier. The item is exposed in two ways. Value converts
 * the wrapped item through the registry factory, while Item reads it by casting the wrapped value.
 * Liveness, storage type, write access and equality are all taken from the wrapped value.
 */
#nullable enable
using System;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Internal;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Classes;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Each instance wraps exactly one wrapped property value, which is fixed at construction.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EnumDoublePropertyValue : EnumWithDescriptionPropertyValue, IEnumDoublePropertyValue
    {
        private readonly IFullMdmFactory _factory;

        public EnumDoublePropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyValue wrapperEnumDoublePropertyValue,
            IFullMdmFactory factory,
            Extensions.Manual.IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperEnumDoublePropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumDoublePropertyValue = wrapperEnumDoublePropertyValue;
            _factory = factory;
            // Subscribes to the wrapped value at highest priority before the identifier is set.
            MainPropertySubscriber.SubscribeTo(WrapperEnumDoublePropertyValue, new SubscriptionInfo(SubscriptionPriority.Highest), default);

            // If ObjectType has no member with this name, Identifier is not assigned here.
            if (Enum.TryParse("EnumDoublePropertyValue", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumDoublePropertyValue.ObjectId);
        }
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumDoublePropertyValue.StorageType);
        public override bool WrapperWriteAccess => WrapperEnumDoublePropertyValue.WriteAccess;
        /// <summary>
        /// Calls the factory on every read to convert the wrapped value's item.
        /// </summary>
        public IEnumDoubleItem Value => Registry.Factory.CreateEnumDoubleItem(WrapperEnumDoublePropertyValue.Value);
        /// <summary>
        /// The explicit interface member returns the same factory-made item as Value.
        /// </summary>
        Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleItem IEnumDoublePropertyValueData.Value => Value;
        public Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyValue WrapperEnumDoublePropertyValue { get; }
        public Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue WrapperEnumWithDescriptionPropertyValue => WrapperEnumDoublePropertyValue;
        public Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperEnumDoublePropertyValue;

        /// <summary>
        /// Equality is decided by the wrapped objects; a null other passes null to Equals.
        /// </summary>
        public bool Equals(EnumDoublePropertyValue? other) => ((object)WrapperEnumDoublePropertyValue).Equals(other?.WrapperEnumDoublePropertyValue);
        /// <summary>
        /// Null-conditional, so a missing wrapped value counts as not alive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperEnumDoublePropertyValue?.IsAlive == true;
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperEnumDoublePropertyValue?.SignAllDerived();
        }

        /// <summary>
        /// Explicit implementation that forwards to the typed Item below.
        /// </summary>
        Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue.Item => Item;

        /// <summary>
        /// Unlike Value, this skips the factory and casts the wrapped value to IEnumDoubleValue;
        /// the cast throws if the wrapped value does not implement that interface.
        /// </summary>
        public Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleItem Item =>
            ((Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleValue)WrapperEnumDoublePropertyValue).Item;
    }
}
#pragma warning restore CS8604, CS8602, CS8604
