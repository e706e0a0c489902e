/*
 * Wraps a boolean property value from the wrapper model as an API object. The constructor hands
 * the wrapped value to the base class, keeps it, subscribes the main property subscriber to it and
 * sets an identifier. Every later member reads through to the wrapped object, often by casting it
 * to a wrapper interface. These members are the read-only value, storage type, write access,
 * liveness, byte form and equality.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
/// <summary>
/// Provides logical value.
/// <para>Реализует логическое значение.</para>
/// </summary>
internal class BooleanPropertyValue : PropertyValue, IBooleanPropertyValue, IEquatable<BooleanPropertyValue>
{ 
  private readonly IFullMdmFactory _factory;

  public BooleanPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue wrapperBooleanPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager? subscriptionsManager, IObjectIdMapper objectIdMapper) : base((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue)wrapperBooleanPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
  { 
    WrapperBooleanPropertyValue = wrapperBooleanPropertyValue; 
    _factory = factory; 
    // The wrapped value must also be a publisher; the explicit cast throws if it is not, and the
    // constructor fails.
    MainPropertySubscriber.SubscribeTo((Welletec.Polynom.Common.Subscriptions.IPublisher)WrapperBooleanPropertyValue, new SubscriptionInfo(SubscriptionPriority.High), SubscriptionMode.Default);
    // The class name is parsed as an object type; if the enum has no such member, Identifier is
    // left as the base class set it.
    if (Enum.TryParse<Enums.ObjectType>(nameof(BooleanPropertyValue), out var objectType))
    { 
      Identifier = new ApiObjectIdentifier(objectType, WrapperBooleanPropertyValue.ObjectId);
    }
  }

  
  
  
  /// <summary>
  /// The property value.
  /// </summary>
  public bool Value
  { 
    // There is no setter, so the value can only change through the wrapped object.
    get => WrapperBooleanPropertyValue.Value;
  }

  public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue WrapperBooleanPropertyValue
  { 
    get;
  }

  /// <summary>
  /// This returns the same object as WrapperBooleanPropertyValue, typed as the general property
  /// value interface.
  /// </summary>
  public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue
  { 
    get => WrapperBooleanPropertyValue;
  }

  public override Enums.ObjectStorageType WrapperStorageType
  { 
    get => EnumConverter.ToObjectStorageType(((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperBooleanPropertyValue).StorageType);
  }

  public override bool WrapperWriteAccess
  { 
    get => ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperBooleanPropertyValue).WriteAccess;
  }

  
  /// <summary>
  /// Equality depends only on the wrapped objects; a null argument passes null to the wrapped
  /// object's Equals.
  /// </summary>
  public bool Equals(BooleanPropertyValue? other) => WrapperBooleanPropertyValue.Equals(other?.WrapperBooleanPropertyValue);

  
  public override byte[] ToBytes() => ((Welletec.Polynom.Common.Values.IAbstractValue)WrapperBooleanPropertyValue).ToBytes();

  
  
  /// <summary>
  /// Checks whether the wrapper object. Real implementation in API.
  /// <para>Проверяет, существует ли объект обертки. Функция уточняется на уровне API.</para>
  /// </summary>
  public override bool WrapperIsAlive()
  { 
    // If the conditional access yields null, the result falls back to false.
    return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperBooleanPropertyValue)?.IsAlive ?? default; // Possible to set custom logic
  }

  public override void WrapperSignAllDerived()
  { 
    // The base class is signed first, then the wrapped object.
    base.WrapperSignAllDerived();
    ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperBooleanPropertyValue)?.SignAllDerived();
  }

  /// <summary>
  /// The registry's factory builds the value data; the as cast gives null when that factory returns
  /// another type.
  /// </summary>
  [GenerationOptions(GenerationOptions.UseServerRealization)]
  public override Extensions.SpecInterfaces.IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperBooleanPropertyValue) as BooleanPropertyValue;
}
