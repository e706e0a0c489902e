namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Дополнительные параметры дерева объектов
/// </summary>
[Flags]
public enum ScopeTreeOptions
{
    /// <summary>
    /// Обычное дерево
    /// </summary>
    None = 0,
    /// <summary>
    /// Показывать объекты каталогов
    /// </summary>
    ShowMembers = 0x1,
    /// <summary>
    /// Показывать каталоги
    /// </summary>
    ShowCatalogs = 0x2,
    /// <summary>
    /// Показывать группы
    /// </summary>
    ShowGroups = 0x4,
    /// <summary>
    /// Default is 0x1 | 0x4 | 0x2 = 0x7, so members, groups and catalogs are all shown.
    /// </summary>
    Default = ShowMembers | ShowGroups | ShowCatalogs
}
