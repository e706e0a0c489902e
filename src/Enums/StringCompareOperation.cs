namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Варианты операции сравнения для строкового типа
/// </summary>
public enum StringCompareOperation
{
    /// <summary>
    /// Никакое
    /// </summary>
    None = 0,
    /// <summary>
    /// Равно
    /// </summary>
    Equal = 1,
    /// <summary>
    /// Не равно
    /// </summary>
    NotEqual = 2,
    /// <summary>
    /// Содержит
    /// </summary>
    Contains = 3,
    /// <summary>
    /// Не содержит
    /// </summary>
    NotContains = 4,
    /// <summary>
    /// Содержится в
    /// </summary>
    IsContained = 5,
    /// <summary>
    /// Не содержится в
    /// </summary>
    IsNotContained = 6,
    /// <summary>
    /// Совпадает с началом
    /// </summary>
    StartsWith = 7,
    /// <summary>
    /// Совпадает с концом
    /// </summary>
    EndsWith = 8,
    /// <summary>
    /// Подстановочное
    /// </summary>
    Match = 9,
    /// <summary>
    /// Максимально ориентированная
    /// </summary>
    Iso13399 = 13399,
    /// <summary>
    /// Значение равно NULL
    /// </summary>
    NullValue = 0x100,
    /// <summary>
    /// Значение не NULL
    /// </summary>
    AnyValue =0x101
}
