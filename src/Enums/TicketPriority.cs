namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Приоритет выполнения
/// </summary>
public enum TicketPriority : byte
{
    /// <summary>
    /// Неопределенный приоритет
    /// </summary>
    None,
    /// <summary>
    /// Низкий
    /// </summary>
    Low,
    /// <summary>
    /// Средний
    /// </summary>
    Medium,
    /// <summary>
    /// Высокий
    /// </summary>
    High,
    /// <summary>
    /// Срочно
    /// </summary>
    Maximum
}
