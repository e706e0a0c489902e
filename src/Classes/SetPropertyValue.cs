/*
 * Adapts a set-type property value from the wrapper model to this API. The constructor keeps the
 * wrapper, subscribes to it at UI priority and, when ObjectType has a member named after the
 * class, builds the identifier from the wrapper's object id. Storage type, write access,
 * serialization, liveness and derived-signing delegate to the held wrapper. Values resolves the
 * selected items against the property definition and returns them in definition order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

//Перечисления
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class SetPropertyValue : PropertyValue, ISetPropertyValue
{
    private readonly IFullMdmFactory _factory;

    public SetPropertyValue(
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyValue wrapperSetPropertyValue,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperSetPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperSetPropertyValue = wrapperSetPropertyValue;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperSetPropertyValue, new SubscriptionInfo(SubscriptionPriority.UI));

        // If ObjectType has no member with this exact name, TryParse fails and Identifier keeps
        // whatever the base constructor left in it.
        if (Enum.TryParse("SetPropertyValue", out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperSetPropertyValue.ObjectId);
        }
    }

    public IList<EnumItem> SetItems => WrapperSetPropertyValue.SetItems;

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyValue WrapperSetPropertyValue { get; }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperSetPropertyValue;

    public override ObjectStorageType WrapperStorageType =>  EnumConverter.ToObjectStorageType(WrapperSetPropertyValue.StorageType);

    public override bool WrapperWriteAccess => WrapperSetPropertyValue.WriteAccess;
    
    public bool Equals(SetPropertyValue? other)
    {
        // The wrappers decide equality; a null other passes null to the wrapper's Equals.
        return WrapperSetPropertyValue.Equals(other?.WrapperSetPropertyValue);
    }

    public override byte[] ToBytes()
    {
        return WrapperSetPropertyValue.ToBytes();
    }

    public override bool WrapperIsAlive()
    {
        // A missing wrapper counts as not alive rather than throwing.
        return WrapperSetPropertyValue?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        base.WrapperSignAllDerived();
        WrapperSetPropertyValue?.SignAllDerived();
    }

    public override bool IsNull => Values == null;

    public IList<string> Values
    {
        get
        {
            var propertyValue = WrapperSetPropertyValue;
            var setPropertyDefinition = (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition)Definition.WrapperPropertyDefinition;
            // Each selected item is matched to the first definition item with the same Value, and
            // the results are sorted by that definition item's Position. For example, selections B
            // then A with definition positions A=1 and B=2 give [A, B]. First throws if a selected
            // value has no matching definition item.
            var values = propertyValue.SetItems
                .Select(item => setPropertyDefinition.Items.First(definitionItem => definitionItem.Value == item.Value))
                .OrderBy(item => item.Position)
                .Select(x => x.Value)
                .ToList();
            return values;
        }
    }

    /// <summary>
    /// Because of the as cast, the result is null when the factory returns anything other than a
    /// SetPropertyValue.
    /// </summary>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperSetPropertyValue) as SetPropertyValue;
}
