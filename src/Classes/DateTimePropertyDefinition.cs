/*
 * Specializes the property definition wrapper for date-time values and converts between value data
 * and the API representation. The constructor passes the wrapped definition to the base, then
 * subscribes to it and sets the identifier for this type itself. The Wrapper properties hand out
 * that one wrapped object under each interface it implements. Value data is built from a DateTime
 * and a use-time flag through a proxy and the registry factory. The Assign overloads funnel into
 * one call to the base AssignPropertyValue, which receives the owner, contract and data.
 */
using System;
using Welletec.Polynom.Engine.Tools.Exceptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using WrapperExternalEnums = Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using IDateTimePropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition;
using PropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Classes.PropertyDefinition;
using IPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using IAbsoluteCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
using IBaseGroupMember = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
using IPropertyQualifier = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Voc;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Заготовка обертки интерфейса "<see cref="IDateTimePropertyDefinition"/>".
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class DateTimePropertyDefinition : PropertyDefinition, Interfaces.IDateTimePropertyDefinition
    {
        public DateTimePropertyDefinition(IDateTimePropertyDefinition wrapperDateTimePropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
          : base(wrapperDateTimePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // The same wrapped object already went to the base constructor; it is stored again
            // here under its date-time type.
            WrapperDateTimePropertyDefinition = wrapperDateTimePropertyDefinition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperDateTimePropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Last));
            // Runs after the base constructor, so when parsing succeeds this is the identifier the
            // object holds once construction ends.
            if (Enum.TryParse("DateTimePropertyDefinition", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperDateTimePropertyDefinition.ObjectId);
            }
        }
        

        #region Base
        
        public IDateTimePropertyDefinition WrapperDateTimePropertyDefinition { get; }
        /// <summary>
        /// Each Wrapper property below returns the one wrapped definition typed as a different
        /// interface; none creates or converts anything.
        /// </summary>
        public IPropertyDefinition WrapperPropertyDefinition
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IDeleteable WrapperDeleteableApiObject
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public ICodeableApiObject WrapperCodeableApiObject
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IBaseGroupMember WrapperBaseGroupMember
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IPropertyQualifier WrapperPropertyQualifier
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IAbleToHaveId WrapperAbleToHaveId
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IAbleToHaveName WrapperAbleToHaveName
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        
        public IAbleToHaveDescription WrapperAbleToHaveDescription
        {
            get
            {
                return WrapperDateTimePropertyDefinition;
            }
        }
        #endregion//Base
        

        #region IStoreable implementation.
        /// <summary>
        /// Converted with ToObjectStorageType from the wrapped definition's storage type on every
        /// read.
        /// </summary>
        public override ObjectStorageType WrapperStorageType
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDateTimePropertyDefinition).StorageType.ToObjectStorageType();
            }
        }

        public override bool WrapperWriteAccess
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDateTimePropertyDefinition).WriteAccess;
            }
        }
        #endregion

        #region IAbleToDie implementation.
        /// <summary>
        /// The explicit cast throws if IAbleToDie is not implemented; a null wrapped definition
        /// yields false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperDateTimePropertyDefinition)?.IsAlive ?? false;
        }
        #endregion//IAbleToDie implementation
        
        #region IModelObject implementation 
        /// <summary>
        /// The base step runs before the wrapped definition signs its derived members; a null
        /// wrapped definition skips the second step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperDateTimePropertyDefinition)?.SignAllDerived();
        }
        #endregion//IModelObject implementation

        #region Field declarations 
        private readonly IFullMdmFactory _factory;
        #endregion//Field declarations

        /// <summary>
        /// The cast throws InvalidCastException if the value data is not date-time data, so only
        /// data of this kind may reach it; the DateTime Value is what goes to
        /// CreateApiPropValueData.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IDateTimePropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization reuses ToApiPropValueData, so date-time values have no separate serialized
        /// form.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// A value with a time of day uses the time; a date alone does not.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
        {
            // Convert.ToDateTime turns null into DateTime.MinValue and parses strings with the
            // current culture, so the same text can give different dates under different culture
            // settings.
            var value = System.Convert.ToDateTime(propertyValue);
            // Example: a value at 14:30 has a TimeOfDay of 14:30 and gives useTime true, while
            // 00:00 gives false; a value that really meant midnight therefore comes back as a date
            // alone.
            return CreateDateTimePropertyValueData(value, value.TimeOfDay != System.TimeSpan.Zero);
        }

        /// <summary>
        /// useTime defaults to false, so callers that omit it get a date-only value; the proxy is
        /// built against the common model registry, and its hash and signature are passed to the
        /// factory together with it.
        /// </summary>
        public Extensions.SpecInterfaces.IDateTimePropertyValueData CreateDateTimePropertyValueData(System.DateTime value, bool useTime = false)
        {
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.DateTimePropertyValueProxy(value, useTime, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IDateTimePropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Builds the value data first and then hands it to the overload that takes data, so every
        /// overload ends in the same assignment step.
        /// </summary>
        public Interfaces.IDateTimePropertyValue AssignDateTimePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.DateTime value, bool useTime = false) => AssignDateTimePropertyValue(owner, contract, CreateDateTimePropertyValueData(value, useTime));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignDateTimePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.DateTime value, bool useTime = false) => AssignDateTimePropertyValue(owner, contract, value, useTime);

        /// <summary>
        /// The result of AssignPropertyValue is cast rather than tested with as, so a result of
        /// another type throws instead of giving null.
        /// </summary>
        public Interfaces.IDateTimePropertyValue AssignDateTimePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IDateTimePropertyValueData data) => (Interfaces.IDateTimePropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
