namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Право на работу с папкой и её содержимым.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroupRight : IStructureRight
{
    /// <summary>
    /// Признак того, что право переопределено в папке.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsOverridden { get; set; }

    /// <summary>
    /// Wrapper полного описания прав.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupRight WrapperGroupRight { get; }
}
