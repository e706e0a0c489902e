// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable
{
    public interface ITable : IModelObject
    {
        IModelCollection<ITableColumn> Columns { get; }
        IModelCollection<ITableRow> VisibleRows { get; }
        IModelCollection<IPropertyQualifier> DefaultColumnsPropertyQualifiers { get; }
        ITableColumns TableColumns { get; }
        ITableRows TableRows { get; }
        IPropertyOwnerScope ConstraintScope { get; set; }
        bool Initialized { get; set; }
        int RowsCount { get; }
        void ApplyFilters();
        void ApplySort();
        void Refresh();
        void Reset();
        // The cache information is the scopes' temporary cache (ScopeTemporaryCacheInformation).
        ITableRow AddTableRow(IPropertyOwner owner, Dictionary<IPropertyQualifier, IAssignedPropValue> values, ScopeTemporaryCacheInformation cacheInformation);
        void Subscribe(List<Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>>> propertyValues);
    }

    public interface ITableColumns
    {
        IEnumerable<ITableColumn> Columns { get; }
        IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
    }

    public interface ITableRows
    {
        IModelCollection<ITableRow> VisibleRows { get; }
        ITableRow this[IPropertyOwner owner] { get; }
    }

    public interface ITableColumn : IModelObject
    {
        ITable Table { get; }
        IPropertyQualifier PropertyQualifier { get; }
        IContract Contract { get; }
        IPropertyDefinition Definition { get; }
        string DisplayName { get; }
        IMeasureUnit MeasureUnit { get; }
        OrderType OrderType { get; set; }
        bool IsFiltered { get; }
        ITableCellValue FilterCellValue { get; set; }
        IModelCollection<ITableCellValue> UniqueCellValues { get; }
        void ClearFilter();
    }

    public interface ITableRow : IModelObject
    {
        IPropertyOwner Owner { get; }
        IModelCollection<ITableCell> Cells { get; }
    }

    public interface ITableCell : IModelObject
    {
        ITableColumn Column { get; }
        IPropertyValue PropertyValue { get; }
        IMeasureUnit MeasureUnit { get; }
    }

    public interface ITableCellValue : IModelObject
    {
        IPropertyValue PropertyValue { get; }
        IPropertyDefinition PropertyDefinition { get; }
    }

    public enum OrderType { None, Asc, Desc }

    [Flags]
    public enum TableOptions { None = 0 }
}
