namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Тип порядка сортировки
/// </summary>
public enum OrderType
{
    /// <summary>
    /// Неопределенный
    /// </summary>
    None = 0,
    /// <summary>
    /// По возрастанию
    /// </summary>
    Asc = 1,
    /// <summary>
    /// По убыванию
    /// </summary>
    Desc = 2
}
