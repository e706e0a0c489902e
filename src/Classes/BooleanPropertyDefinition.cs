/*
 * Adapts a boolean property definition from the wrapper model into the FullMdm model, and converts
 * boolean values between their data form and the API value form. The constructor keeps the
 * wrapper, subscribes to it once and sets the identifier. Every interface view property returns
 * that same wrapper under another type, and storage type, write access and liveness are read from
 * it on each call. A bool goes through CreateBooleanPropertyValueData to become value data. From
 * there it goes either to ApiPropValueData or, through the base AssignPropertyValue, onto an owner
 * under a contract.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using IWrapperBooleanPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition;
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
    internal class BooleanPropertyDefinition : PropertyDefinition, IBooleanPropertyDefinition
    {
        private readonly IFullMdmFactory _factory;

        public BooleanPropertyDefinition(IWrapperBooleanPropertyDefinition wrapperBooleanPropertyDefinition,
                                         IFullMdmFactory factory,
                                         IFullMdmRegistry registry,
                                         ISubscriptionsManager subscriptionsManager,
                                         IObjectIdMapper objectIdMapper) : base(wrapperBooleanPropertyDefinition,
                                                                                factory,
                                                                                registry,
                                                                                subscriptionsManager,
                                                                                objectIdMapper)
        {
            // Assigned before the subscription and the identifier below, because both read this
            // property rather than the constructor parameter.
            WrapperBooleanPropertyDefinition = wrapperBooleanPropertyDefinition;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperBooleanPropertyDefinition, new SubscriptionInfo(), SubscriptionMode.Once);

            // The class name is parsed into ObjectType by member name. If ObjectType has no such
            // member, TryParse returns false and Identifier keeps whatever the base constructor
            // left in it.
            if (System.Enum.TryParse("BooleanPropertyDefinition", out ObjectType localObjectType))
            {
                Identifier = new ApiObjectIdentifier(localObjectType, WrapperBooleanPropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// This is the one wrapper object that every Wrapper view property below returns, and it is
        /// set only in the constructor.
        /// </summary>
        public IWrapperBooleanPropertyDefinition WrapperBooleanPropertyDefinition { get; }

        public IWrapperPropertyDefinition WrapperPropertyDefinition => WrapperBooleanPropertyDefinition;

        /// <summary>
        /// These nullable views hold no copy of their own. Each returns the
        /// WrapperBooleanPropertyDefinition reference typed as a narrower interface.
        /// </summary>
        public IWrapperDeleteable? WrapperDeleteableApiObject => WrapperBooleanPropertyDefinition;

        public IWrapperCodeableApiObject? WrapperCodeableApiObject => WrapperBooleanPropertyDefinition;

        public IWrapperAbsoluteCodeableApiObject? WrapperAbsoluteCodeableApiObject => WrapperBooleanPropertyDefinition;

        public IWrapperBaseGroupMember? WrapperBaseGroupMember => WrapperBooleanPropertyDefinition;

        public IWrapperPropertyQualifier? WrapperPropertyQualifier => WrapperBooleanPropertyDefinition;

        public IWrapperAbleToHaveId? WrapperAbleToHaveId => WrapperBooleanPropertyDefinition;

        public IWrapperAbleToHaveChangeableName? WrapperAbleToHaveChangeableName => WrapperBooleanPropertyDefinition;

        public IWrapperAbleToHaveName? WrapperAbleToHaveName => WrapperBooleanPropertyDefinition;

        public IWrapperAbleToHaveDescription? WrapperAbleToHaveDescription => WrapperBooleanPropertyDefinition;

        public override ObjectStorageType WrapperStorageType
        {
            // Nothing is cached: the wrapper's storage type is converted through the
            // ToObjectStorageType extension on every read.
            get { return WrapperBooleanPropertyDefinition.StorageType.ToObjectStorageType(); }
        }


        public override bool WrapperWriteAccess
        {
            get { return WrapperBooleanPropertyDefinition.WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // A missing wrapper counts as not alive instead of throwing.
            return WrapperBooleanPropertyDefinition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base part is signed first, then the wrapper's derived objects; the wrapper call
            // is skipped when the wrapper is null.
            base.WrapperSignAllDerived();
            WrapperBooleanPropertyDefinition?.SignAllDerived();
        }

        /// <summary>
        /// The value data must be an IBooleanPropertyValueData, and any other IPropertyValueData
        /// throws InvalidCastException. UseValueHash is not overridden here, unlike in the binary
        /// definition.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IBooleanPropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization reuses ToApiPropValueData unchanged, so the bool gets no separate encoding
        /// at this level.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// Convert.ToBoolean accepts several input types. It maps null to false, any nonzero number
        /// to true (1 gives true, 0 gives false), and the strings "True" or "False" in any case.
        /// Other strings throw FormatException, and objects that cannot convert throw
        /// InvalidCastException.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateBooleanPropertyValueData(System.Convert.ToBoolean(propertyValue));

        public Extensions.SpecInterfaces.IBooleanPropertyValueData CreateBooleanPropertyValueData(bool value)
        {
            // The proxy wraps the bool with the common model registry and supplies the hash and
            // signature passed on the next line.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.BooleanPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IBooleanPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Builds value data from the bool, then hands it to the data overload, which does the
        /// assignment.
        /// </summary>
        public Interfaces.IBooleanPropertyValue AssignBooleanPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, bool value) => AssignBooleanPropertyValue(owner, contract, CreateBooleanPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignBooleanPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, bool value) => AssignBooleanPropertyValue(owner, contract, value);

        /// <summary>
        /// Every assign overload ends here. The result of the base AssignPropertyValue is cast to
        /// IBooleanPropertyValue, which throws if the base yields another value type.
        /// </summary>
        public Interfaces.IBooleanPropertyValue AssignBooleanPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IBooleanPropertyValueData data) => (Interfaces.IBooleanPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
