namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Экземпляр объекта связи. В рамках данного объекта задается комбинация присоединенных экземпляров объектов, а также значения свойств связи.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ILink : IPropertyOwnerScope, IAbleToHaveName
{
    /// <summary>
    /// Источник экземпляра объекта связи. Это может быть экземпляр объекта папки, элемента справочника или запись журнала в истории запуска задач.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ILinkable SourceLinkedItem { get; }
    
    /// <summary>
    /// Конец связи, инкапсулирующий в себе роль экземпляров объектов в рамках данного экземпляра объекта связи.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ILinkDefinitionEnd LinkDefinitionEnd { get; }

    /// <summary>
    /// Экземпляры объектов, вместе с которыми реализуется данный экземпляр объекта связи.
    /// </summary>
    IModelCollection<ILinkable> LinkedItems { get; }

    /// <summary>
    /// Экземпляры объекта связи, присоединенные к текущему экземпляру объекта связи.
    /// </summary>
    IModelCollection<ILinkInstance> LinkedInstances { get; }

    /// <summary>
    /// Wrapper полного описания экземпляра объекта связи.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILink WrapperLink { get; }

    /// <summary>
    /// Возвращает экземпляр объекта связи текущего объекта.
    /// </summary>
    /// <param name="linkable">Экземпляр объекта, чей экземпляр объекта связи нужно вернуть.</param>
    ILinkInstance GetLinkInstance(ILinkable linkable);
}
