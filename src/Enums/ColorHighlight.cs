namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Blue is 0, so an unset ColorHighlight reads as Blue.
/// </summary>
public enum ColorHighlight
{
    /// <summary>
    /// Голубой
    /// </summary>
    Blue = 0,

    /// <summary>
    /// Зеленый
    /// </summary>
    Green = 1,

    /// <summary>
    /// Розовый
    /// </summary>
    Pink = 2
}
