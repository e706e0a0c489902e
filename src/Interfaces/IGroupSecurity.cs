namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Набор прав на работу с папкой и её содержимым.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroupSecurity : IStructureSecurity
{
    /// <summary>
    /// Права, заданные для объекта.
    /// </summary>
    IModelCollection<IGroupRight> Rights { get; }

    /// <summary>
    /// Признак того, что имеются права на создание и удаление объектов основного каталога для данной папки.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CurrentUserCanCreateAndDeleteChildItems { get; }

    /// <summary>
    /// Wrapper полного описания структуры.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupSecurity WrapperGroupSecurity { get; }
}
