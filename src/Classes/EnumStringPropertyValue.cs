/*
 * Adapts an inner enum-string property value to the FullMdm interface, forwarding storage type,
 * write access, liveness and signing to the wrapped value it is constructed with. Value rewraps
 * the inner item through the registry factory on every read, and the explicit interface members
 * expose that item to the value-data and enum-with-description contracts. Equality between two
 * instances compares their wrapped values.
 */
using System;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common.Values.EnumWithDescription;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class EnumStringPropertyValue : EnumWithDescriptionPropertyValue, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringPropertyValue, IEquatable<EnumStringPropertyValue>
    {
        /// <summary>
        /// The inner value that both Wrapper*PropertyValue views below return.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyValue WrapperEnumStringPropertyValue { get; }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue WrapperEnumWithDescriptionPropertyValue => WrapperEnumStringPropertyValue;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperEnumStringPropertyValue;

        private readonly IFullMdmFactory _factory;

        public EnumStringPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyValue wrapperEnumStringPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperEnumStringPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumStringPropertyValue = wrapperEnumStringPropertyValue;
            _factory = factory;

            // Subscribes the base's MainPropertySubscriber to the wrapped value at the highest
            // priority.
            MainPropertySubscriber.SubscribeTo(WrapperEnumStringPropertyValue, new SubscriptionInfo(SubscriptionPriority.Highest), SubscriptionMode.Default);

            ObjectType objectType;
            // Identifier is set only when this literal name parses as an ObjectType member;
            // otherwise the base's value stays.
            if (Enum.TryParse("EnumStringPropertyValue", out objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumStringPropertyValue.ObjectId);
            }
        }

        public override ObjectStorageType WrapperStorageType
        {
            get { return EnumConverter.ToObjectStorageType(WrapperEnumStringPropertyValue.StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return WrapperEnumStringPropertyValue.WriteAccess; }
        }

        public bool Equals(EnumStringPropertyValue other)
        {
            // Equality is the wrapped value's own Equals. A null other passes null to it, so the
            // result for null depends on that inner Equals.
            return WrapperEnumStringPropertyValue.Equals(other?.WrapperEnumStringPropertyValue);
        }

        public override bool WrapperIsAlive()
        {
            // A missing wrapped value counts as not alive.
            return WrapperEnumStringPropertyValue?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base signs its derived objects first, then the wrapped value is signed if
            // present.
            base.WrapperSignAllDerived();

            WrapperEnumStringPropertyValue?.SignAllDerived();
        }
        
        /// <summary>
        /// Not cached: each read calls the factory again on the inner item.
        /// </summary>
        public global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem Value => Registry.Factory.CreateEnumStringItem(WrapperEnumStringPropertyValue.Value);

        /// <summary>
        /// The value-data interface gets the same rewrapped item as Value.
        /// </summary>
        global::Welletec.Polynom.Common.Values.EnumWithDescription.String.IEnumStringItem IEnumStringPropertyValueData.Value => Value;

        /// <summary>
        /// Exposes this class's Item member through the enum-with-description value interface.
        /// </summary>
        global::Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem IEnumWithDescriptionValue.Item => Item;
    }
}
