/*
 * Wraps an image property definition from the properties layer as a full-MDM PropertyDefinition
 * and adds conversion and assignment of image values. The constructor stores the wrapped
 * definition, subscribes to it at high priority and sets Identifier from its ObjectId. The many
 * `new` properties expose that one wrapped object under each base-level interface it implements.
 * Image values travel as byte arrays: CreateImagePropertyValueData wraps the bytes in a proxy and
 * asks the registry factory for value data, and the AssignImagePropertyValue overloads chain from
 * bytes to data to the inherited AssignPropertyValue.
 */
#nullable enable
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using MdmProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="IImagePropertyDefinition"/>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ImagePropertyDefinition : PropertyDefinition, IImagePropertyDefinition
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает экземпляр описания свойства типа «Изображение».
        /// </summary>
        public ImagePropertyDefinition(MdmProperties wrapperImagePropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperImagePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperImagePropertyDefinition = wrapperImagePropertyDefinition;
            _factory = factory;

            // The wrapped definition must already be stored here, because both the subscription
            // and the Identifier below read it through WrapperImagePropertyDefinition.
            MainPropertySubscriber.SubscribeTo(WrapperImagePropertyDefinition, new SubscriptionInfo(SubscriptionPriority.High));

            // Identifier pairs the ObjectType parsed from the member's own name with the wrapped
            // definition's ObjectId.
            if (Enum.TryParse(nameof(ObjectType.ImagePropertyDefinition), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperImagePropertyDefinition.ObjectId);
            }
        }

        #region Generated

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition WrapperImagePropertyDefinition { get; }

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperImagePropertyDefinition;

        /// <inheritdoc/>
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperImagePropertyDefinition.StorageType.ToObjectStorageType();

        /// <inheritdoc/>
        public override bool WrapperWriteAccess => ((IStoreable)WrapperImagePropertyDefinition).WriteAccess;

        /// <inheritdoc/>
        public override bool WrapperIsAlive() => (WrapperImagePropertyDefinition as IAbleToDie)?.IsAlive ?? false;

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base is signed first, then the wrapped definition viewed as IModelObject;
            // because the cast is to a nullable type, a null wrapped object is skipped rather than
            // throwing.
            base.WrapperSignAllDerived();
            ((IModelObject?)WrapperImagePropertyDefinition)?.SignAllDerived();
        }

        /// <inheritdoc/>
        public override bool UseValueHash() => true;

        #endregion

        /// <summary>
        /// The value is cast to IImagePropertyValueData, so any other kind of value data throws
        /// InvalidCastException; its byte Value is handed to the inherited CreateApiPropValueData.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IImagePropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization uses the same API shape as plain conversion, so the image bytes go out
        /// unchanged.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// Deserialization expects the raw object to be a byte array; any other runtime type throws
        /// InvalidCastException before any value data is built.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateImagePropertyValueData((byte[])propertyValue);

        /// <summary>
        /// Builds new value data from bytes without attaching it to any owner; the assignment
        /// overloads call this to turn bytes into data.
        /// </summary>
        public Extensions.SpecInterfaces.IImagePropertyValueData CreateImagePropertyValueData(byte[] value)
        {
            // The proxy is bound to the common model registry, and its Hash and signature are
            // passed to the factory together with the proxy itself.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ImagePropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IImagePropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Converts the bytes to value data first and then defers to the data overload, so every
        /// byte-based assignment ends in the inherited AssignPropertyValue.
        /// </summary>
        public Interfaces.IImagePropertyValue AssignImagePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, byte[] value) => AssignImagePropertyValue(owner, contract, CreateImagePropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignImagePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, byte[] value) => AssignImagePropertyValue(owner, contract, value);

        /// <summary>
        /// The result of AssignPropertyValue is cast to IImagePropertyValue, so a result of any
        /// other type throws InvalidCastException instead of returning null.
        /// </summary>
        public Interfaces.IImagePropertyValue AssignImagePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IImagePropertyValueData data) => (Interfaces.IImagePropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
