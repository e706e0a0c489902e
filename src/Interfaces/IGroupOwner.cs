namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Элемент классификации, содержащий папки.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroupOwner : IBaseGroupOwner
{
    /// <summary>
    /// Папки, что непосредственно находятся внутри данного элемента классификации.
    /// </summary>
    IModelCollection<IGroup> Groups { get; }

    /// <summary>
    /// Wrapper полного описания элемента классификации, содержащего папки.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroupOwner WrapperGroupOwner { get; }
}
