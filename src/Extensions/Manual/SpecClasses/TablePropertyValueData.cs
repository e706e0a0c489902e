/*
 * Exposes a table property value as a jagged array of cells plus per-column settings, both read
 * from the proxy; the file also holds a settable column class that needs no proxy.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class TablePropertyValueData : PropertyValueData, ITablePropertyValueData
{
    private readonly TablePropertyValueProxy _proxy;

    public TablePropertyValueData(TablePropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Table;

    public IAbstractValue[][] Value => _proxy.Value;

    /// <summary>
    /// Reinterprets the proxy's column array through object; the cast succeeds only when the
    /// array's runtime element type is assignable to ITablePropertyValueColumnData, and otherwise
    /// throws InvalidCastException.
    /// </summary>
    public ITablePropertyValueColumnData[] ColumnDatas => (ITablePropertyValueColumnData[])(object)_proxy.Columns;
}

/// <summary>
/// Settings of one table column for a value that is yet to be assigned.
/// </summary>
public class TablePropertyValueColumnData : ITablePropertyValueColumnData
{
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula Formula { get; set; }
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit MeasureUnit { get; set; }
    public int Width { get; set; }
    public bool IsFormulaOverriddenByNull { get; set; }
}
