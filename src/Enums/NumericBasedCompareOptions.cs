namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для числового типа
/// </summary>
[Flags]
public enum NumericBasedCompareOptions
{
    /// <summary>
    /// Обычные
    /// </summary>
    None = 0,
    /// <summary>
    /// Искать ближайщую единицу измерения
    /// </summary>
    Nearest = 0x0001
}
