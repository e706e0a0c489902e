/*
 * Presents a measure unit through the API by forwarding reads to a wrapped lower-level unit and
 * sending each property change through an event logger, which records the edit and applies it to
 * the wrapped object. The constructor subscribes to the wrapped unit's notifications and builds
 * the object's identifier. Unit conversion is linear: a value in this unit equals the basic value
 * times FromBasicFactor plus FromBasicOffset, and conversion between two non-basic units passes
 * through the basic unit. Statistics and deletion also go through the registry, its factory and
 * the logger.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Measure.Statistic;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System.Linq;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using CommonCodification = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using CommonPresentation = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using IDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;
using IAbleToDie = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie;
using IModelObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject;
using StatisticOptions = Welletec.Polynom.Wrapper.Common.Extensions.Statistic.StatisticOptions;
using IWrapperMeasureUnit = Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class MeasureUnit : ApiObject, IMeasureUnit, IDeleteableApiObject, IApiObject, IApiEntity, ICodeableApiObject, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IAbleToHaveId
{
    /// <summary>
    /// Turns the wrapped unit's measure entity into its API-side object each time MeasureEntity is
    /// read.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    public MeasureUnit(IWrapperMeasureUnit wrapperMeasureUnit, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperMeasureUnit = wrapperMeasureUnit;
        _factory = factory;
        // The explicit cast means a wrapped unit that is not an IPublisher makes construction
        // throw an InvalidCastException. Handler priority sets where this subscription sits among
        // the publisher's subscribers.
        MainPropertySubscriber.SubscribeTo((IPublisher)WrapperMeasureUnit, new SubscriptionInfo(SubscriptionPriority.Handler));

        // The parsed text is the enum member's own name, so the parse yields
        // ObjectType.MeasureUnit and the identifier pairs it with the wrapped unit's ObjectId.
        if (Enum.TryParse<ObjectType>(nameof(ObjectType.MeasureUnit), out var objectType))
            Identifier = new ApiObjectIdentifier(objectType, WrapperMeasureUnit.ObjectId);
    }

    [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
    public bool IsBasic => WrapperMeasureUnit.IsBasic;

    [MetaMemberType(MemberTypes.Role)]
    public IMeasureEntity MeasureEntity => _factory.Create(WrapperMeasureUnit.MeasureEntity) as IMeasureEntity;

    public Guid Id => WrapperMeasureUnit.Id;
    /// <summary>
    /// Unlike the neighbouring members, which convert implicitly, this one needs an explicit cast,
    /// so it throws if the wrapped unit is not IDeleteable.
    /// </summary>
    public IDeleteable WrapperDeleteableApiObject => (IDeleteable)WrapperMeasureUnit;
    public CommonCodification.ICodeableApiObject WrapperCodeableApiObject => WrapperMeasureUnit;
    public CommonPresentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperMeasureUnit;
    public CommonPresentation.IAbleToHaveName WrapperAbleToHaveName => WrapperMeasureUnit;
    public CommonPresentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperMeasureUnit;
    public CommonModel.IAbleToHaveId WrapperAbleToHaveId => WrapperMeasureUnit;
    /// <summary>
    /// The wrapped unit's storage type belongs to a different enum and is mapped into the API's
    /// ObjectStorageType.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperMeasureUnit.StorageType);
    public override bool WrapperWriteAccess => WrapperMeasureUnit.WriteAccess;
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public double ConvertTo(IMeasureUnit dstUnit, double value)
    {
        if (dstUnit is null)
            return value;

        // When the target is the basic unit, only the step into the basic unit is needed. When
        // this unit is the basic one, only the target's step out of it is needed.
        if (dstUnit.IsBasic)
            return ConvertToBasicUnit(value);

        if (IsBasic)
            return dstUnit.ConvertFromBasicUnit(value);

        var basicValue = ConvertToBasicUnit(value);
        return dstUnit.ConvertFromBasicUnit(basicValue);
    }

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public double ConvertFromBasicUnit(double value) => value * FromBasicFactor + FromBasicOffset;

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public double ConvertToBasicUnit(double value) => (value - FromBasicOffset) / FromBasicFactor;

    public override bool WrapperIsAlive()
    {
        // A wrapped object that does not implement IAbleToDie is reported as not alive.
        return (WrapperMeasureUnit as IAbleToDie)?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base class signs its derived data first. The wrapped unit is signed only when it
        // implements IModelObject.
        base.WrapperSignAllDerived();
        (WrapperMeasureUnit as IModelObject)?.SignAllDerived();
    }
    public IWrapperMeasureUnit WrapperMeasureUnit { get; }

    private MeasureUnitLogger MeasureUnitLogger
    {
        get
        {
            // The logger is looked up from the registry on every use and is not cached.
            return Registry.EventLoggersSource.MeasureUnitLogger;
        }
    }
    public string Name
    {
        get
        {
            return WrapperMeasureUnit.Name;
        }
        set
        {
            // Every setter below follows this pattern. The new value is compared with the current
            // wrapped value, and string != compares contents. An unchanged value skips the logger,
            // so no log entry appears. Otherwise the logger gets a lambda that writes the value
            // onto the wrapped unit, together with the display name and the old and new values.
            var oldValue = Name;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.Name = newValue;
                }), WrapperMeasureUnit, StringResources.Name, oldValue, newValue);
            }
        }
    }
    [GenerationOptions(GenerationOptions.IsRtf)]
    public string Description
    {
        get
        {
            return WrapperMeasureUnit.Description;
        }
        set
        {
            var oldValue = Description;
            var newValue = value;
            if (oldValue != newValue)
            {
                // Unlike the other setters, this one uses the logger call that carries no values,
                // while still passing old and new.
                MeasureUnitLogger.LogPropertyEditingWithoutValues<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.Description = newValue;
                }), WrapperMeasureUnit, StringResources.Description, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public string Designation
    {
        get
        {
            return WrapperMeasureUnit.Designation;
        }
        set
        {
            var oldValue = Designation;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.Designation = newValue;
                }), WrapperMeasureUnit, StringResources.Designation, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public double FromBasicFactor
    {
        get
        {
            return WrapperMeasureUnit.FromBasicFactor;
        }
        set
        {
            var oldValue = FromBasicFactor;
            var newValue = value;
            // Because NaN != NaN is true, assigning NaN always reaches the logger, even when the
            // factor is already NaN. Changing the factor changes the results of every conversion
            // method above.
            if (oldValue != newValue)
            {
                // The property is logged under a literal name instead of a StringResources entry.
                // FromBasicOffset does the same.
                MeasureUnitLogger.LogPropertyEditing<double>(((measureUnit, _, newValue) =>
                {
                    measureUnit.FromBasicFactor = newValue;
                }), WrapperMeasureUnit, "k", oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public double FromBasicOffset
    {
        get
        {
            return WrapperMeasureUnit.FromBasicOffset;
        }
        set
        {
            var oldValue = FromBasicOffset;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<double>(((measureUnit, _, newValue) =>
                {
                    // The offset is added after the multiplication in ConvertFromBasicUnit and
                    // subtracted before the division in ConvertToBasicUnit.
                    measureUnit.FromBasicOffset = newValue;
                }), WrapperMeasureUnit, "b", oldValue, newValue);
            }
        }
    }
    public string Code
    {
        get
        {
            return WrapperMeasureUnit.Code;
        }
        set
        {
            var oldValue = Code;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.Code = newValue;
                }), WrapperMeasureUnit, StringResources.Code, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public string CodeOkei
    {
        get
        {
            return WrapperMeasureUnit.CodeOkei;
        }
        set
        {
            var oldValue = CodeOkei;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.CodeOkei = newValue;
                }), WrapperMeasureUnit, StringResources.CodeOkei, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public string InternationalDesignationOkei
    {
        get
        {
            return WrapperMeasureUnit.InternationalDesignationOkei;
        }
        set
        {
            var oldValue = InternationalDesignationOkei;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.InternationalDesignationOkei = newValue;
                }), WrapperMeasureUnit, StringResources.InternationalDesignationOkei, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public string InternationalLiteralDesignation
    {
        get
        {
            return WrapperMeasureUnit.InternationalLiteralDesignation;
        }
        set
        {
            var oldValue = InternationalLiteralDesignation;
            var newValue = value;
            if (oldValue != newValue)
            {
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.InternationalLiteralDesignation = newValue;
                }), WrapperMeasureUnit, StringResources.InternationalLiteralDesignation, oldValue, newValue);
            }
        }
    }
    [MetaMemberType(MemberTypes.Attribute)]
    public string LiteralDesignation
    {
        get
        {
            return WrapperMeasureUnit.LiteralDesignation;
        }
        set
        {
            var oldValue = LiteralDesignation;
            var newValue = value;
            if (oldValue != newValue)
            {
                // This property is logged under the NationalLiteralDesignation resource, not a
                // resource with its own name.
                MeasureUnitLogger.LogPropertyEditing<string>(((measureUnit, _, newValue) =>
                {
                    measureUnit.LiteralDesignation = newValue;
                }), WrapperMeasureUnit, StringResources.NationalLiteralDesignation, oldValue, newValue);
            }
        }
    }
    public IReadOnlyList<IStatisticItem> Statistic
    {
        get
        {
            // Each read builds a new list. Inaccessible items are excluded, and each remaining
            // wrapped item is turned into an API statistic item by the registry's factory.
            return WrapperMeasureUnit.GetStatistic(Registry.PropertiesModelRegistry, StatisticOptions.ExcludeInaccessible, Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator).Select((item) =>
            {
                return Registry.Factory.CreateStatisticItem(item);
            }).ToList();
        }
    }
    public void Delete()
    {
        // The wrapped unit's Delete runs inside the logger call, so the deletion is recorded
        // together with the unit it removed.
        MeasureUnitLogger.LogDeleting(() =>
        {
            WrapperMeasureUnit.Delete();
        }, WrapperMeasureUnit);
    }
}
