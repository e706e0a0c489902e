// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties
{
    public interface ITablePropertyDefinition : IPropertyDefinition, IContract
    {
        IModelCollection<ITablePropertyDefinitionColumn> Columns { get; }
        ITablePropertyDefinitionColumn GetTablePropertyDefinitionColumn(IPropertySource propertySource);
        ITablePropertyValue EnsurePropertyValue(IContract contract, IPropertyOwner owner);
        bool RemovePropertyValue(IContract contract, IPropertyOwner owner);
    }

    public interface ITablePropertyDefinitionColumn : IContractPropertySource
    {
        ITablePropertyDefinition TablePropertyDefinition { get; }
        bool IsUniqueInTable { get; set; }
        ISetIsUniquePropertyAsyncOperation CreateSetIsUniqueInTableAsyncOperation();
        IResetIsUniquePropertyAsyncOperation CreateResetIsUniqueInTableAsyncOperation();
    }

    public interface ITablePropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IFormulaAppointer
    {
        IPropertyOwner Owner { get; }
        IPropertyQualifier Qualifier { get; }
        IModelCollection<ITablePropertyValueColumn> Columns { get; }
        IModelCollection<ITablePropertyRow> Rows { get; }
        IAbstractValue[][] Value { get; }
        ITablePropertyRow AddRow();
        byte[] ToBytes();
    }

    public interface ITablePropertyValueColumn : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        ITablePropertyValue OwnerValue { get; }
        ITablePropertyDefinitionColumn TablePropertyDefinitionColumn { get; }
        IFormula Formula { get; set; }
        bool IsFormulaOverriddenByNull { get; set; }
        IMeasureUnit MeasureUnit { get; set; }
        int Width { get; set; }
    }

    public interface ITablePropertyRow : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IDeleteable, IPropertyOwner, IPropertyValueOwner
    {
        IPropertyOwner Owner { get; }
        ITablePropertyValue OwningValue { get; }
        int Position { get; set; }
    }

    // A table definition is a contract whose property sources are its columns, and a definition in a group like the
    // others. An owner holds one table value of it per qualifier; the rows of the value hold the cells as their values.
    public class TablePropertyDefinition : Contract, ITablePropertyDefinition
    {
        private readonly PropertyDefinitionsPackageRegistry _package;
        private readonly ModelCollection<ITablePropertyDefinitionColumn> _columns;
        private string _name;
        private string _code;
        private string _description;
        private IPropDefGroup _ownerGroup;

        public TablePropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package.Common, "TablePropertyDefinition", id)
        {
            _package = package;
            _name = name;
            _code = code;
            StorageType = Engine.Core.Entity.CoreObjectStorageType.Persistent;
            _columns = new ModelCollection<ITablePropertyDefinitionColumn>(SubscriptionsManager);
            ContractsWhereThisPropertyDefinitionIsUsed = new ModelCollection<IContract>(SubscriptionsManager);
        }

        public override string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public override string AbsoluteCode => Code;
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }

        public string Code
        {
            get => _code;
            set
            {
                if (!string.IsNullOrEmpty(value) && _package.GetPropertyDefinitionByCode(value) is { } other && other != this)
                {
                    throw new WrappersException($"The code '{value}' is taken already.");
                }
                _code = value;
                Changed(nameof(Code));
            }
        }

        public PropertyDefinitionType Type => PropertyDefinitionType.Table;
        public IPropertyDefinitionMetadata Meta => new PropertyDefinitionMetadata(Type);
        public IModelCollection<IContract> ContractsWhereThisPropertyDefinitionIsUsed { get; }
        public IEnumerable<Common.Extensions.Statistic.IStatisticItem> Statistic => _package.StatisticOf(this);
        public IModelCollection<ITablePropertyDefinitionColumn> Columns => _columns;
        public bool HasValues => OwnerPropertyValues.Holders(Registry).Any(h => h.Qualifiers.Any(q => q.GetPropDef() == this));
        IContract IPropertyQualifier.Contract => null;
        public string DisplayName => Name;
        public IPropertyDefinition GetPropDef() => this;
        public IPropertyValueProxy CreateDefaultPropertyValueProxy() => null;

        public IPropDefGroup OwnerGroup { get => _ownerGroup; set => MoveTo(value); }
        public Common.Extensions.Model.Catalogization.IBaseGroup OwnerBaseGroup { get => _ownerGroup; set => MoveTo((IPropDefGroup)value); }
        public bool CanMoveTo(IDefinitionGroup destinationGroup) => destinationGroup is PropDefGroup group && group.IsAlive;

        public void MoveTo(IPropDefGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new WrappersException("The property definition cannot be moved there.");
            }
            (_ownerGroup as PropDefGroup)?.PropertyDefinitions.Assign(_ownerGroup.PropertyDefinitions.Where(d => d != this));
            _ownerGroup = destinationGroup;
            ((PropDefGroup)destinationGroup).PropertyDefinitions.Assign(destinationGroup.PropertyDefinitions.Append(this));
            Changed(nameof(OwnerGroup));
        }

        public ITablePropertyDefinitionColumn GetTablePropertyDefinitionColumn(IPropertySource propertySource) => _columns.FirstOrDefault(c => c.PropertySource == propertySource);

        // The table value that the owner holds for this definition, through the contract's source of it when a contract is given.
        public ITablePropertyValue EnsurePropertyValue(IContract contract, IPropertyOwner owner)
        {
            var (values, qualifier) = Held(contract, owner);
            if (values.GetValue(qualifier) is ITablePropertyValue held)
            {
                return held;
            }
            var value = new TablePropertyValue(this, owner, qualifier);
            values.Assign(qualifier, value, null);
            return value;
        }

        public bool RemovePropertyValue(IContract contract, IPropertyOwner owner)
        {
            var (values, qualifier) = Held(contract, owner);
            if (values.GetValue(qualifier) is not TablePropertyValue held)
            {
                return false;
            }
            values.Assign(qualifier, (IPropertyValue)null, null);
            held.Delete();
            return true;
        }

        private (OwnerPropertyValues, IPropertyQualifier) Held(IContract contract, IPropertyOwner owner) =>
            ((owner as IHoldsPropertyValues)?.PropertyValues ?? throw new WrappersException("The object holds no property values."),
             contract == null ? this : contract.ContractPropertySources.FirstOrDefault(s => s.GetPropDef() == this)
                 ?? throw new WrappersException($"The contract has no property source of '{Name}'."));

        protected override IEnumerable<Contract> SuperContracts => Enumerable.Empty<Contract>();
        protected override IEnumerable<Contract> SubContracts => Enumerable.Empty<Contract>();
        protected override ContractPropertySource CreateContractPropertySource(IPropertySource propertySource) => new TablePropertyDefinitionColumn(this, propertySource);
        protected override void ContractPropertySourcesChanged() => _columns.Assign(ContractPropertySources.Cast<ITablePropertyDefinitionColumn>());

        protected override void OnDeleted()
        {
            base.OnDeleted();
            (_ownerGroup as PropDefGroup)?.PropertyDefinitions.Assign(_ownerGroup.PropertyDefinitions.Where(d => d != this));
            _package.Removed(this);
        }
    }

    // A column of a table definition: one of its property sources.
    public class TablePropertyDefinitionColumn : ContractPropertySource, ITablePropertyDefinitionColumn
    {
        private bool _isUniqueInTable;

        public TablePropertyDefinitionColumn(TablePropertyDefinition table, IPropertySource propertySource) : base(table, propertySource, "TablePropertyDefinitionColumn")
        {
            TablePropertyDefinition = table;
        }

        public ITablePropertyDefinition TablePropertyDefinition { get; }
        public bool IsUniqueInTable { get => _isUniqueInTable; set { _isUniqueInTable = value; Changed(nameof(IsUniqueInTable)); } }
        public ISetIsUniquePropertyAsyncOperation CreateSetIsUniqueInTableAsyncOperation() => new IsUniqueInTableOperation(this, true);
        public IResetIsUniquePropertyAsyncOperation CreateResetIsUniqueInTableAsyncOperation() => new IsUniqueInTableOperation(this, false);
    }

    // Makes a column unique in its tables once the cells of the column differ within each table value (one stored value per
    // value), or takes that back; Current of Max counts the cells checked.
    public class IsUniqueInTableOperation : ISetIsUniquePropertyAsyncOperation, IResetIsUniquePropertyAsyncOperation
    {
        private readonly TablePropertyDefinitionColumn _column;
        private readonly bool _set;

        public IsUniqueInTableOperation(TablePropertyDefinitionColumn column, bool set)
        {
            _column = column;
            _set = set;
        }

        public ISubscriptionsManager SubscriptionsManager => _column.SubscriptionsManager;
        public int Current { get; private set; }
        public int Max { get; private set; }

        public void Execute(CancellationToken cancellationToken)
        {
            var cells = _set ? _column.Holders().Where(h => h.Owner is ITablePropertyRow).Select(h => (((ITablePropertyRow)h.Owner).OwningValue, h.GetValue(_column))).ToList()
                : new List<(ITablePropertyValue, IPropertyValue)>();
            Max = cells.Count;
            SubscriptionsManager.EmitEvent(this, new PropertyChangedEvent(nameof(Max)));
            var seen = new HashSet<(ITablePropertyValue, IPropertyValue)>();
            foreach (var cell in cells)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                if (!seen.Add(cell))
                {
                    throw new WrappersException($"The values of '{_column.DisplayName}' are not unique in a table.");
                }
                Current++;
                SubscriptionsManager.EmitEvent(this, new PropertyChangedEvent(nameof(Current)));
            }
            if (!cancellationToken.IsCancellationRequested)
            {
                _column.IsUniqueInTable = _set;
            }
        }
    }

    // The table that one owner holds: a column per column of the definition, and rows that hold the cells.
    public class TablePropertyValue : ModelObject, ITablePropertyValue
    {
        private readonly ModelCollection<ITablePropertyValueColumn> _columns;
        private readonly ModelCollection<ITablePropertyRow> _rows;

        public TablePropertyValue(TablePropertyDefinition definition, IPropertyOwner owner, IPropertyQualifier qualifier) : base(definition.Registry, "TablePropertyValue")
        {
            Table = definition;
            Owner = owner;
            Qualifier = qualifier;
            _columns = new ModelCollection<ITablePropertyValueColumn>(SubscriptionsManager, definition.Columns.Select(c => new TablePropertyValueColumn(this, c)).ToList());
            _rows = new ModelCollection<ITablePropertyRow>(SubscriptionsManager);
        }

        public TablePropertyDefinition Table { get; }
        public IPropertyDefinition Definition => Table;
        public IPropertyOwner Owner { get; }
        public IPropertyQualifier Qualifier { get; }
        public IModelCollection<ITablePropertyValueColumn> Columns => _columns;
        public IModelCollection<ITablePropertyRow> Rows => _rows;
        public int Hash => Id.GetHashCode();
        public Guid GetSignature() => Id;

        // The cells row by row, column by column: the proxy of each row's value (or null).
        public IAbstractValue[][] Value => _rows.Select(r => _columns.Select(c => (IAbstractValue)((IHoldsPropertyValues)r).PropertyValues.GetValue(c.TablePropertyDefinitionColumn)?.ToProxy()).ToArray()).ToArray();
        public PropertyValueProxy ToProxy() => new TablePropertyValueProxy(Value, _columns.Cast<object>().ToArray(), _rows.Select(r => r.ObjectId).ToArray(), Registry);

        public ITablePropertyRow AddRow()
        {
            var row = new TablePropertyRow(this, _rows.Count);
            _rows.Assign(_rows.Append(row));
            return row;
        }

        internal void RemoveRow(ITablePropertyRow row) => _rows.Assign(_rows.Where(r => r != row));

        protected override void OnDeleted()
        {
            _formulaAppointing?.RemoveAll();
            foreach (var row in _rows.ToList())
            {
                row.Delete();
            }
        }

        public byte[] ToBytes() => ToProxy().ToBytes();
        // The formulas appointed to the columns of this table value: its rows evaluate their cells with them.
        private FormulaAppointing FormulaAppointing => _formulaAppointing ??= new FormulaAppointing(this, () => null, Enumerable.Empty<IFormulaAppointer>, () => _rows.Cast<IPropertyOwner>());
        private FormulaAppointing _formulaAppointing;
        IModelCollection<IAppointedFormula> IFormulaAppointer.AppointedFormulas => FormulaAppointing.AppointedFormulas;
        IModelCollection<IAppointedFormula> IFormulaAppointer.AllAppointedFormulas => FormulaAppointing.AllAppointedFormulas;
        IAppointedFormula IFormulaAppointer.AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula) => FormulaAppointing.AddAppointedFormula(formulaTargetQualifier, formula);
        bool IFormulaAppointer.CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula) => FormulaAppointing.CanAddAppointedFormula(formulaTargetQualifier, formula);
        IEnumerable<IFormulaAppointer> IFormulaAppointer.SubFormulaAppointers => FormulaAppointing.SubFormulaAppointers;
        IEnumerable<IPropertyOwner> IFormulaAppointer.GetFormulaAppointedOwners() => FormulaAppointing.GetFormulaAppointedOwners();
    }

    // How one column of a table value shows: its unit and width.
    public class TablePropertyValueColumn : ModelObject, ITablePropertyValueColumn
    {
        private IMeasureUnit _measureUnit;
        private int _width;
        private bool _isFormulaOverriddenByNull;
        private IFormula _formula;

        public TablePropertyValueColumn(TablePropertyValue ownerValue, ITablePropertyDefinitionColumn column) : base(ownerValue.Registry, "TablePropertyValueColumn")
        {
            OwnerValue = ownerValue;
            TablePropertyDefinitionColumn = column;
            _measureUnit = column.DefaultMeasureUnit;
        }

        public ITablePropertyValue OwnerValue { get; }
        public ITablePropertyDefinitionColumn TablePropertyDefinitionColumn { get; }
        public IMeasureUnit MeasureUnit { get => _measureUnit; set { _measureUnit = value; Changed(nameof(MeasureUnit)); } }
        public int Width { get => _width; set { _width = value; Changed(nameof(Width)); } }
        public bool IsFormulaOverriddenByNull { get => _isFormulaOverriddenByNull; set { _isFormulaOverriddenByNull = value; Changed(nameof(IsFormulaOverriddenByNull)); } }
        public IFormula Formula { get => _formula; set { _formula = value; Changed(nameof(Formula)); } }
    }

    // A row of a table value: it realizes the table definition, so each cell is its value through a column.
    public class TablePropertyRow : ModelObject, ITablePropertyRow, IPropertyOwnerWithValues
    {
        private readonly TablePropertyValue _value;
        private int _position;

        public TablePropertyRow(TablePropertyValue value, int position) : base(value.Registry, "TablePropertyRow")
        {
            _value = value;
            _position = position;
            PropertyValues = new OwnerPropertyValues(Registry, this);
            PropertyValues.Realize(value.Table);
        }

        public OwnerPropertyValues PropertyValues { get; }
        public IPropertyOwner Owner => _value.Owner;
        public ITablePropertyValue OwningValue => _value;
        public int Position { get => _position; set { _position = value; Changed(nameof(Position)); } }
        public byte GetProtection() => Owner.GetProtection();

        protected override void OnDeleted()
        {
            _value.RemoveRow(this);
            PropertyValues.Clear();
        }

        // No scope is made over a row, so its owner scopes stay empty.
        IModelCollection<Scopes.IOwnerScope> IPropertyOwner.Scopes => _scopes ??= new ModelCollection<Scopes.IOwnerScope>(SubscriptionsManager);
        private ModelCollection<Scopes.IOwnerScope> _scopes;
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
    }
}
