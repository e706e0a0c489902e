/*
 * Adapts a GUID property definition to the FullMdm API and converts GUID values between API data
 * and wrapper form. The constructor stores the wrapped definition, subscribes to it and sets its
 * identifier from the ObjectType member named GuidPropertyDefinition. Each base-facing Wrapper
 * property returns that same wrapped definition under another interface. For values,
 * deserialization turns an object into a Guid, and CreateGuidPropertyValueData wraps the Guid in a
 * proxy and has the registry factory build value data from it. The AssignGuidPropertyValue
 * overloads chain from a raw Guid to that data and then to the base AssignPropertyValue.
 */
using System;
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
internal partial class GuidPropertyDefinition : PropertyDefinition, IGuidPropertyDefinition
{
    private readonly IFullMdmFactory _factory;

    public GuidPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition wrapperGuidPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperGuidPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperGuidPropertyDefinition = wrapperGuidPropertyDefinition;
        _factory = factory;

        MainPropertySubscriber.SubscribeTo(WrapperGuidPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Medium));

        // A failed parse leaves Identifier unassigned by this constructor, and the rest of the
        // setup still runs.
        if (Enum.TryParse<ObjectType>("GuidPropertyDefinition", out var parseResult))
        {
            Identifier = new ApiObjectIdentifier(parseResult, WrapperGuidPropertyDefinition.ObjectId);
        }
    }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition WrapperGuidPropertyDefinition { get; }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new IDeleteable WrapperDeleteableApiObject => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperGuidPropertyDefinition;

    /// <inheritdoc/>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperGuidPropertyDefinition.StorageType);

    /// <inheritdoc/>
    public override bool WrapperWriteAccess => WrapperGuidPropertyDefinition.WriteAccess;

    /// <inheritdoc/>
    public override bool WrapperIsAlive() => WrapperGuidPropertyDefinition is IAbleToDie wrapperAbleToDie ? wrapperAbleToDie.IsAlive : false;

    /// <inheritdoc/>
    public override void WrapperSignAllDerived()
    {
        // Base signing runs first. The wrapper is then signed only if it is an IModelObject; a
        // wrapper of any other type is skipped without error.
        base.WrapperSignAllDerived();

        (WrapperGuidPropertyDefinition as IModelObject)?.SignAllDerived();
    }

    /// <summary>
    /// propertyValue must be IGuidPropertyValueData, or the cast throws InvalidCastException. Its
    /// Guid is handed to CreateApiPropValueData as the value next to the original data.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IGuidPropertyValueData)propertyValue).Value);

    /// <summary>
    /// Serialization reuses the plain conversion, so the serialized form of a GUID value is the
    /// same ApiPropValueData that ToApiPropValueData produces.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

    /// <summary>
    /// A boxed Guid is used as it is. Anything else is turned into text and parsed, so the string
    /// form of a Guid round-trips to the same Guid. A non-GUID string makes Guid.Parse throw
    /// FormatException, and a null argument throws at ToString.
    /// </summary>
    public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateGuidPropertyValueData(propertyValue is System.Guid guid ? guid : System.Guid.Parse(propertyValue.ToString()));

    public Extensions.SpecInterfaces.IGuidPropertyValueData CreateGuidPropertyValueData(System.Guid value)
    {
        // The proxy is built from the Guid and the common model registry. Its hash and signature
        // are then read back from the proxy for the factory call, so all three describe the same
        // value.
        var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.GuidPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
        // The value is new, so it is assigned from its proxy rather than looked up by hash.
        return (Extensions.SpecInterfaces.IGuidPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
    }

    /// <summary>
    /// Every call builds fresh value data from the Guid and then defers to the overload that takes
    /// data. Assigning the same Guid twice therefore creates value data twice.
    /// </summary>
    public Interfaces.IGuidPropertyValue AssignGuidPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Guid value) => AssignGuidPropertyValue(owner, contract, CreateGuidPropertyValueData(value));

    /// <summary>
    /// IWideOperation offers no way to enlist the assignment, so it is made at once.
    /// </summary>
    public void AssignGuidPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Guid value) => AssignGuidPropertyValue(owner, contract, value);

    /// <summary>
    /// The result of AssignPropertyValue is cast to IGuidPropertyValue, so for GUID data it must be
    /// a GUID value; any other result makes the cast throw.
    /// </summary>
    public Interfaces.IGuidPropertyValue AssignGuidPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IGuidPropertyValueData data) => (Interfaces.IGuidPropertyValue)AssignPropertyValue(owner, contract, data);
}
