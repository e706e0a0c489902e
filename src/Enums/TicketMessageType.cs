namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Тип сообщения заявки
/// </summary>
public enum TicketMessageType : byte
{
    /// <summary>
    /// Неопределенное значение
    /// </summary>
    None,
    /// <summary>
    /// Комментарий
    /// </summary>
    Comment,
    /// <summary>
    /// Системное событие
    /// </summary>
    SystemEvent
}
