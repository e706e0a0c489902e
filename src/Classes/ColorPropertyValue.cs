/*
 * Presents a single color property value by reading through to an underlying value object from the
 * properties model. The constructor stores that object, subscribes to it and sets the identifier.
 * The color, storage type, write access, byte form, liveness and equality are all read from the
 * underlying object rather than from copies held here. ToValueData hands the underlying value to
 * the registry's factory to get an object of this layer back.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Common.Values.Color;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Color = System.Drawing.Color;
using ColorPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Classes.ColorPropertyDefinition;
using ColorPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Classes.ColorPropertyValue;
using IColorPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IColorPropertyDefinition;
using IColorPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IColorPropertyValue;
using IPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition;
using IPropertyValueData = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData;
#nullable enable
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ColorPropertyValue : PropertyValue, IColorPropertyValue
    {
        private readonly IFullMdmFactory _factory; 
        public ColorPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue wrapperColorPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperColorPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Assigned before the subscription and the identifier, both of which read it.
            WrapperColorPropertyValue = wrapperColorPropertyValue;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperColorPropertyValue, new SubscriptionInfo(SubscriptionPriority.AfterEverything));
            // If ObjectType has no member named ColorPropertyValue, TryParse fails and Identifier
            // is not assigned here.
            if (Enum.TryParse<ObjectType>("ColorPropertyValue", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperColorPropertyValue.ObjectId);
            }
        }
        /// <summary>
        /// Read from the underlying value on each access, so a change there shows here at once.
        /// </summary>
        public Color Color => WrapperColorPropertyValue.Color;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue WrapperColorPropertyValue {get;}
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperColorPropertyValue;
        public override ObjectStorageType WrapperStorageType => WrapperColorPropertyValue.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperColorPropertyValue.WriteAccess;
        /// <summary>
        /// Equality is the underlying values' equality; a null other passes null to that Equals,
        /// whose result decides the answer.
        /// </summary>
        public bool Equals(ColorPropertyValue? other)
        {
            return WrapperColorPropertyValue.Equals(other?.WrapperColorPropertyValue);
        }
        /// <summary>
        /// The byte form comes from the underlying value as it is.
        /// </summary>
        public override byte[] ToBytes()
        {
            return WrapperColorPropertyValue.ToBytes();
        }
        public override bool WrapperIsAlive()
        {
            // False when the underlying value is null or not alive.
            return WrapperColorPropertyValue?.IsAlive == true;
        }
        public override void WrapperSignAllDerived()
        {
            // Inherited signing runs first, then the underlying value's; a null value skips its
            // part.
            base.WrapperSignAllDerived();
            WrapperColorPropertyValue?.SignAllDerived();
        }

        /// <summary>
        /// Asks the registry's factory for the object standing for the underlying value; the
        /// as-cast yields null if that object is not a ColorPropertyValue.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperColorPropertyValue) as ColorPropertyValue;
    }
}
