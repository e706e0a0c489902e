namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Степень защиты
/// </summary>
public enum Protection : byte
{
    /// <summary>
    /// Не защищается
    /// </summary>
    None = 0,
    /// <summary>
    /// Крепеж
    /// </summary>
    Fasteners = 1,
    /// <summary>
    /// Деталь
    /// </summary>
    Details = 2,
    /// <summary>
    /// Электрооборудование
    /// </summary>
    Electrics = 3,
    /// <summary>
    /// Материалы
    /// </summary>
    Materials = 4,
    /// <summary>
    /// Технологический материал
    /// </summary>
    Technological = 5
}
