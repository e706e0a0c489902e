using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

/// <summary>
/// Settings of one table column for a value that is yet to be assigned.
/// </summary>
public class TablePropertyValueColumnData : ITablePropertyValueColumnData
{
    public IFormula Formula { get; set; }
    public IMeasureUnit MeasureUnit { get; set; }
    public int Width { get; set; }
    public bool IsFormulaOverriddenByNull { get; set; }
}
