namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Опции для сравнения списков свойств подразделений
/// </summary>
public enum LinkedWithOptions
{
    /// <summary>
    /// Объединить хотя бы одно свойство
    /// </summary>
    Any = 0,
    /// <summary>
    /// Объединить все свойства
    /// </summary>
    All = 1
}
