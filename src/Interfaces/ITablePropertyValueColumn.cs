using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using TableProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет колонку -   значения свойства типа "Таблица"
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITablePropertyValueColumn : IApiObject, ITablePropertyValueColumnData
{
    #region Свойства

    /// <summary>
    /// Значение свойства типа "Таблица", которое является владельцем значения колонки
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITablePropertyValue OwnerValue { get; }

    /// <summary>
    /// Описание колонки
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITablePropertyDefinitionColumn TablePropertyDefinitionColumn { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TableProperties.ITablePropertyValueColumn WrapperTablePropertyValueColumn { get; }

    #endregion

}
