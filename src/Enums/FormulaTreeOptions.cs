using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Опции дерева расчетных формул.
/// </summary>
[Flags]
public enum FormulaTreeOptions
{
    #region None

    /// <summary>
    /// Без дополнительных опций.
    /// </summary>
    None = 0,

    #endregion None

    #region Show

    /// <summary>
    /// Отображение расчетных формул.
    /// </summary>
    ShowFormulas = 1 << 0,

    #endregion Show

    /// <summary>
    /// Значения опций по умолчанию.
    /// </summary>
    Default = ShowFormulas
}
