namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Папка.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroupWithSecurity : IStructureItemWithSecurity
{
    /// <summary>
    /// Набор прав на работу с папкой и её содержимым.
    /// </summary>
    IGroupSecurity Security { get; }

    /// <summary>
    /// Wrapper полного описания структуры, содержащей папки.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupWithSecurity WrapperGroupWithSecurity { get; }
}
