/*
 * Adapts a wrapper double property definition to the FullMdm API, and converts double property
 * values between API data, proxies and serialized object arrays. The constructor stores the
 * wrapper, subscribes to it and sets an identifier. The many Wrapper* members hand that one
 * wrapper out under different interface types. Value data is built in one place, the mode-based
 * CreateDoublePropertyValueData, which the simple, range, tolerance and number-in-range shortcuts
 * and every assignment overload call. The array written by ToApiPropValueData is read back by
 * ToApiPropValueDataDeserializeInternal, so both must keep the same index layout.
 */
using System;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties;
using IWrapperDoublePropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition;
using IWrapperPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class DoublePropertyDefinition : PropertyDefinition, IDoublePropertyDefinition
{
    /// <summary>
    /// Turns the wrapper's measure entity into an API object on every read of MeasureEntity.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    /// <summary>
    /// The wrapper property is set before the subscription and identifier lines because both read
    /// it.
    /// </summary>
    public DoublePropertyDefinition(IWrapperDoublePropertyDefinition wrapperDoublePropertyDefinition,
        IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper) : base(wrapperDoublePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperDoublePropertyDefinition = wrapperDoublePropertyDefinition;
        _factory = factory;

        // The subscription is made at priority Level4 on the wrapper object passed in.
        MainPropertySubscriber.SubscribeTo(WrapperDoublePropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Level4));

        // The object type is looked up by its name. If ObjectType has no member of that name,
        // Identifier is left as the base constructor set it.
        if (Enum.TryParse<ObjectType>("DoublePropertyDefinition", out var objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperDoublePropertyDefinition.ObjectId);
        }

    }

    /// <summary>
    /// Each Wrapper* view below returns this same instance, typed as a different interface.
    /// </summary>
    public IWrapperDoublePropertyDefinition WrapperDoublePropertyDefinition { get; }
    public IWrapperPropertyDefinition WrapperPropertyDefinition => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperDoublePropertyDefinition;
    public Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperDoublePropertyDefinition;
    public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperDoublePropertyDefinition;

    /// <summary>
    /// The wrapper's storage type is mapped to the API's ObjectStorageType by the
    /// ToObjectStorageType extension.
    /// </summary>
    public override ObjectStorageType WrapperStorageType =>
        WrapperDoublePropertyDefinition.StorageType.ToObjectStorageType();
    public override bool WrapperWriteAccess => WrapperDoublePropertyDefinition.WriteAccess;
    /// <summary>
    /// A wrapper that does not implement IAbleToDie is reported as not alive.
    /// </summary>
    public override bool WrapperIsAlive()
    {
        if (WrapperDoublePropertyDefinition is IAbleToDie obj)
        {
            return obj.IsAlive;
        }

        return false;
    }

    /// <summary>
    /// The base definition is signed first, then the wrapper. The null-conditional call skips the
    /// wrapper when it is null.
    /// </summary>
    public override void WrapperSignAllDerived()
    {
        base.WrapperSignAllDerived();
        WrapperDoublePropertyDefinition?.SignAllDerived();
    }
    /// <summary>
    /// Read from the registry on each access, so there is no cached logger.
    /// </summary>
    private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IMeasureUnit DefaultMeasureUnit => MeasureEntity?.BasicUnit;

    public class DoubleValueData
    {}

    /// <summary>
    /// Only creates the operation through the async operation registry. The entity and unit change
    /// when that operation runs, not in this call.
    /// </summary>
    public IAsyncOperation ChangeMeasureEntityAsync(IMeasureEntity measureEntity, IMeasureUnit measureUnit)
    {
        return Registry.AsyncOperationRegistry.CreateChangeMeasureEntityOfPropertyDefinitionAsyncOperation(this, measureEntity, measureUnit);
    }

    [MetaMemberType(MemberTypes.RoleDefault)]
    public IMeasureEntity MeasureEntity
    {
        // Each read asks the factory for a new API object. The `as` cast gives null when the
        // factory result is not an IMeasureEntity.
        get => _factory.Create(WrapperDoublePropertyDefinition.MeasureEntity) as IMeasureEntity;
        set
        {
            // Wrapper entities are compared, not API objects, because every read of MeasureEntity
            // builds a new API object. Logging happens only on a real change. The logger gets a
            // setter lambda together with the old and new wrapper values.
            if (MeasureEntity?.WrapperMeasureEntity !=
                value?.WrapperMeasureEntity)
            {
                PropertyDefinitionLogger.LogPropertyEditing(
                    (propertyDefinition, _, newValue) =>
                        ((IWrapperDoublePropertyDefinition)propertyDefinition)
                        .MeasureEntity = newValue,
                    WrapperDoublePropertyDefinition,
                    StringResources.MeasureEntity,
                    MeasureEntity?.WrapperMeasureEntity,
                    value?.WrapperMeasureEntity);
            }

            // The assignment runs even when nothing changed, so an equal value is written again
            // without a log entry.
            WrapperDoublePropertyDefinition.MeasureEntity =
                value?.WrapperMeasureEntity;
        }
    }

    /// <summary>
    /// Array layout: 0 mode, 1 value, 2 min, 3 max, 4 lower tolerance, 5 upper tolerance, 6 unit
    /// id, or null when there is no unit. Deserialization reads these same positions.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue)
    {
        var data = (Extensions.SpecInterfaces.IDoublePropertyValueData)propertyValue;
        return CreateApiPropValueData(propertyValue, new object[] { data.Mode, data.Value, data.MinValue, data.MaxValue, data.LowerTolerance, data.UpperTolerance, data.MeasureUnit?.Id });
    }

    /// <summary>
    /// Serialization uses the same array as ToApiPropValueData.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

    /// <summary>
    /// The value's mode, numbers and unit id; the tolerance mode passes its tolerances where the other modes pass
    /// their range, and the unit is found among the measure entity's units.
    /// </summary>
    public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
    {
        // The unboxing casts need the array slots to hold a boxed mode and boxed doubles. A slot
        // holding another numeric type throws InvalidCastException. Example: [Tolerance, 10.0,
        // 0.0, 0.0, 0.1, 0.2, id] yields value 10, minValue 0.1 and maxValue 0.2. A missing entity
        // or an unmatched id yields a null unit.
        var value = (object[])propertyValue;
        var mode = (DoublePropertyMode)value[0];
        var tolerance = mode == DoublePropertyMode.Tolerance;
        return CreateDoublePropertyValueData(mode, (double)value[1], (double)value[tolerance ? 4 : 2], (double)value[tolerance ? 5 : 3], System.Linq.Enumerable.FirstOrDefault(MeasureEntity?.Units ?? System.Linq.Enumerable.Empty<Interfaces.IMeasureUnit>(), unit => unit.Id == (System.Guid?)value[6]));
    }

    /// <summary>
    /// The number of doubles picks the mode. One number gives Simple.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueData(double value, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueSimpleData(value, measureUnit);

    /// <summary>
    /// Two numbers give Range.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueData(double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueRangeData(minValue, maxValue, measureUnit);

    /// <summary>
    /// Three numbers give Tolerance.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueData(double value, double lowerTolerance, double upperTolerance, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueToleranceData(value, lowerTolerance, upperTolerance, measureUnit);

    /// <summary>
    /// For the tolerance mode minValue and maxValue are the lower and upper tolerances; a value without a unit
    /// keeps an empty unit id, and the assignment then takes the default unit.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueData(DoublePropertyMode mode, double value, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null)
    {
        // In tolerance mode the range slots of the proxy get 0, and in every other mode the
        // tolerance slots get 0.
        var tolerance = mode == DoublePropertyMode.Tolerance;
        // The explicit cast throws when a wrapper unit is present but is not IIdentificable.
        var wrapperMeasureUnit = (IIdentificable)measureUnit?.WrapperMeasureUnit;
        var measureUnitId = wrapperMeasureUnit == null ? Welletec.Polynom.Engine.Common.Identificable.CoreObjectIdentifier.Empty : Welletec.Polynom.Engine.Common.Identificable.CoreObjectIdentifier.Create(wrapperMeasureUnit.TypeId, wrapperMeasureUnit.ObjectId);
        // Proxy arguments in order: value, min, max, lower tolerance, upper tolerance, mode, unit
        // id, registry. Example: Tolerance with (10, 0.1, 0.2) gives proxy(10, 0, 0, 0.1, 0.2).
        // Range with (0, 5, 8) gives proxy(0, 5, 8, 0, 0).
        var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.DoublePropertyValueProxy(value, tolerance ? 0 : minValue, tolerance ? 0 : maxValue, tolerance ? minValue : 0, tolerance ? maxValue : 0, EnumConverter.FromDoublePropertyMode(mode), measureUnitId, Registry.PropertiesModelRegistry.CommonModelRegistry);
        // The value is new, so it is assigned from its proxy rather than looked up by hash.
        return (Extensions.SpecInterfaces.IDoublePropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
    }

    /// <summary>
    /// Simple fills the unused range with 0.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueSimpleData(double value, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueData(DoublePropertyMode.Simple, value, 0, 0, measureUnit);

    /// <summary>
    /// Range passes 0 as the value.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueRangeData(double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueData(DoublePropertyMode.Range, 0, minValue, maxValue, measureUnit);

    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueToleranceData(double value, double lowerTolerance, double upperTolerance, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueData(DoublePropertyMode.Tolerance, value, lowerTolerance, upperTolerance, measureUnit);

    /// <summary>
    /// NumberInRange keeps the value and the range, and its tolerances become 0.
    /// </summary>
    public Extensions.SpecInterfaces.IDoublePropertyValueData CreateDoublePropertyValueNumberInRangeData(double value, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => CreateDoublePropertyValueData(DoublePropertyMode.NumberInRange, value, minValue, maxValue, measureUnit);

    /// <summary>
    /// Every assignment overload builds data through the matching Create overload, then goes
    /// through the data overload at the end of the class.
    /// </summary>
    public Interfaces.IDoublePropertyValue AssignDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double value, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, CreateDoublePropertyValueData(value, measureUnit));

    public Interfaces.IDoublePropertyValue AssignDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, CreateDoublePropertyValueData(minValue, maxValue, measureUnit));

    public Interfaces.IDoublePropertyValue AssignDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double value, double lowerTolerance, double upperTolerance, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, CreateDoublePropertyValueData(value, lowerTolerance, upperTolerance, measureUnit));

    /// <summary>
    /// The mode overload leaves the meaning of minValue and maxValue to the mode, as in
    /// CreateDoublePropertyValueData.
    /// </summary>
    public Interfaces.IDoublePropertyValue AssignDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, DoublePropertyMode mode, double value, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, CreateDoublePropertyValueData(mode, value, minValue, maxValue, measureUnit));

    /// <summary>
    /// IWideOperation offers no way to enlist the assignment, so the wide overloads assign at once.
    /// </summary>
    public void AssignDoublePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double value, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, value, measureUnit);

    /// <summary>
    /// The returned value of the non-wide overload is dropped, and wideOperation is not read.
    /// </summary>
    public void AssignDoublePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, minValue, maxValue, measureUnit);

    /// <summary>
    /// Same as the other wide overloads: assigns at once and returns nothing.
    /// </summary>
    public void AssignDoublePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, double value, double lowerTolerance, double upperTolerance, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, value, lowerTolerance, upperTolerance, measureUnit);

    /// <summary>
    /// Same as the other wide overloads: assigns at once and returns nothing.
    /// </summary>
    public void AssignDoublePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, DoublePropertyMode mode, double value, double minValue, double maxValue, Interfaces.IMeasureUnit? measureUnit = null) => AssignDoublePropertyValue(owner, contract, mode, value, minValue, maxValue, measureUnit);

    /// <summary>
    /// The shared base assignment does the work. The cast throws if its result is not an
    /// IDoublePropertyValue.
    /// </summary>
    public Interfaces.IDoublePropertyValue AssignDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IDoublePropertyValueData data) => (Interfaces.IDoublePropertyValue)AssignPropertyValue(owner, contract, data);
}
