namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Направление связи
/// </summary>
public enum LinkDefinitionDirection
{
    /// <summary>
    /// Неизвестное направление
    /// </summary>
    None,
    /// <summary>
    /// Одностороне
    /// </summary>
    Equal,
    /// <summary>
    /// Прямое направление
    /// </summary>
    Forward,
    /// <summary>
    /// Обратное направление
    /// </summary>
    Backward
}
