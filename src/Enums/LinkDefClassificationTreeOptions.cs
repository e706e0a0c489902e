namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Специфичные параметры дерева классификации для связей
/// </summary>
[Flags]
public enum LinkDefClassificationTreeOptions
{
    /// <summary>
    /// Обычные параметры дерева классификации
    /// </summary>
    None,
    /// <summary>
    /// Показывать концы связи под каталогом (true) / над каталогом (false)
    /// </summary>
    ShowLinkDefinitionEnds = 1 << 0,
    /// <summary>
    /// Показывать только связи с условиями совместимости
    /// </summary>
    ShowOnlyLinksWithCompatibilityConditions = 1 << 1,
    /// <summary>
    /// Default is an alias of None (value 0), so both names mean "no flags set".
    /// </summary>
    Default = None
}
