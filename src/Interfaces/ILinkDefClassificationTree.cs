namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System.Collections.Generic;

/// <summary>
/// Настроечная часть классификации объектов связи, таблицы или дерева.
/// Данная настроечная часть работает только на соответствующих <see cref="ITree"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ILinkDefClassificationTree : ITree
{
    /// <summary>
    /// Настройки отображения объектов связи.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    LinkDefClassificationTreeOptions Options { get; }

    /// <summary>
    /// Необходимые ссылки на типы, что требуют отображения концов связей их множественностей.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    ISet<LinkEndMultiplicity> ShowMultiplicities { get; }

    /// <summary>
    /// Wrapper полного описания настроечной части классификации объектов связи.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree WrapperLinkDefClassificationTree { get; }
}
