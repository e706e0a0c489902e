using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using OwnersTable = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;


namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет строку таблицы
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITableRow : IApiObject
{
    #region Свойства

    /// <summary>
    /// Владелец набора свойств
    /// </summary>
    [MetaMemberType(MemberTypes.RoleDefault)]
    IPropertyOwner Owner { get; }

    /// <summary>
    /// Коллекция ячеек в строке таблицы
    /// </summary>
    IModelCollection<ITableCell> Cells { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new OwnersTable.ITableRow WrapperTableRow { get; }

    #endregion
}
