using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TableProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет строку свойства типа "Таблица"
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITablePropertyRow : IPropertyOwner
{
    #region Свойства

    /// <summary>
    /// Владелец набора свойств объекта
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IPropertyOwner Owner { get; }

    /// <summary>
    /// Значение свойства типа "Таблица", которое является владельцем строки
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITablePropertyValue OwningValue { get; }

    /// <summary>
    /// Позиция
    /// <remarks>Порядковый номер строки в таблице</remarks>
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    int Position { get; set; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TableProperties.ITablePropertyRow WrapperTablePropertyRow { get; }

    #endregion

}
