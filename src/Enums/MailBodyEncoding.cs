namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Кодирование тела письма
/// </summary>
public enum MailBodyEncoding
{
    /// <summary>
    /// Не кодировать тело письма
    /// </summary>
    None = 0,
    /// <summary>
    /// Кодировать тело письма при помощи Windows-1251
    /// </summary>
    Windows1251 = 1251,
    /// <summary>
    /// Кодировать тело письма при помощи KOI8-R
    /// </summary>
    KOI8R = 20866,
    /// <summary>
    /// Кодировать тело письма при помощи Utf-8
    /// </summary>
    Utf8 = 65001
}
