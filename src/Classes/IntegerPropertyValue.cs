/*
 * Wraps an integer property value from the model layer as an API object, using the same
 * constructor pattern: store the wrapped value, subscribe to it with core priority in hard mode,
 * and derive an identifier from the class name. The value, storage type, write access, equality,
 * byte form and liveness are all read from the wrapped value. ToValueData asks the registry's
 * factory for the API object of the wrapped value.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Common.Values.Integer;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

// Публичный API-класс IntegerPropertyValue. Значение целочисленного свойства.
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class IntegerPropertyValue :
  PropertyValue, IIntegerPropertyValue
{
  private readonly IFullMdmFactory _factory;

  public IntegerPropertyValue(Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyValue wrapperIntegerPropertyValue,
    IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperIntegerPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
  {
    WrapperIntegerPropertyValue = wrapperIntegerPropertyValue;
    _factory = factory;
    MainPropertySubscriber.SubscribeTo(WrapperIntegerPropertyValue,
      new SubscriptionInfo(SubscriptionPriority.Core),
      SubscriptionMode.Hard);
    // The identifier is set only when ObjectType has a member named "IntegerPropertyValue".
    if (Enum.TryParse(nameof(IntegerPropertyValue), out ObjectType type))
    {
      Identifier = new ApiObjectIdentifier(type,
        WrapperIntegerPropertyValue.ObjectId);
    }
  }
  /// <summary>
  /// The value is read from the wrapped object on every access, not cached here.
  /// </summary>
  public int Value => WrapperIntegerPropertyValue.Value;

  public Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.
    IIntegerPropertyValue WrapperIntegerPropertyValue { get; }

  public override ObjectStorageType WrapperStorageType =>
    WrapperIntegerPropertyValue.StorageType.ToObjectStorageType();

  public override bool WrapperWriteAccess => WrapperIntegerPropertyValue.WriteAccess;

  public Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperIntegerPropertyValue;

  /// <summary>
  /// Equality is the wrapped values' equality; for a null argument, null is passed on to the
  /// wrapped Equals.
  /// </summary>
  public bool Equals(IntegerPropertyValue? other) => WrapperIntegerPropertyValue.Equals(other?.WrapperIntegerPropertyValue);

  /// <summary>
  /// The bytes come from the wrapped value's IAbstractValue view; the cast throws if it does not
  /// implement that interface.
  /// </summary>
  public override byte[] ToBytes() => ((IAbstractValue)WrapperIntegerPropertyValue).ToBytes();

  public override bool WrapperIsAlive() => (WrapperIntegerPropertyValue as IAbleToDie)?.IsAlive ?? false;

  public override void WrapperSignAllDerived()
  {
    base.WrapperSignAllDerived();
    (WrapperIntegerPropertyValue as IModelObject)?.SignAllDerived();
  }

  [GenerationOptions(GenerationOptions.UseServerRealization)]
  public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperIntegerPropertyValue) as IntegerPropertyValue;
}
