namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Характер заявки
/// </summary>
public enum TicketNature : byte
{
    /// <summary>
    /// Неопределенный тип характера
    /// </summary>
    None,
    /// <summary>
    /// Добавление
    /// </summary>
    Addition,
    /// <summary>
    /// Изменение
    /// </summary>
    Changing,
    /// <summary>
    /// Удаление
    /// </summary>
    Deletion
}
