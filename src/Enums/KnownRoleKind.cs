namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Набор ролей, определенных в конструкторе модели
/// </summary>
public enum KnownRoleKind
{
    /// <summary>
    /// Администраторы
    /// </summary>
    Administrators,
    /// <summary>
    /// Эксперты
    /// </summary>
    Experts,
    /// <summary>
    /// Пользователи
    /// </summary>
    Users,
    /// <summary>
    /// Администраторы заявок
    /// </summary>
    TicketsAdministrators
}
