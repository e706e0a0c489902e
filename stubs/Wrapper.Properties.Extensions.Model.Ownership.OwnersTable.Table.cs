// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable (the table classes).

using System.Collections;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ColumnSource;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.RowSource;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using DoubleProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable
{
    // The part every object of an owners table shares: an id of its own and the subscriptions manager it publishes through.
    public abstract class OwnersTableObject
    {
        private static int _lastObjectId;

        protected OwnersTableObject(ISubscriptionsManager subscriptionsManager, string kind)
        {
            SubscriptionsManager = subscriptionsManager;
            TypeId = new ObjectIdGenerator().EnsureTypeId(kind);
            ObjectId = Interlocked.Increment(ref _lastObjectId);
        }

        public ISubscriptionsManager SubscriptionsManager { get; }
        public int ObjectId { get; }
        public short TypeId { get; }
        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => new Welletec.Polynom.Wrapper.Common.Model.Identifier(TypeId, ObjectId);
        public bool IsAlive => true;
        public CoreObjectStorageType StorageType => CoreObjectStorageType.Transient;
        public virtual bool WriteAccess => true;

        public void SignAllDerived()
        {
        }
    }

    // The items of one member of the table, in order.
    public class OwnersTableCollection<T> : IModelCollection<T>, IReadOnlyList<T>
    {
        private readonly List<T> _items = new List<T>();

        public OwnersTableCollection(ISubscriptionsManager subscriptionsManager)
        {
            SubscriptionsManager = subscriptionsManager;
        }

        public ISubscriptionsManager SubscriptionsManager { get; }
        public int Count => _items.Count;
        public T this[int index] => _items[index];

        public void Assign(IEnumerable<T> items)
        {
            var newItems = items.ToList();
            _items.Clear();
            _items.AddRange(newItems);
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TableEventReason { RowsAdded }

    // What changed in a table; AddedRows is set when rows were added.
    public class TableEvent : Event
    {
        public TableEvent(TableEventReason reason, object table = null)
        {
            Table = table;
        }

        public object Table { get; }
        public IList<ITableRow> AddedRows { get; set; }
    }

    // A value a cell may hold (a filter value, one of a column's distinct values).
    public class TableCellValue : OwnersTableObject, ITableCellValue
    {
        public TableCellValue(IPropertyValue propertyValue, IPropertyDefinition propertyDefinition, IMeasureUnit measureUnit, IPropertiesModelRegistry registry)
            : base(null, "TableCellValue")
        {
            PropertyValue = propertyValue;
            PropertyDefinition = propertyDefinition;
            MeasureUnit = measureUnit;
        }

        public IPropertyValue PropertyValue { get; }
        public IPropertyDefinition PropertyDefinition { get; }
        public IMeasureUnit MeasureUnit { get; }

        // Two cell values match when they hold the same property value (by signature when both are set).
        public bool Matches(IPropertyValue propertyValue)
        {
            if (PropertyValue == null || propertyValue == null)
            {
                return PropertyValue == null && propertyValue == null;
            }
            return ReferenceEquals(PropertyValue, propertyValue) || PropertyValue.GetSignature() == propertyValue.GetSignature();
        }
    }

    // An owners table: one row per owner the row source gives, one column per qualifier the column source gives.
    public class Table : OwnersTableObject, ITable, ITableColumns, ITableRows
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly IOwnersTableRowSource _rowSource;
        private readonly IOwnersTableColumnSource _columnSource;
        private readonly ICheckProtectionCallback _checkProtectionCallback;
        private readonly OwnersTableCollection<ITableColumn> _columns;
        private readonly OwnersTableCollection<ITableRow> _visibleRows;
        private readonly OwnersTableCollection<IPropertyQualifier> _defaultColumnsPropertyQualifiers;
        private readonly List<OwnersTableRow> _rows = new List<OwnersTableRow>();

        public Table(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, IOwnersTableRowSource rowSource,
            IOwnersTableColumnSource columnSource, ICheckProtectionCallback checkProtectionCallback)
            : base(subscriptionsManager, "Table")
        {
            _registry = registry;
            _rowSource = rowSource;
            _columnSource = columnSource;
            _checkProtectionCallback = checkProtectionCallback;
            _columns = new OwnersTableCollection<ITableColumn>(subscriptionsManager);
            _visibleRows = new OwnersTableCollection<ITableRow>(subscriptionsManager);
            _defaultColumnsPropertyQualifiers = new OwnersTableCollection<IPropertyQualifier>(subscriptionsManager);
            var qualifiers = columnSource?.PropertyQualifiers?.ToList() ?? new List<IPropertyQualifier>();
            _defaultColumnsPropertyQualifiers.Assign(qualifiers);
            _columns.Assign(qualifiers.Select(qualifier => (ITableColumn)new OwnersTableColumn(this, qualifier) { MeasureUnit = (columnSource as OwnersTableBaseGroupColumnSource)?.MeasureUnitOf(qualifier) }));
        }

        public IModelCollection<ITableColumn> Columns => _columns;
        public IModelCollection<ITableRow> VisibleRows => _visibleRows;
        public IModelCollection<IPropertyQualifier> DefaultColumnsPropertyQualifiers => _defaultColumnsPropertyQualifiers;
        public ITableColumns TableColumns => this;
        public ITableRows TableRows => this;
        public IPropertyOwnerScope ConstraintScope { get; set; }
        public bool Initialized { get; set; }
        public int RowsCount => _visibleRows.Count;
        public IOwnersTableRowSource RowSource => _rowSource;

        IEnumerable<ITableColumn> ITableColumns.Columns => _columns;
        IEnumerable<IPropertyQualifier> ITableColumns.PropertyQualifiers => _columns.Select(column => column.PropertyQualifier);

        public ITableRow this[IPropertyOwner owner] => _rows.FirstOrDefault(row => ReferenceEquals(row.Owner, owner));

        // Adds (or refreshes) the row of an owner from the values assigned to it; the cache information is not used here.
        public ITableRow AddTableRow(IPropertyOwner owner, Dictionary<IPropertyQualifier, IAssignedPropValue> values, ScopeTemporaryCacheInformation cacheInformation)
        {
            var row = _rows.FirstOrDefault(r => ReferenceEquals(r.Owner, owner));
            if (row == null)
            {
                row = new OwnersTableRow(this, owner);
                _rows.Add(row);
            }
            row.Fill(values);
            ApplyFilters();
            return row;
        }

        public void ApplyFilters()
        {
            var filteredColumns = _columns.OfType<OwnersTableColumn>().Where(column => column.IsFiltered).ToList();
            var visible = _rows.Where(row => filteredColumns.All(column => column.FilterCellValue is TableCellValue filter && filter.Matches(row.GetCell(column)?.PropertyValue)));
            _visibleRows.Assign(Sort(visible));
        }

        public void ApplySort()
        {
            _visibleRows.Assign(Sort(_visibleRows.OfType<OwnersTableRow>()));
        }

        // Takes the row source's live owners (dropping the rows of owners gone, adding rows for new ones) and the latest
        // assigned values of every owner of the table, then filters and sorts again.
        public void Refresh()
        {
            var owners = _rowSource?.Items.Where(owner => owner.IsAlive).ToList() ?? new List<IPropertyOwner>();
            _rows.RemoveAll(row => !owners.Contains(row.Owner));
            _rows.AddRange(owners.Where(owner => _rows.All(row => !ReferenceEquals(row.Owner, owner))).Select(owner => new OwnersTableRow(this, owner)));
            var current = _registry.OwnershipPackageRegistry.GetAssignedPropValues(_rows.Select(row => row.Owner),
                _columns.Select(column => column.PropertyQualifier), new ScopeTemporaryCacheInformation(), _checkProtectionCallback);
            foreach (var row in _rows)
            {
                row.Fill(current.TryGetValue(row.Owner.Data, out var values) ? values.Item2 : null);
            }
            ApplyFilters();
        }

        public void Reset()
        {
            _rows.Clear();
            _visibleRows.Assign(Enumerable.Empty<ITableRow>());
            Initialized = false;
        }

        // Refresh reads the owners' current values, so the values handed in here need not be kept.
        public void Subscribe(List<Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>>> propertyValues)
        {
        }

        private IEnumerable<ITableRow> Sort(IEnumerable<OwnersTableRow> rows)
        {
            var list = rows.ToList();
            var sortColumn = _columns.OfType<OwnersTableColumn>().FirstOrDefault(column => column.OrderType != OrderType.None);
            if (sortColumn == null)
            {
                return list;
            }
            // Numbers of a measure entity compare in its basic unit.
            Func<OwnersTableRow, string> key = row => row.GetCell(sortColumn)?.PropertyValue is DoubleProperties.IDoublePropertyValue number
                ? number.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                : row.GetCell(sortColumn)?.PropertyValue?.ToProxy()?.ToString() ?? string.Empty;
            var comparer = Comparer<string>.Create(CompareValueTexts);
            return sortColumn.OrderType == OrderType.Asc
                ? list.OrderBy(key, comparer).ToList()
                : list.OrderByDescending(key, comparer).ToList();
        }

        // Numbers compare as numbers, other texts in the current culture's order.
        private static int CompareValueTexts(string x, string y) =>
            double.TryParse(x, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var a)
            && double.TryParse(y, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var b)
                ? a.CompareTo(b)
                : string.Compare(x, y, StringComparison.CurrentCulture);

        internal IEnumerable<OwnersTableRow> AllRows => _rows;
    }

    public class OwnersTableColumn : OwnersTableObject, ITableColumn
    {
        private readonly Table _table;
        private readonly OwnersTableCollection<ITableCellValue> _uniqueCellValues;

        public OwnersTableColumn(Table table, IPropertyQualifier propertyQualifier)
            : base(table.SubscriptionsManager, "TableColumn")
        {
            _table = table;
            PropertyQualifier = propertyQualifier;
            _uniqueCellValues = new OwnersTableCollection<ITableCellValue>(table.SubscriptionsManager);
        }

        public ITable Table => _table;
        public IPropertyQualifier PropertyQualifier { get; }
        public IContract Contract => PropertyQualifier?.Contract;
        public IPropertyDefinition Definition => PropertyQualifier?.GetPropDef();
        public string DisplayName => PropertyQualifier?.DisplayName;
        public IMeasureUnit MeasureUnit { get; set; }
        public OrderType OrderType { get; set; }
        public ITableCellValue FilterCellValue { get; set; }
        public bool IsFiltered => FilterCellValue != null;

        // The distinct values the column's cells hold, in row order.
        public IModelCollection<ITableCellValue> UniqueCellValues
        {
            get
            {
                var values = new List<ITableCellValue>();
                foreach (var row in _table.AllRows)
                {
                    var value = row.GetCell(this)?.PropertyValue;
                    if (value != null && !values.OfType<TableCellValue>().Any(v => v.Matches(value)))
                    {
                        values.Add(new TableCellValue(value, Definition, MeasureUnit, null));
                    }
                }
                _uniqueCellValues.Assign(values);
                return _uniqueCellValues;
            }
        }

        public void ClearFilter()
        {
            FilterCellValue = null;
        }
    }

    public class OwnersTableRow : OwnersTableObject, ITableRow
    {
        private readonly Table _table;
        private readonly OwnersTableCollection<ITableCell> _cells;

        public OwnersTableRow(Table table, IPropertyOwner owner)
            : base(table.SubscriptionsManager, "TableRow")
        {
            _table = table;
            Owner = owner;
            _cells = new OwnersTableCollection<ITableCell>(table.SubscriptionsManager);
        }

        public IPropertyOwner Owner { get; }
        public IModelCollection<ITableCell> Cells => _cells;

        public OwnersTableCell GetCell(ITableColumn column) => _cells.OfType<OwnersTableCell>().FirstOrDefault(cell => ReferenceEquals(cell.Column, column));

        // One cell per column, holding the value assigned to the owner for the column's qualifier.
        internal void Fill(Dictionary<IPropertyQualifier, IAssignedPropValue> values)
        {
            var cells = new List<ITableCell>();
            foreach (var column in (IEnumerable<ITableColumn>)_table.Columns)
            {
                IAssignedPropValue assigned = null;
                if (values != null && column.PropertyQualifier != null)
                {
                    values.TryGetValue(column.PropertyQualifier, out assigned);
                }
                cells.Add(new OwnersTableCell(this, column, assigned?.PropertyValue, column.MeasureUnit));
            }
            _cells.Assign(cells);
        }
    }

    public class OwnersTableCell : OwnersTableObject, ITableCell
    {
        public OwnersTableCell(OwnersTableRow row, ITableColumn column, IPropertyValue propertyValue, IMeasureUnit measureUnit)
            : base(row.SubscriptionsManager, "TableCell")
        {
            Column = column;
            PropertyValue = propertyValue;
            MeasureUnit = measureUnit;
        }

        public ITableColumn Column { get; }
        public IPropertyValue PropertyValue { get; }
        public IMeasureUnit MeasureUnit { get; }
    }
}
