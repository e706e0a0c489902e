/*
 * Wraps an image property value from the properties layer as a full-MDM RawPropertyValue. The
 * constructor stores the wrapped value, subscribes to it at high priority and sets Identifier from
 * its ObjectId. The `new` properties expose that same wrapped object as a raw property value and
 * as a property value. Liveness is false whenever the wrapped object is not an IAbleToDie.
 * ToValueData asks the registry factory for an API object built from the wrapped value.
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
using MdmProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyValue;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="IImagePropertyValue"/>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ImagePropertyValue : RawPropertyValue, IImagePropertyValue
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает экземпляр значения свойства типа «Изображение».
        /// </summary>
        public ImagePropertyValue(MdmProperties wrapperImagePropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperImagePropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperImagePropertyValue = wrapperImagePropertyValue;
            _factory = factory;

            // The subscription passes the property assigned just above, so this order is required.
            MainPropertySubscriber.SubscribeTo(WrapperImagePropertyValue, new SubscriptionInfo(SubscriptionPriority.High));

            if (Enum.TryParse(nameof(ObjectType.ImagePropertyValue), out ObjectType objectType))
            {
                // The ObjectType parsed from the member's own name is combined with the wrapped
                // value's ObjectId.
                Identifier = new ApiObjectIdentifier(objectType, WrapperImagePropertyValue.ObjectId);
            }
        }

        #region Generated

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyValue WrapperImagePropertyValue { get; }

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.IRawPropertyValue WrapperRawPropertyValue => WrapperImagePropertyValue;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperImagePropertyValue;

        /// <inheritdoc/>
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperImagePropertyValue.StorageType.ToObjectStorageType();

        /// <inheritdoc/>
        public override bool WrapperWriteAccess => ((IStoreable)WrapperImagePropertyValue).WriteAccess;

        /// <inheritdoc/>
        public override bool WrapperIsAlive() => (WrapperImagePropertyValue as IAbleToDie)?.IsAlive ?? false;

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base is signed before the wrapped value; the nullable cast lets a null wrapped
            // value be skipped.
            base.WrapperSignAllDerived();
            ((IModelObject?)WrapperImagePropertyValue)?.SignAllDerived();
        }
        #endregion

        /// <summary>
        /// The factory result is converted with `as`, so ToValueData returns null instead of
        /// throwing when the factory builds something other than an ImagePropertyValue for the
        /// wrapped value.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperImagePropertyValue) as ImagePropertyValue;
    }
}
