namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для текстового типа
/// </summary>
[Flags]
public enum TextBasedCompareOptions
{
    /// <summary>
    /// Обычные
    /// </summary>
    None = 0,
    /// <summary>
    /// Чувствительный к регистру
    /// </summary>
    CaseSensitive = 0x0001,
    /// <summary>
    /// Обрабатывать как неполные значения свойства
    /// </summary>
    PartialEntry = 0x0002
}
