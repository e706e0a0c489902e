/*
 * Exposes a color-valued property definition by delegating to an underlying definition object from
 * the properties model, and converts color values between System.Drawing.Color, the API value-data
 * form and a serialized integer. The constructor stores the underlying definition, subscribes to
 * it and sets the object identifier. The Wrapper* views and the liveness, access and storage
 * members all read that same object. Assigning a value runs from a Color through
 * CreateColorPropertyValueData, which builds new value data from a proxy, into the inherited
 * AssignPropertyValue, whose result is cast back to the color value interface.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using IBaseGroupMember = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBaseGroupMember;
using IColorPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IColorPropertyDefinition;
using IColorPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IColorPropertyValue;
using IComparingConditionDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinition;
using IComparingConditionDefinitionEnd = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinitionEnd;
using IPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition;
using IPropertyValueData = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData;
#nullable enable
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ColorPropertyDefinition : PropertyDefinition, IColorPropertyDefinition
    {
        private readonly IFullMdmFactory _factory; 
        /// <summary>
        /// The underlying definition goes to the base constructor as well as into
        /// WrapperColorPropertyDefinition below.
        /// </summary>
        public ColorPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition wrapperColorPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperColorPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Assigned first because the subscription and the identifier below both read this
            // property; moving it later would make them see null.
            WrapperColorPropertyDefinition = wrapperColorPropertyDefinition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperColorPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.AfterEverything));
            // The type is parsed from a string; if ObjectType has no member named
            // ColorPropertyDefinition, TryParse returns false and Identifier is not assigned here.
            if (Enum.TryParse<ObjectType>("ColorPropertyDefinition", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperColorPropertyDefinition.ObjectId);
            }
        }
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition WrapperColorPropertyDefinition {get;}
        /// <summary>
        /// This and the following Wrapper* views return the same underlying definition, typed as
        /// each interface it implements, so callers reach it through any of them without a cast.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperColorPropertyDefinition;
        public IDeleteable WrapperDeleteableApiObject => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperColorPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperColorPropertyDefinition;
        /// <summary>
        /// Storage type is read from the underlying definition on each access and mapped to this
        /// layer's ObjectStorageType through ToObjectStorageType.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperColorPropertyDefinition.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperColorPropertyDefinition.WriteAccess;
        public override bool WrapperIsAlive()
        {
            // Both a null underlying definition and one whose IsAlive is false give false.
            return WrapperColorPropertyDefinition?.IsAlive == true;
        }
        public override void WrapperSignAllDerived()
        {
            // The inherited signing runs first, then the underlying definition's own
            // SignAllDerived; a null definition skips the second step.
            base.WrapperSignAllDerived();
            WrapperColorPropertyDefinition?.SignAllDerived();
        }

        /// <summary>
        /// Casts the value data to IColorPropertyValueData, so any other kind of value data throws
        /// InvalidCastException; this variant passes the Color itself, while the serialize variant
        /// below passes its ARGB integer.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IColorPropertyValueData)propertyValue).Color);

        /// <summary>
        /// Example: Color.Red gives ToArgb() -65536 (0xFFFF0000), which is stored; the deserializer
        /// turns it back with Convert.ToInt32 and Color.FromArgb into a color with the same ARGB
        /// but not a named one, and a null input becomes 0, which is transparent black.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IColorPropertyValueData)propertyValue).Color.ToArgb());

        /// <summary>
        /// The serialized color is its ARGB number.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateColorPropertyValueData(System.Drawing.Color.FromArgb(System.Convert.ToInt32(propertyValue)));

        /// <summary>
        /// The proxy holds the color and the common model registry; the factory builds the data
        /// from that proxy with its hash and signature, and a result that is not
        /// IColorPropertyValueData throws InvalidCastException on the cast.
        /// </summary>
        public Extensions.SpecInterfaces.IColorPropertyValueData CreateColorPropertyValueData(System.Drawing.Color value)
        {
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ColorPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IColorPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Each call creates fresh value data from the color and then assigns it through the data
        /// overload below.
        /// </summary>
        public Interfaces.IColorPropertyValue AssignColorPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Drawing.Color value) => AssignColorPropertyValue(owner, contract, CreateColorPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignColorPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Drawing.Color value) => AssignColorPropertyValue(owner, contract, value);

        /// <summary>
        /// Delegates to the inherited AssignPropertyValue and casts its result to
        /// IColorPropertyValue; a result of another type throws InvalidCastException.
        /// </summary>
        public Interfaces.IColorPropertyValue AssignColorPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IColorPropertyValueData data) => (Interfaces.IColorPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
