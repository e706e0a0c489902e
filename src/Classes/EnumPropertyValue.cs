/*
 * Presents a wrapper-layer enum property value as a FullMdm object. The constructor keeps the
 * wrapper, subscribes it under ownership mode and builds an API identifier from its object id.
 * After that, reads, equality, serialization and liveness checks all go straight to the wrapper.
 * Storage type is the one value that is converted, through EnumConverter.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using System;

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class EnumPropertyValue : PropertyValue, IEnumPropertyValue, IEquatable<EnumPropertyValue>
{
    private readonly IFullMdmFactory _factory;

    public EnumPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyValue wrapperEnumPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperEnumPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperEnumPropertyValue = wrapperEnumPropertyValue;
        _factory = factory;
        // The wrapper is registered with ownership mode, using an empty SubscriptionInfo.
        MainPropertySubscriber.SubscribeTo(WrapperEnumPropertyValue, new SubscriptionInfo(), SubscriptionMode.Ownership);
        
        // Parsing the member's own name succeeds whenever ObjectType has that member, which pairs
        // the type with the wrapper's ObjectId; if parsing fails, this constructor leaves
        // Identifier unset.
        if (Enum.TryParse(nameof(ObjectType.EnumPropertyValue), out ObjectType apiType))
        {
            Identifier = new ApiObjectIdentifier(apiType, WrapperEnumPropertyValue.ObjectId);
        }
    }

    public string Value => WrapperEnumPropertyValue.Value;

    public Welletec.Polynom.Common.EnumItem Item => WrapperEnumPropertyValue.Item;

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyValue WrapperEnumPropertyValue { get; }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperEnumPropertyValue;

    public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumPropertyValue.StorageType);

    public override bool WrapperWriteAccess => WrapperEnumPropertyValue.WriteAccess;

    /// <summary>
    /// Equality is the wrapper's own equality, so a null other passes null into the wrapper's
    /// Equals.
    /// </summary>
    public bool Equals(EnumPropertyValue other) => WrapperEnumPropertyValue.Equals(other?.WrapperEnumPropertyValue);

    public override byte[] ToBytes() => WrapperEnumPropertyValue.ToBytes();
    

    public override bool WrapperIsAlive()
    {
        // A null wrapper counts as not alive rather than throwing.
        return WrapperEnumPropertyValue?.IsAlive ?? false;
    }
    

    public override void WrapperSignAllDerived()
    {
        // The base class marks its derived objects before the wrapper marks its own.
        base.WrapperSignAllDerived();
        WrapperEnumPropertyValue?.SignAllDerived();
    }

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperEnumPropertyValue) as EnumPropertyValue;
}
