namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Специфичные параметры дерева классификации для определения свойств
/// </summary>
[Flags]
public enum PropDefClassificationTreeOptions
{
    /// <summary>
    /// Обычные параметры дерева классификации
    /// </summary>
    None,
    /// <summary>
    /// Показывать ТЧ колонки или объекты колонки под определениями свойств
    /// </summary>
    ShowTablePropertyDefinitionColumns = 1 << 0,
    /// <summary>
    /// Default is an alias of None (value 0).
    /// </summary>
    Default = None
}
