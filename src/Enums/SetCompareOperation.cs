namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Варианты операции сравнения для множественного типа
/// </summary>
public enum SetCompareOperation
{
    /// <summary>
    /// Никакая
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
    /// Значение равно NULL
    /// </summary>
    NullValue = 0x100,
    /// <summary>
    /// Значение не NULL
    /// </summary>
    AnyValue = 0x101
}
