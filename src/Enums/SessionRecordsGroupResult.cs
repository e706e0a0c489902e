namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Частичный результат сохранения данных или журналирования при работе с модулем
/// </summary>
public enum SessionRecordsGroupResult : byte
{
    /// <summary>
    /// Сессия успешно открыта
    /// </summary>
    Opened = 0,
    /// <summary>
    /// Сессия закрыта
    /// </summary>
    Closed = 1,
    /// <summary>
    /// Сессия закрыта с ошибкой
    /// </summary>
    Failed = 2
}
