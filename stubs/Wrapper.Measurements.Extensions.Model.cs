// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model
{
    public interface IMeasureEntity : IModelObject, ICodeableApiObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IDeleteable
    {
        IMeasureUnit BasicUnit { get; set; }
        IModelCollection<IMeasureUnit> Units { get; }
        IMeasureUnit CreateMeasureUnit(string name);
        IMeasureUnit CreateMeasureUnit(Guid id, string name);
        IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator);
    }

    // A unit converts to the basic unit of its entity by value = (unitValue - FromBasicOffset) / FromBasicFactor,
    // and back by unitValue = basicValue * FromBasicFactor + FromBasicOffset.
    public interface IMeasureUnit : IModelObject, ICodeableApiObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IDeleteable
    {
        bool IsBasic { get; }
        IMeasureEntity MeasureEntity { get; }
        string Designation { get; set; }
        string LiteralDesignation { get; set; }
        string InternationalLiteralDesignation { get; set; }
        string InternationalDesignationOkei { get; set; }
        string CodeOkei { get; set; }
        double FromBasicFactor { get; set; }
        double FromBasicOffset { get; set; }
        IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator);
    }

    public interface IMeasurementsModelRegistry : IModelRegistry
    {
        IModelCollection<IMeasureEntity> AllMeasureEntities { get; }
        IMeasureEntity CreateMeasureEntity(string name);
        IMeasureEntity CreateMeasureEntity(Guid id, string name);
        IMeasureEntity GetMeasureEntityByCode(string code);
        IMeasureUnit GetMeasureUnitByCode(string code);
    }
}
