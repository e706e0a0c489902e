/*
 * Adds the hand-written members of MeasureEntity: editable Name, Code, BasicUnit and Description,
 * a statistics list, unit creation and deletion. Every change goes through the measure entity
 * event logger taken from Registry. A setter reads the current value, and only if the new one
 * differs does it pass the logger a lambda that writes into WrapperMeasureEntity, with a resource
 * label and both values. Reads go to the wrapped object through the interface views declared in
 * the other part of the class.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Measure.Statistic;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

internal partial class MeasureEntity
{
    /// <summary>
    /// Fetched from Registry on each access instead of being stored in a field.
    /// </summary>
    private Api.Service.Internal.EventLog.MeasureEntityLogger MeasureEntityLogger => Registry.EventLoggersSource.MeasureEntityLogger;

    public string Name
    {
        get => WrapperAbleToHaveChangeableName.Name;
        set
        {
            var oldValue = Name;
            var newValue = value;
            // Strings compare by value here, so setting the same name does nothing: no log entry
            // and no write.
            if (oldValue != newValue)
            {
                MeasureEntityLogger.LogPropertyEditing(
                    (me, _, nv) => me.Name = nv,
                    WrapperMeasureEntity,
                    StringResources.Name,
                    oldValue,
                    newValue);
            }
        }
    }

    public string Code
    {
        get => WrapperCodeableApiObject.Code;
        set
        {
            var oldValue = Code;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureEntityLogger.LogPropertyEditing(
                    (me, _, nv) => me.Code = nv,
                    WrapperMeasureEntity,
                    StringResources.Code,
                    oldValue,
                    newValue);
            }
        }
    }

    [MetaMemberType(MemberTypes.Role)]
    public IMeasureUnit BasicUnit
    {
        // The wrapped basic unit is passed through the factory. If the result is not an
        // IMeasureUnit, the getter returns null.
        get => _factory.Create(WrapperMeasureEntity.BasicUnit) as IMeasureUnit;
        set
        {
            var oldValue = BasicUnit;
            var newValue = value;
            // Interface-typed values compare by reference, so the edit is skipped only when the
            // same IMeasureUnit instance is passed back.
            if (oldValue != newValue)
            {
                // The lambda unwraps the new unit through WrapperMeasureUnit before assigning it
                // to the wrapped entity.
                MeasureEntityLogger.LogPropertyEditing(
                    (me, _, nv) => me.BasicUnit = nv.WrapperMeasureUnit,
                    WrapperMeasureEntity,
                    StringResources.BasicUnit,
                    oldValue,
                    newValue);
            }
        }
    }

    [GenerationOptions(GenerationOptions.IsRtf)]
    public string Description
    {
        get => WrapperAbleToHaveDescription.Description;
        set
        {
            var oldValue = Description;
            var newValue = value;
            if (oldValue != newValue)
            {
                // Description is marked as RTF and is logged with the WithoutValues variant,
                // unlike the plain-text properties above.
                MeasureEntityLogger.LogPropertyEditingWithoutValues(
                    (me, _, nv) => me.Description = nv,
                    WrapperMeasureEntity,
                    StringResources.Description,
                    oldValue,
                    newValue);
            }
        }
    }

    /// <summary>
    /// Recomputed on every read. Statistics are fetched from the wrapped entity with object counts
    /// and links with converted attributes, each item is wrapped by the factory, and a new list is
    /// built.
    /// </summary>
    public IReadOnlyList<IStatisticItem> Statistic =>
        WrapperMeasureEntity
            .GetStatistic(
                Registry.PropertiesModelRegistry,
                Welletec.Polynom.Wrapper.Common.Extensions.Statistic.StatisticOptions.ObjectCount | Welletec.Polynom.Wrapper.Common.Extensions.Statistic.StatisticOptions.ObjectLinksWithConvertedAttributes,
                Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator)
            .Select(item => Registry.Factory.CreateStatisticItem(item))
            .ToList();

    /// <summary>
    /// With the defaults (factor 1, offset 0) the new unit equals the basic unit.
    /// </summary>
    public IMeasureUnit CreateMeasureUnit(string name, double fromBasicFactor = 1, double fromBasicOffset = 0, string designation = null, string code = null, System.Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
    {
        // When HasId reports an id, the id overload creates the unit; otherwise the name-only
        // overload is used. Only the creation itself runs inside the logged call.
        var measureUnit = Registry.EventLoggersSource.MeasureUnitLogger.LogCreating(() => id.HasId() ? WrapperMeasureEntity.CreateMeasureUnit(id.Value, name) : WrapperMeasureEntity.CreateMeasureUnit(name));

        // Factor and offset are set on every call, so the defaults of 1 and 0 are written even
        // when the caller omits them.
        measureUnit.FromBasicFactor = fromBasicFactor;
        measureUnit.FromBasicOffset = fromBasicOffset;

        // Designation and code are written only when supplied. A null value leaves whatever the
        // new unit started with.
        if (designation != null)
        {
            measureUnit.Designation = designation;
        }

        if (code != null)
        {
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject)measureUnit).Code = code;
        }

        // The new wrapped unit is returned as an API IMeasureUnit built by the registry's factory.
        return Registry.Factory.CreateMeasureUnit(measureUnit);
    }

    public void Delete()
    {
        // Deletion of the wrapped entity runs inside the logger, which also receives the entity
        // itself.
        MeasureEntityLogger.LogDeleting(
            () => WrapperMeasureEntity.Delete(),
            WrapperMeasureEntity);
    }
}
