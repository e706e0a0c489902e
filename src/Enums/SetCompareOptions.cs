namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для множественного типа
/// </summary>
[Flags]
public enum SetCompareOptions
{
    /// <summary>
    /// Обычные
    /// </summary>
    None = 0,
    /// <summary>
    /// Чувствительный к регистру для элементов типа string
    /// </summary>
    CaseSensitive = 0x0001,
    /// <summary>
    /// Обрабатывать как неполные значения свойства
    /// </summary>
    PartialEntry = 0x0002
}
