namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Мультипликативность конца связи
/// </summary>
public enum LinkEndMultiplicity
{
    /// <summary>
    /// Неизвестная мультипликативность
    /// </summary>
    None = 0,
    /// <summary>
    /// Быть ровно один объект
    /// </summary>
    One = 1,
    /// <summary>
    /// Быть не более одного объекта
    /// </summary>
    ZeroOrOne = 4,
    /// <summary>
    /// Быть ровно один или более объектов
    /// </summary>
    OneOrMany = 2,
    /// <summary>
    /// Быть от ноля
    /// </summary>
    ZeroOrMany = 8
}
