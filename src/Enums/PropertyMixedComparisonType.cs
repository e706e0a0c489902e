namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// виды сравнения свойств
/// </summary>
public enum PropertyMixedComparisonType
{
    /// <summary>
    /// Сравнение свойств невозможно
    /// </summary>
    None = 0x0,
    /// <summary>
    /// Типы сравниваемых свойств - двоичные данные
    /// </summary>
    Binary = 0x1,
    /// <summary>
    /// Типы сравниваемых свойств - логическое значение
    /// </summary>
    BooleanBased = 0x2,
    /// <summary>
    /// Типы сравниваемых свойств - цвет
    /// </summary>
    Color = 0x3,
    /// <summary>
    /// Типы сравниваемых свойств - дата и время
    /// </summary>
    DateTime = 0x4,
    /// <summary>
    /// Типы сравниваемых свойств - текст
    /// </summary>
    TextBased = 0x5,
    /// <summary>
    /// Типы сравниваемых свойств - графическое изображение
    /// </summary>
    Image = 0x6,
    /// <summary>
    /// Типы сравниваемых свойств - число
    /// </summary>
    Numeric = 0x7,
    /// <summary>
    /// Типы сравниваемых свойств - модель оптического материала
    /// </summary>
    Optical = 0x8,
    /// <summary>
    /// Типы сравниваемых свойств - глобальный уникальный идентификатор
    /// </summary>
    Guid = 0x9,
    /// <summary>
    /// Тип сравниваемого свойства - таблица
    /// </summary>
    Table = 0xa
}
