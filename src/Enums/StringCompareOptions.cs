namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для строкового типа
/// </summary>
[Flags]
public enum StringCompareOptions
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
