namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Опции определения состава коллекции определений свойств
/// </summary>
[Flags]
public enum PropertyCollectionOptions
{
    /// <summary>
    /// No options
    /// </summary>
    None = 0x0,
    /// <summary>
    /// Исключить определения свойств со значениями свойств
    /// </summary>
    IgnorePropertyValues = 0x1,
    /// <summary>
    /// Не включать события
    /// </summary>
    IgnoreEvents = 0x2,
    /// <summary>
    /// Только собственные свойства
    /// </summary>
    OwnProperties = 0x4,
    /// <summary>
    /// Только определения свойств имеющих значения
    /// </summary>
    WithValue = 0x8,
    /// <summary>
    /// Только определения свойств не имеющих значений
    /// </summary>
    WithoutValue = 0x10,
    /// <summary>
    /// Только определения свойств отображаемых для подбора
    /// </summary>
    DisplayedForSelection = 0x20,
    /// <summary>
    /// Только определения свойств, значения которых заполняются до провидки
    /// </summary>
    SetBeforeApplying = 0x40,
    /// <summary>
    /// Только определения свойств с признаком уникального
    /// </summary>
    Unique = 0x80,
    /// <summary>
    /// Только определения свойств с признаком обязательного
    /// </summary>
    Mandatory = 0x100,
    /// <summary>
    /// Только определения свойств с признаком 'Не учитывать'
    /// </summary>
    Hidden = 0x200,
    /// <summary>
    /// Только определения индексируемых свойств
    /// </summary>
    Indexable = 0x400,
    /// <summary>
    /// Только определения специальных свойств
    /// </summary>
    Special = 0x800,
    /// <summary>
    /// Только определения свойств, значения которых заполняются по-умолчанию при вводе нового значения
    /// </summary>
    DefaultIfEmpty = 0x1000,
    /// <summary>
    /// Только определения свойств имеющих связанные определения
    /// </summary>
    LinkedProperties = 0x2000,
    /// <summary>
    /// Только определения свойств не имеющих связанных определений
    /// </summary>
    NonLinkedProperties = 0x4000,
    /// <summary>
    /// Только определения динамических свойств имеющих значения
    /// </summary>
    DynamicWithValue = 0x8000,
    /// <summary>
    /// Только определения динамических свойств не имеющих значений
    /// </summary>
    DynamicWithoutValue = 0x10000,
    /// <summary>
    /// Только определения свойств используемых в представлениях моделей
    /// </summary>
    UsedInModelFamiliesDefault = 0x00020000,
    /// <summary>
    /// Только определения динамических свойств
    /// </summary>
    DynamicProperties = DynamicWithoutValue | DynamicWithValue,
    /// <summary>
    /// Только определения свойств объектов концепций
    /// </summary>
    ConceptProperties = 0x0000E000,
    /// <summary>
    /// ConceptProperties (0xE000) is LinkedProperties | NonLinkedProperties | DynamicWithValue
    /// (0x2000 | 0x4000 | 0x8000). Default adds OwnProperties (0x4), giving 0xE004.
    /// </summary>
    Default = ConceptProperties | OwnProperties,
    /// <summary>
    /// OnlyPropertySources is 0xE000 | 0x1 | 0x2 = 0xE003. It adds IgnorePropertyValues and
    /// IgnoreEvents to the concept set, without OwnProperties.
    /// </summary>
    OnlyPropertySources = ConceptProperties | IgnorePropertyValues | IgnoreEvents
}
