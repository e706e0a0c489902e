/*
 * Adapts a stored GUID property value to the FullMdm API by reading through to the wrapped value.
 * The constructor stores the wrapped value, subscribes the main subscriber to it and sets the
 * identifier from the ObjectType member named GuidPropertyValue. Value, ToBytes, write access and
 * storage type are all read from the wrapper on each call, so none of them is copied into this
 * object.
 */
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.Common.Extensions.Collections;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class GuidPropertyValue : PropertyValue, IGuidPropertyValue
{
    private readonly IFullMdmFactory _factory;

    public GuidPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyValue wrapperGuidPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperGuidPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperGuidPropertyValue = wrapperGuidPropertyValue;
        _factory = factory;

        // The main subscriber is attached at medium priority right after the wrapper is stored,
        // because it needs the stored wrapper as its publisher.
        MainPropertySubscriber.SubscribeTo(WrapperGuidPropertyValue, new SubscriptionInfo(SubscriptionPriority.Medium));

        if (Enum.TryParse<ObjectType>("GuidPropertyValue", out var parseResult))
        {
            // The identifier pairs the parsed object type with the object id of the wrapped value.
            Identifier = new ApiObjectIdentifier(parseResult, WrapperGuidPropertyValue.ObjectId);
        }
    }

    /// <inheritdoc/>
    public Guid Value => WrapperGuidPropertyValue.Value;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyValue WrapperGuidPropertyValue { get; }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperGuidPropertyValue;

    /// <inheritdoc/>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperGuidPropertyValue.StorageType);

    /// <inheritdoc/>
    public override bool WrapperWriteAccess => WrapperGuidPropertyValue.WriteAccess;

    /// <inheritdoc/>
    public bool Equals(GuidPropertyValue other) => ((object)WrapperGuidPropertyValue).Equals(other?.WrapperGuidPropertyValue);

    /// <inheritdoc/>
    public override byte[] ToBytes() => WrapperGuidPropertyValue.ToBytes();

    /// <inheritdoc/>
    public override bool WrapperIsAlive() => WrapperGuidPropertyValue is IAbleToDie wrapperAbleToDie ? wrapperAbleToDie.IsAlive : false;

    /// <inheritdoc/>
    public override void WrapperSignAllDerived()
    {
        // Base signing runs first. The wrapper is signed next only when it is an IModelObject;
        // otherwise only the base part is signed.
        base.WrapperSignAllDerived();

        (WrapperGuidPropertyValue as IModelObject)?.SignAllDerived();
    }

    /// <summary>
    /// The registry factory builds an object for the wrapped value. The as-cast yields null instead
    /// of throwing when that object is not a GuidPropertyValue.
    /// </summary>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperGuidPropertyValue) as GuidPropertyValue;
}
