namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Статус заявки
/// </summary>
public enum TicketStatus : byte
{
    /// <summary>
    /// Неопределенный статус
    /// </summary>
    None,
    /// <summary>
    /// Заявка ожидает выполнения
    /// </summary>
    Inactive,
    /// <summary>
    /// Отменена инициатором
    /// </summary>
    Canceled,
    /// <summary>
    /// Активна
    /// </summary>
    Active,
    /// <summary>
    /// Возвращена на доработку
    /// </summary>
    Returned,
    /// <summary>
    /// Отклонена
    /// </summary>
    Rejected,
    /// <summary>
    /// Выполнена
    /// </summary>
    Completed
}
