namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Возможные варианты оповещения об изменении состояния заявки
/// </summary>
[Flags]
public enum NotificationTypes
{
    /// <summary>
    /// Никаких оповещений
    /// </summary>
    None = 0,
    /// <summary>
    /// Оповещения по электронной почте
    /// </summary>
    Email = 1
}
