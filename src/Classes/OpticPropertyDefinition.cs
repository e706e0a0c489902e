/*
 * Adapts an optical property definition to the FullMdm interface on top of PropertyDefinition. It
 * converts optical values between their data form and a six-number array. Serialization writes
 * ambient, diffuse, emission, shininess, specularity and transparency in that order, and
 * deserialization reads a double array back by the same positions, so the two must stay in step.
 * New values are built as a proxy in the common model registry and turned into property value data
 * by the registry factory. The assignment overloads build such data and hand it to the base
 * AssignPropertyValue.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Catalogization.Enums;
using Welletec.Polynom.Common.Codification.Enums;
using Welletec.Polynom.Wrapper.Properties.Enums;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Common.Interfaces;
using Welletec.Polynom.Common.Tools;
using Welletec.Polynom.Engine.Public.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;
using wrapper = Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition;
using wrapperPropertyDefinition = Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using wrapperDeleteableApiObject = Wrapper.Common.Extensions.Model.IDeleteable;
using wrapperCodeableApiObject = Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using wrapperAbsoluteCodeableApiObject = Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
using wrapperBaseGroupMember = Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
using wrapperPropertyQualifier = Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;
using wrapperAbleToHaveId = Wrapper.Common.Extensions.Model.IAbleToHaveId;
using wrapperAbleToHaveChangeableName = Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using wrapperAbleToHaveName = Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using wrapperAbleToHaveDescription = Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using IOpticPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IOpticPropertyDefinition;



/// <summary>
/// Оптическое свойство
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class OpticPropertyDefinition : PropertyDefinition, IOpticPropertyDefinition
   {
   /// <summary>
   /// Kept in this class as well as being passed to the base constructor.
   /// </summary>
   private readonly IFullMdmFactory _factory;


   /// <summary>
   /// The same inner object is handed to the base so both layers wrap one instance.
   /// </summary>
   public OpticPropertyDefinition(wrapper wrapperOpticPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperOpticPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
      {
      WrapperOpticPropertyDefinition = wrapperOpticPropertyDefinition;
      _factory = factory;
      // Subscribes this instance to deletion of the inner object at low priority.
      MainPropertySubscriber.SubscribeTo(WrapperOpticPropertyDefinition, new SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Low), Polynom.Common.Subscriptions.SubscriptionMode.ObjectDeleted);

      // Runs after the base constructor, so when ObjectType has an OpticPropertyDefinition member
      // this identifier is the one that remains.
      if(Enum.TryParse("OpticPropertyDefinition", out ObjectType ownerObjType))
         Identifier = new ApiObjectIdentifier(ownerObjType, WrapperOpticPropertyDefinition.ObjectId);
      }








   #region Wrappers

   /// <summary>
   /// Обертка объекта, хранимая внутри мета-обертки
   /// </summary>
   public wrapper WrapperOpticPropertyDefinition { get; }

   /// <summary>
   /// This and the following properties all return the same inner object, differing only in the
   /// interface type they expose.
   /// </summary>
   public wrapperPropertyDefinition? WrapperPropertyDefinition => WrapperOpticPropertyDefinition;

   public wrapperDeleteableApiObject WrapperDeleteableApiObject => WrapperOpticPropertyDefinition;

   public wrapperCodeableApiObject WrapperCodeableApiObject => WrapperOpticPropertyDefinition;

   public wrapperAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperOpticPropertyDefinition;

   public wrapperBaseGroupMember WrapperBaseGroupMember => WrapperOpticPropertyDefinition;

   public wrapperPropertyQualifier WrapperPropertyQualifier => WrapperOpticPropertyDefinition;

   public wrapperAbleToHaveId WrapperAbleToHaveId => WrapperOpticPropertyDefinition;

   public wrapperAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperOpticPropertyDefinition;

   public wrapperAbleToHaveName WrapperAbleToHaveName => WrapperOpticPropertyDefinition;

   public wrapperAbleToHaveDescription WrapperAbleToHaveDescription => WrapperOpticPropertyDefinition;


   /// <summary>
   /// Хранилище объекта
   /// JSON, Patent
   /// </summary>
   public override ObjectStorageType WrapperStorageType => WrapperOpticPropertyDefinition.StorageType.ToObjectStorageType();

   /// <summary>
   /// Есть ли права на запись объекта
   /// </summary>
   public override bool WrapperWriteAccess => WrapperOpticPropertyDefinition.WriteAccess;


   #endregion



   public override bool WrapperIsAlive()
      {
      return WrapperOpticPropertyDefinition?.IsAlive == true;
      }

   public override void WrapperSignAllDerived()
      {
      base.WrapperSignAllDerived();
      WrapperOpticPropertyDefinition?.SignAllDerived();
      }

   /// <summary>
   /// Packs the optical value into a six-number array whose order must match the indexes read in
   /// ToApiPropValueDataDeserializeInternal.
   /// </summary>
   public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue)
   {
       // The hard cast throws InvalidCastException when the value is not optical data.
       var data = (Extensions.SpecInterfaces.IOpticPropertyValueData)propertyValue;
       // Order is ambient, diffuse, emission, shininess, specularity, transparency; for example
       // {0.2, 0.8, 0, 10, 0.5, 0.1}.
       return CreateApiPropValueData(propertyValue, new[] { data.Ambient, data.Diffuse, data.Emission, data.Shininess, data.Specularity, data.Transparency });
   }

   /// <summary>
   /// Serialization uses the same six-number form as ToApiPropValueData.
   /// </summary>
   public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

   public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
   {
       // The input must be a double array of at least six items. Another type throws
       // InvalidCastException, and a shorter array throws IndexOutOfRangeException.
       var value = (double[])propertyValue;
       // Indexes follow the serialized order: {0.2, 0.8, 0, 10, 0.5, 0.1} gives ambient 0.2,
       // diffuse 0.8, emission 0, shininess 10, specularity 0.5 and transparency 0.1.
       return CreateOpticPropertyValueData(value[0], value[1], value[2], value[3], value[4], value[5]);
   }

   public Extensions.SpecInterfaces.IOpticPropertyValueData CreateOpticPropertyValueData(double ambient, double diffuse, double emission, double shininess, double specularity, double transparency)
   {
       // The proxy constructor takes ambient, diffuse, transparency, specularity, shininess,
       // emission, an order unlike this method's parameters, so each argument here is placed by
       // name to match it.
       var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.OpticalPropertyValueProxy(ambient, diffuse, transparency, specularity, shininess, emission, Registry.PropertiesModelRegistry.CommonModelRegistry);
       // The value is new, so it is assigned from its proxy rather than looked up by hash.
       return (Extensions.SpecInterfaces.IOpticPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
   }

   /// <summary>
   /// Builds the data from the six numbers first, then delegates to the overload that takes data.
   /// </summary>
   public Interfaces.IOpticPropertyValue AssignOpticPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double ambient, double diffuse, double emission, double shininess, double specularity, double transparency) => AssignOpticPropertyValue(owner, contract, CreateOpticPropertyValueData(ambient, diffuse, emission, shininess, specularity, transparency));

   /// <summary>
   /// IWideOperation offers no way to enlist the assignment, so it is made at once.
   /// </summary>
   public void AssignOpticPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double ambient, double diffuse, double emission, double shininess, double specularity, double transparency) => AssignOpticPropertyValue(owner, contract, ambient, diffuse, emission, shininess, specularity, transparency);

   /// <summary>
   /// The base result is hard-cast to IOpticPropertyValue, so a non-optical result throws while a
   /// null result passes through as null.
   /// </summary>
   public Interfaces.IOpticPropertyValue AssignOpticPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IOpticPropertyValueData data) => (Interfaces.IOpticPropertyValue)AssignPropertyValue(owner, contract, data);
   }
