namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Варианты операции сравнения для оптического типа
/// </summary>
public enum OpticCompareOperation
{
    /// <summary>
    /// Never
    /// </summary>
    None = 0,
    /// <summary>
    /// Значения равны
    /// </summary>
    Equal = 1,
    /// <summary>
    /// Значения не равны
    /// </summary>
    NotEqual = 2,
    /// <summary>
    /// Значение равно NULL
    /// </summary>
    NullValue = 0x100,
    /// <summary>
    /// Значение не NULL
    /// </summary>
    AnyValue = 0x101
}
