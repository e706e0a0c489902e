namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сессии
/// </summary>
[Flags]
public enum SessionOptions
{
    /// <summary>
    /// Стандартная сессия
    /// </summary>
    None = 0x00,
    /// <summary>
    /// Эксклюзивная сессия, без нее второй пользователь не сможет подключиться 
    /// </summary>
    Exclusive = 0x01,
    /// <summary>
    /// Разделить лицензии
    /// </summary>
    SplitLicenses = 0x02
}
