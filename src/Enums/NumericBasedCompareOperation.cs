namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Варианты операции сравнения для числового типа
/// </summary>
public enum NumericBasedCompareOperation
{
    /// <summary>
    /// Никакой
    /// </summary>
    None = 0,
    /// <summary>
    /// Равно
    /// </summary>
    Equal,
    /// <summary>
    /// Не равно
    /// </summary>
    NotEqual,
    /// <summary>
    /// Меньше
    /// </summary>
    Less,
    /// <summary>
    /// Меньше или равно
    /// </summary>
    LessOrEqual,
    /// <summary>
    /// Больше
    /// </summary>
    Greater,
    /// <summary>
    /// Больше или равно
    /// </summary>
    GreaterOrEqual,
    /// <summary>
    /// Содержит
    /// </summary>
    Contains,
    /// <summary>
    /// Не содержит
    /// </summary>
    NotContains,
    /// <summary>
    /// Содержится в
    /// </summary>
    IsContained,
    /// <summary>
    /// Не содержится в
    /// </summary>
    IsNotContained,
    /// <summary>
    /// Пустое значение
    /// </summary>
    NullValue = 0x100,
    /// <summary>
    /// Любое значение
    /// </summary>
    AnyValue = 0x101
}
