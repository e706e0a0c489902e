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
    private readonly IFullMdmFactory _factory;

    public DoublePropertyDefinition(IWrapperDoublePropertyDefinition wrapperDoublePropertyDefinition,
        IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper) : base(wrapperDoublePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperDoublePropertyDefinition = wrapperDoublePropertyDefinition;
        _factory = factory;

        // Subscribes the stored definition at Level4 priority before the identifier is built.
        MainPropertySubscriber.SubscribeTo(WrapperDoublePropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Level4));

        // The identifier is set only when the enum has a member with this exact name; otherwise
        // Identifier keeps whatever the base constructor left.
        if (Enum.TryParse<ObjectType>("DoublePropertyDefinition", out var objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperDoublePropertyDefinition.ObjectId);
        }

    }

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

    public override ObjectStorageType WrapperStorageType =>
        WrapperDoublePropertyDefinition.StorageType.ToObjectStorageType();
    public override bool WrapperWriteAccess => WrapperDoublePropertyDefinition.WriteAccess;
    /// <summary>
    /// A stored definition that does not implement IAbleToDie is reported as not alive.
    /// </summary>
    public override bool WrapperIsAlive()
    {
        if (WrapperDoublePropertyDefinition is IAbleToDie obj)
        {
            return obj.IsAlive;
        }

        return false;
    }

    public override void WrapperSignAllDerived()
    {
        base.WrapperSignAllDerived();
        // The null-conditional call means a null stored definition skips its own signing after the
        // base signing has run.
        WrapperDoublePropertyDefinition?.SignAllDerived();
    }
    private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IMeasureUnit DefaultMeasureUnit => MeasureEntity.BasicUnit;

    public class DoubleValueData
    {}

    /// <summary>
    /// Only builds the operation through the registry, passing this definition with the target
    /// entity and unit; no check or change happens here.
    /// </summary>
    public IAsyncOperation ChangeMeasureEntityAsync(IMeasureEntity measureEntity, IMeasureUnit measureUnit)
    {
        return Registry.AsyncOperationRegistry.CreateChangeMeasureEntityOfPropertyDefinitionAsyncOperation(this, measureEntity, measureUnit);
    }

    [MetaMemberType(MemberTypes.RoleDefault)]
    public IMeasureEntity MeasureEntity
    {
        // A fresh object is requested from the factory on every read; the cast yields null if the
        // factory result is not an IMeasureEntity.
        get => _factory.Create(WrapperDoublePropertyDefinition.MeasureEntity) as IMeasureEntity;
        set
        {
            // The getter is read here, before the assignment, so this compares the old entity with
            // the new one; a null value compares unequal to any non-null current entity.
            if (MeasureEntity.WrapperMeasureEntity !=
                value?.WrapperMeasureEntity)
            {
                // Only a real change of measurement entity is logged; assigning the same wrapper
                // entity skips the log entry but still reaches the plain assignment below.
                PropertyDefinitionLogger.LogPropertyEditing(
                    (propertyDefinition, _, newValue) =>
                        ((IWrapperDoublePropertyDefinition)propertyDefinition)
                        .MeasureEntity = newValue,
                    WrapperDoublePropertyDefinition,
                    StringResources.MeasureEntity,
                    MeasureEntity.WrapperMeasureEntity,
                    value?.WrapperMeasureEntity);
            }

            // Runs whether or not the entity changed, so the stored definition always ends up
            // holding the new wrapper entity, or null when the value is null.
            WrapperDoublePropertyDefinition.MeasureEntity =
                value?.WrapperMeasureEntity;
        }
    }
}
