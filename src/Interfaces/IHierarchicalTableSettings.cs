namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Иерархические настройки таблицы, которые действуют только в папках.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IHierarchicalTableSettings : ITableSettings
{
    /// <summary>
    /// Признак того, что ссылка является подмененной.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsOverridden { get; set; }

    /// <summary>
    /// Признак того, что ссылка является наследующей.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool Inherit { get; set; }

    /// <summary>
    /// Владелец настроек.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IStructureItemWithTableSettings StructureItem { get; }

    /// <summary>
    /// Настройки, через которые наследуются текущие настройки.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IStructureItemWithTableSettings InheritedFrom { get; }

    /// <summary>
    /// Wrapper полного описания иерархических настроек таблицы.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IHierarchicalTableSettings WrapperHierarchicalTableSettings { get; }
}
