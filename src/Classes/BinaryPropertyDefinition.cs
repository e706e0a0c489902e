/*
 * Adapts a binary property definition from the wrapper model into the FullMdm model, and converts
 * binary values between their data form and the API value form. The constructor keeps the wrapper,
 * subscribes to it once and sets the identifier. Every interface view property returns that same
 * wrapper under another type, and storage type, write access and liveness are read from it on each
 * call. Bytes go through CreateBinaryPropertyValueData to become value data. From there they go
 * either to ApiPropValueData or, through the base AssignPropertyValue, onto an owner under a
 * contract.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using IWrapperBinaryPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition;
using IWrapperPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using IWrapperDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;
using IWrapperCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using IWrapperAbsoluteCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
using IWrapperBaseGroupMember = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
using IWrapperPropertyQualifier = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;
using IWrapperAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IWrapperAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IWrapperAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IWrapperAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Компиляция определения свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class BinaryPropertyDefinition : PropertyDefinition, IBinaryPropertyDefinition
    {
        private readonly IFullMdmFactory _factory;

        public BinaryPropertyDefinition(IWrapperBinaryPropertyDefinition wrapperBinaryPropertyDefinition,
                                        IFullMdmFactory factory,
                                        IFullMdmRegistry registry,
                                        ISubscriptionsManager subscriptionsManager,
                                        IObjectIdMapper objectIdMapper) : base(wrapperBinaryPropertyDefinition,
                                                                               factory,
                                                                               registry,
                                                                               subscriptionsManager,
                                                                               objectIdMapper)
        {
            // Assigned before the subscription and the identifier below, because both read this
            // property rather than the constructor parameter.
            WrapperBinaryPropertyDefinition = wrapperBinaryPropertyDefinition;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperBinaryPropertyDefinition, new SubscriptionInfo(), SubscriptionMode.Once);

            // The class name is parsed into ObjectType by member name. If ObjectType has no such
            // member, TryParse returns false and Identifier keeps whatever the base constructor
            // left in it.
            if (System.Enum.TryParse("BinaryPropertyDefinition", out ObjectType localObjectType))
            {
                // Pairs the parsed object type with the wrapper's own ObjectId.
                Identifier = new ApiObjectIdentifier(localObjectType, WrapperBinaryPropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// This is the one wrapper object that every Wrapper view property below returns, and it is
        /// set only in the constructor.
        /// </summary>
        public IWrapperBinaryPropertyDefinition WrapperBinaryPropertyDefinition { get; }

        public IWrapperPropertyDefinition WrapperPropertyDefinition => WrapperBinaryPropertyDefinition;

        /// <summary>
        /// These nullable views hold no copy of their own. Each returns the
        /// WrapperBinaryPropertyDefinition reference typed as a narrower interface, so they stay in
        /// step with it.
        /// </summary>
        public IWrapperDeleteable? WrapperDeleteableApiObject => WrapperBinaryPropertyDefinition;

        public IWrapperCodeableApiObject? WrapperCodeableApiObject => WrapperBinaryPropertyDefinition;

        public IWrapperAbsoluteCodeableApiObject? WrapperAbsoluteCodeableApiObject => WrapperBinaryPropertyDefinition;

        public IWrapperBaseGroupMember? WrapperBaseGroupMember => WrapperBinaryPropertyDefinition;

        public IWrapperPropertyQualifier? WrapperPropertyQualifier => WrapperBinaryPropertyDefinition;

        public IWrapperAbleToHaveId? WrapperAbleToHaveId => WrapperBinaryPropertyDefinition;

        public IWrapperAbleToHaveChangeableName? WrapperAbleToHaveChangeableName => WrapperBinaryPropertyDefinition;

        public IWrapperAbleToHaveName? WrapperAbleToHaveName => WrapperBinaryPropertyDefinition;

        public IWrapperAbleToHaveDescription? WrapperAbleToHaveDescription => WrapperBinaryPropertyDefinition;

        public override ObjectStorageType WrapperStorageType
        {
            // Nothing is cached: the wrapper's storage type is converted through the
            // ToObjectStorageType extension on every read.
            get { return WrapperBinaryPropertyDefinition.StorageType.ToObjectStorageType(); }
        }

        public override bool WrapperWriteAccess
        {
            get { return WrapperBinaryPropertyDefinition.WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // A missing wrapper counts as not alive instead of throwing.
            return WrapperBinaryPropertyDefinition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base part is signed first, then the wrapper's derived objects; the wrapper call
            // is skipped when the wrapper is null.
            base.WrapperSignAllDerived();
            WrapperBinaryPropertyDefinition?.SignAllDerived();
        }

        public override bool UseValueHash()
        {
            // Binary definitions always return true here. The Boolean definition does not override
            // this method, so it keeps the base behaviour.
            return true;
        }

        /// <summary>
        /// The value data must be an IBinaryPropertyValueData, and any other IPropertyValueData
        /// throws InvalidCastException. Its byte array is passed together with the data to
        /// CreateApiPropValueData.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IBinaryPropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization reuses ToApiPropValueData unchanged, so the bytes get no separate encoding
        /// at this level.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// The incoming object must already be a byte[] and anything else throws
        /// InvalidCastException. A null passes the cast and reaches the proxy as a null array.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateBinaryPropertyValueData((byte[])propertyValue);

        public Extensions.SpecInterfaces.IBinaryPropertyValueData CreateBinaryPropertyValueData(byte[] value)
        {
            // The proxy wraps the bytes with the common model registry and supplies the hash and
            // signature passed on the next line.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.BinaryPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IBinaryPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Builds value data from the raw bytes, then hands it to the data overload, which does the
        /// assignment.
        /// </summary>
        public Interfaces.IBinaryPropertyValue AssignBinaryPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, byte[] value) => AssignBinaryPropertyValue(owner, contract, CreateBinaryPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignBinaryPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, byte[] value) => AssignBinaryPropertyValue(owner, contract, value);

        /// <summary>
        /// Every assign overload ends here. The result of the base AssignPropertyValue is cast to
        /// IBinaryPropertyValue, which throws if the base yields another value type.
        /// </summary>
        public Interfaces.IBinaryPropertyValue AssignBinaryPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IBinaryPropertyValueData data) => (Interfaces.IBinaryPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
