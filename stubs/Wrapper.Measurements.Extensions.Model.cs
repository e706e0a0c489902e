// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;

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

    // The in-memory measurements package: the measure entities, each holding its units.
    public class MeasurementsModelRegistry : IMeasurementsModelRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly ModelCollection<IMeasureEntity> _allMeasureEntities;

        public MeasurementsModelRegistry(CommonModelRegistry common)
        {
            _common = common;
            _allMeasureEntities = new ModelCollection<IMeasureEntity>(common.SubscriptionsManager);
        }

        public IModelCollection<IMeasureEntity> AllMeasureEntities => _allMeasureEntities;

        public IMeasureEntity CreateMeasureEntity(string name) => CreateMeasureEntity(Guid.NewGuid(), name);

        public IMeasureEntity CreateMeasureEntity(Guid id, string name)
        {
            var entity = new MeasureEntity(_common, this, id, name);
            _allMeasureEntities.Assign(_allMeasureEntities.Append(entity));
            return entity;
        }

        public IMeasureEntity GetMeasureEntityByCode(string code) =>
            code == null ? null : _allMeasureEntities.FirstOrDefault(e => e.Code == code);

        public IMeasureUnit GetMeasureUnitByCode(string code) =>
            code == null ? null : _allMeasureEntities.SelectMany(e => e.Units).FirstOrDefault(u => u.Code == code);

        public IModelObject GetObject(CoreObjectIdentifier identifier) => _common.GetObject(identifier);

        internal void Remove(IMeasureEntity entity) => _allMeasureEntities.Assign(_allMeasureEntities.Where(e => e != entity));
    }

    public class MeasureEntity : ModelObject, IMeasureEntity
    {
        private readonly MeasurementsModelRegistry _owner;
        private readonly ModelCollection<IMeasureUnit> _units;
        private IMeasureUnit _basicUnit;
        private string _name;
        private string _code;
        private string _description;

        public MeasureEntity(CommonModelRegistry registry, MeasurementsModelRegistry owner, Guid id, string name) : base(registry, "MeasureEntity", id)
        {
            _owner = owner;
            _name = name;
            _units = new ModelCollection<IMeasureUnit>(registry.SubscriptionsManager);
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public override string ToString() => Name;
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public IModelCollection<IMeasureUnit> Units => _units;

        // The first unit of an entity is its basic unit until another is chosen.
        public IMeasureUnit BasicUnit
        {
            get => _basicUnit;
            set
            {
                if (value != null && value.MeasureEntity != this)
                {
                    throw new WrappersException("The basic unit must be a unit of the same measure entity.");
                }
                if (value != null && _basicUnit != null && value != _basicUnit)
                {
                    // The factors and offsets of the units count from the basic unit: they count anew from the new one.
                    var (factor, offset) = (value.FromBasicFactor, value.FromBasicOffset);
                    foreach (var unit in _units)
                    {
                        unit.FromBasicOffset -= unit.FromBasicFactor * offset / factor;
                        unit.FromBasicFactor /= factor;
                    }
                }
                _basicUnit = value;
                Changed(nameof(BasicUnit));
            }
        }

        public IMeasureUnit CreateMeasureUnit(string name) => CreateMeasureUnit(Guid.NewGuid(), name);

        public IMeasureUnit CreateMeasureUnit(Guid id, string name)
        {
            var unit = new MeasureUnit(Registry, this, id, name);
            _units.Assign(_units.Append(unit));
            _basicUnit ??= unit;
            return unit;
        }

        // Its units, the double definitions of the entity and the owners that hold a value of one of them.
        public IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator) =>
            CountStatisticItem.Lines(Registry, (_units.Count, "Units"),
                (registry.PropertyDefinitionsPackageRegistry.AllPropertyDefinitions.OfType<IDoublePropertyDefinition>().Count(d => d.MeasureEntity == this), "Property definitions"),
                (OwnerPropertyValues.Holders(Registry).Count(h => h.Owner is IPropertyOwner && h.Qualifiers.Any(q => (q.GetPropDef() as IDoublePropertyDefinition)?.MeasureEntity == this)), "Owners"));

        internal void RemoveUnit(IMeasureUnit unit)
        {
            _units.Assign(_units.Where(u => u != unit));
            if (_basicUnit == unit)
            {
                _basicUnit = _units.FirstOrDefault();
                Changed(nameof(BasicUnit));
            }
        }

        protected override void OnDeleted()
        {
            foreach (var unit in _units.ToList())
            {
                unit.Delete();
            }
            _owner.Remove(this);
        }
    }

    public class MeasureUnit : ModelObject, IMeasureUnit
    {
        private readonly MeasureEntity _entity;
        private string _name;
        private string _code;
        private string _description;
        private string _designation;
        private string _literalDesignation;
        private string _internationalLiteralDesignation;
        private string _internationalDesignationOkei;
        private string _codeOkei;
        private double _fromBasicFactor = 1;
        private double _fromBasicOffset;

        public MeasureUnit(CommonModelRegistry registry, MeasureEntity entity, Guid id, string name) : base(registry, "MeasureUnit", id)
        {
            _entity = entity;
            _name = name;
        }

        public bool IsBasic => _entity.BasicUnit == this;
        public IMeasureEntity MeasureEntity => _entity;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public override string ToString() => Name;
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string Designation { get => _designation; set { _designation = value; Changed(nameof(Designation)); } }
        public string LiteralDesignation { get => _literalDesignation; set { _literalDesignation = value; Changed(nameof(LiteralDesignation)); } }
        public string InternationalLiteralDesignation { get => _internationalLiteralDesignation; set { _internationalLiteralDesignation = value; Changed(nameof(InternationalLiteralDesignation)); } }
        public string InternationalDesignationOkei { get => _internationalDesignationOkei; set { _internationalDesignationOkei = value; Changed(nameof(InternationalDesignationOkei)); } }
        public string CodeOkei { get => _codeOkei; set { _codeOkei = value; Changed(nameof(CodeOkei)); } }
        public double FromBasicFactor { get => _fromBasicFactor; set { _fromBasicFactor = value; Changed(nameof(FromBasicFactor)); } }
        public double FromBasicOffset { get => _fromBasicOffset; set { _fromBasicOffset = value; Changed(nameof(FromBasicOffset)); } }

        // The owners that hold a value in the unit and the contract property sources that take it as their default unit.
        public IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator) =>
            CountStatisticItem.Lines(Registry,
                (OwnerPropertyValues.Holders(Registry).Count(h => h.Owner is IPropertyOwner && h.Qualifiers.Any(q => h.GetMeasureUnit(q) == this)), "Owners"),
                (Registry.GetObjects<IContractPropertySource>().Count(source => source.IsAlive && source.DefaultMeasureUnit == this), "Property sources"));

        protected override void OnDeleted() => _entity.RemoveUnit(this);
    }
}
