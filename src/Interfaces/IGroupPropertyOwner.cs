namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Множественное свойство.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroupPropertyOwner : IPropertyOwner, IAbleToHaveId, IBaseGroupMember, IAbleToHaveChangeableName, IAbleToHaveDescription
{
    /// <summary>
    /// Папки множественных свойств, непосредственно содержащие данное множественное свойство.
    /// </summary>
    IModelCollection<IBaseGroup> ParentGroups { get; }

    /// <summary>
    /// Элементы ограниченного множественного списка, которые доступны для назначения свойству, кроме значений по умолчанию.
    /// </summary>
    IModelCollection<IRestrictedListGroupPropertyOwnerItem> RestrictedListItems { get; }

    /// <summary>
    /// Wrapper полного описания множественного свойства.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner WrapperGroupPropertyOwner { get; }
}
