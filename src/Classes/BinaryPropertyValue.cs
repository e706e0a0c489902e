/*
 * Adapts a binary property value from the wrapper model into the FullMdm model, on top of
 * RawPropertyValue. The constructor keeps the wrapper, subscribes to it once and sets the
 * identifier when ObjectType has a member named BinaryPropertyValue. The raw and general value
 * views return that same wrapper. Storage type, write access and liveness are read from the
 * wrapper on each call, and ToValueData goes back through the registry's factory.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using IWrapperBinaryPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyValue;
using IWrapperRawPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.IRawPropertyValue;
using IWrapperPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Реализация значений двоичных свойств
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class BinaryPropertyValue : RawPropertyValue, IBinaryPropertyValue
    {
        private readonly IFullMdmFactory _factory;

        public BinaryPropertyValue(IWrapperBinaryPropertyValue wrapperBinaryPropertyValue,
                                   IFullMdmFactory factory,
                                   IFullMdmRegistry registry,
                                   ISubscriptionsManager subscriptionsManager,
                                   IObjectIdMapper objectIdMapper) : base(wrapperBinaryPropertyValue,
                                                                          factory,
                                                                          registry,
                                                                          subscriptionsManager,
                                                                          objectIdMapper)
        {
            // Set before the subscription and the identifier, both of which read this property.
            WrapperBinaryPropertyValue = wrapperBinaryPropertyValue;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperBinaryPropertyValue, new SubscriptionInfo(), SubscriptionMode.Once);

            // If ObjectType lacks a member of this name, TryParse fails and Identifier is left as
            // the base constructor set it.
            if (System.Enum.TryParse("BinaryPropertyValue", out ObjectType localObjectType))
            {
                Identifier = new ApiObjectIdentifier(localObjectType, WrapperBinaryPropertyValue.ObjectId);
            }
        }

        public IWrapperBinaryPropertyValue WrapperBinaryPropertyValue { get; }

        /// <summary>
        /// Both views are the same wrapper reference, typed as its base interfaces.
        /// </summary>
        public IWrapperRawPropertyValue WrapperRawPropertyValue => WrapperBinaryPropertyValue;

        public IWrapperPropertyValue WrapperPropertyValue => WrapperBinaryPropertyValue;

        public override ObjectStorageType WrapperStorageType
        {
            // Converted on every read, so nothing is cached here.
            get { return WrapperBinaryPropertyValue.StorageType.ToObjectStorageType(); }
        }


        public override bool WrapperWriteAccess
        {
            get { return WrapperBinaryPropertyValue.WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapper reads as not alive instead of throwing.
            return WrapperBinaryPropertyValue?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Signs the base part first, then the wrapper's derived objects when the wrapper
            // exists.
            base.WrapperSignAllDerived();
            WrapperBinaryPropertyValue?.SignAllDerived();
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override Extensions.SpecInterfaces.IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperBinaryPropertyValue) as BinaryPropertyValue;
    }
}
