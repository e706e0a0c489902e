namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для RTF типа
/// </summary>
[Flags]
public enum RtfCompareOptions
{
    /// <summary>
    /// Обычные
    /// </summary>
    None = 0,
    /// <summary>
    /// Чувствительный к регистру
    /// </summary>
    CaseSensitive = 0x0001
}
