/*
 * Adapts an integer property definition from the wrapped model layer to the API object surface.
 * The constructor stores the wrapped definition, subscribes to it with core priority in hard mode,
 * and builds an identifier from the class name and the wrapped object's id. Most members forward
 * straight to the wrapped definition. Value handling goes one way: a raw integer becomes a proxy,
 * the proxy becomes value data through the registry's factory, and that data is assigned to an
 * owner under a contract through the base class's AssignPropertyValue. Deserialized input enters
 * the same path after conversion to Int32.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

// Публичный API-класс IntegerPropertyDefinition. Определение целочисленного свойства.
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class IntegerPropertyDefinition :
  PropertyDefinition, IIntegerPropertyDefinition
{
  private readonly IFullMdmFactory _factory;

  public IntegerPropertyDefinition(
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyDefinition wrapperIntegerPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperIntegerPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
  {
    WrapperIntegerPropertyDefinition = wrapperIntegerPropertyDefinition;
    _factory = factory;
    // The subscription reads the property set on the line above, so that assignment has to come
    // first.
    MainPropertySubscriber.SubscribeTo(WrapperIntegerPropertyDefinition,
      new SubscriptionInfo(SubscriptionPriority.Core),
      SubscriptionMode.Hard);
    // The ObjectType member is found by the class name as text, here "IntegerPropertyDefinition";
    // if no member has that name, TryParse fails and this constructor leaves Identifier unset.
    if (Enum.TryParse(nameof(IntegerPropertyDefinition), out ObjectType type))
    {
      Identifier = new ApiObjectIdentifier(type,
        WrapperIntegerPropertyDefinition.ObjectId);
    }
  }

  public Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.
    IIntegerPropertyDefinition WrapperIntegerPropertyDefinition { get; }

  /// <summary>
  /// The wrapped storage type is converted to the API enum by the ToObjectStorageType extension on
  /// each read.
  /// </summary>
  public override ObjectStorageType WrapperStorageType =>
    WrapperIntegerPropertyDefinition.StorageType.ToObjectStorageType();

  public override bool WrapperWriteAccess => WrapperIntegerPropertyDefinition.WriteAccess;

  /// <summary>
  /// Each Wrapper view from here down returns the same wrapped definition, typed as one interface
  /// it implements, so a caller sees only that role.
  /// </summary>
  public Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperIntegerPropertyDefinition;

  public IDeleteable? WrapperDeleteableApiObject => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Codification.ICodeableApiObject? WrapperCodeableApiObject => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject? WrapperAbsoluteCodeableApiObject => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperIntegerPropertyDefinition;

  public Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperIntegerPropertyDefinition;

  public Common.Extensions.Model.Presentation.IAbleToHaveDescription? WrapperAbleToHaveDescription => WrapperIntegerPropertyDefinition;

  /// <summary>
  /// A wrapper that does not implement IAbleToDie is reported as not alive instead of causing an
  /// error.
  /// </summary>
  public override bool WrapperIsAlive() => (WrapperIntegerPropertyDefinition as IAbleToDie)?.IsAlive ?? false;

  public override void WrapperSignAllDerived()
  {
    // The base class signs its derived objects first, then the wrapped object does; a wrapper that
    // is not an IModelObject is skipped.
    base.WrapperSignAllDerived();
    (WrapperIntegerPropertyDefinition as IModelObject)?.SignAllDerived();
  }

    /// <summary>
    /// The value data must be integer value data, or the cast throws InvalidCastException; its int
    /// is passed on together with the original data.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IIntegerPropertyValueData)propertyValue).Value);

    /// <summary>
    /// The serialized form of an integer value is the same as the plain form.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

    /// <summary>
    /// Convert.ToInt32 accepts boxed numbers and numeric strings and rounds halves to even, so 2.5
    /// gives 2; null gives 0, and values outside the Int32 range throw OverflowException.
    /// </summary>
    public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateIntegerPropertyValueData(System.Convert.ToInt32(propertyValue));

    public Extensions.SpecInterfaces.IIntegerPropertyValueData CreateIntegerPropertyValueData(int value)
    {
        // The proxy supplies the hash and signature that the factory call below is given.
        var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IntegerPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
        // The value is new, so it is assigned from its proxy rather than looked up by hash.
        return (Extensions.SpecInterfaces.IIntegerPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
    }

    /// <summary>
    /// Each call builds new value data from the int before assigning it, even when an equal value
    /// was assigned before.
    /// </summary>
    public Interfaces.IIntegerPropertyValue AssignIntegerPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, int value) => AssignIntegerPropertyValue(owner, contract, CreateIntegerPropertyValueData(value));

    /// <summary>
    /// IWideOperation offers no way to enlist the assignment, so it is made at once.
    /// </summary>
    public void AssignIntegerPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, int value) => AssignIntegerPropertyValue(owner, contract, value);

    /// <summary>
    /// The base result is cast to the integer value interface, so a result of any other type
    /// throws.
    /// </summary>
    public Interfaces.IIntegerPropertyValue AssignIntegerPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IIntegerPropertyValueData data) => (Interfaces.IIntegerPropertyValue)AssignPropertyValue(owner, contract, data);
}
