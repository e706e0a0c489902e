/*
 * Exposes join-point count settings as an API object: a single value, a range flag, and minimum
 * and maximum bounds, each number paired with an infinity flag. Every property reads and writes
 * the wrapped object directly, so no check here keeps the flags and numbers consistent with each
 * other. The constructor follows the same pattern as the other wrappers: store, subscribe with
 * core priority in hard mode, then set the identifier.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

// Публичный API-класс JoinPointsCount. Настройки количества точек связи.
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class JoinPointsCount :
  ApiObject, IJoinPointsCount
{
  private readonly IFullMdmFactory _factory;

  /// <summary>
  /// Unlike the property classes, the base ApiObject gets only the subscriptions manager, id mapper
  /// and registry, not the wrapped object or factory.
  /// </summary>
  public JoinPointsCount(Properties.Extensions.Model.Links.IJoinPointsCount wrapperJoinPointsCount, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
  {
    WrapperJoinPointsCount = wrapperJoinPointsCount;
    _factory = factory;
    MainPropertySubscriber.SubscribeTo(WrapperJoinPointsCount,
      new SubscriptionInfo(SubscriptionPriority.Core),
      SubscriptionMode.Hard);
    // The identifier is set only when ObjectType has a member named "JoinPointsCount".
    if (Enum.TryParse(nameof(JoinPointsCount), out ObjectType type))
    {
      Identifier = new ApiObjectIdentifier(type,
        WrapperJoinPointsCount.ObjectId);
    }
  }

  /// <summary>
  /// Each property marked as an attribute member forwards get and set to the wrapped object with no
  /// caching.
  /// </summary>
  [MetaMemberType(MemberTypes.Attribute)]
  public bool IsRange
  {
    get => WrapperJoinPointsCount.IsRange;
    // Setting IsRange here does not change Value, MinValue or MaxValue.
    set => WrapperJoinPointsCount.IsRange = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public int Value
  {
    get => WrapperJoinPointsCount.Value;
    set => WrapperJoinPointsCount.Value = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public bool IsValueInfinity
  {
    get => WrapperJoinPointsCount.IsValueInfinity;
    // The infinity flag is stored apart from Value, so setting it leaves the stored number as it
    // was.
    set => WrapperJoinPointsCount.IsValueInfinity = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public int MinValue
  {
    get => WrapperJoinPointsCount.MinValue;
    set => WrapperJoinPointsCount.MinValue = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public bool IsMinValueInfinity
  {
    get => WrapperJoinPointsCount.IsMinValueInfinity;
    set => WrapperJoinPointsCount.IsMinValueInfinity = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public int MaxValue
  {
    get => WrapperJoinPointsCount.MaxValue;
    set => WrapperJoinPointsCount.MaxValue = value;
  }

  [MetaMemberType(MemberTypes.Attribute)]
  public bool IsMaxValueInfinity
  {
    get => WrapperJoinPointsCount.IsMaxValueInfinity;
    set => WrapperJoinPointsCount.IsMaxValueInfinity = value;
  }

  public Properties.Extensions.Model.Links.IJoinPointsCount WrapperJoinPointsCount { get; }
  /// <summary>
  /// The wrapped storage type is converted to the API enum by the ToObjectStorageType extension on
  /// each read.
  /// </summary>
  public override ObjectStorageType WrapperStorageType =>
    WrapperJoinPointsCount.StorageType.ToObjectStorageType();

  public override bool WrapperWriteAccess => WrapperJoinPointsCount.WriteAccess;

  /// <summary>
  /// A wrapper that does not implement IAbleToDie is reported as not alive.
  /// </summary>
  public override bool WrapperIsAlive() => (WrapperJoinPointsCount as IAbleToDie)?.IsAlive ?? false;

  public override void WrapperSignAllDerived()
  {
    // The base class signs its derived objects before the wrapped object does; a wrapper that is
    // not an IModelObject is skipped.
    base.WrapperSignAllDerived();
    (WrapperJoinPointsCount as IModelObject)?.SignAllDerived();
  }
}
