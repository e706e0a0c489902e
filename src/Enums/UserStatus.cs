namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Состояние сотрудника
/// </summary>
public enum UserStatus
{
    /// <summary>
    /// Нормальное состояние
    /// </summary>
    Normal = 0,
    /// <summary>
    /// Заблокирован
    /// </summary>
    Blocked = 1,
    /// <summary>
    /// Уволен
    /// </summary>
    Dismissed = 2
}
