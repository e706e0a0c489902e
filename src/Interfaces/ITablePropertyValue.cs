using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TableProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет значение свойства типа "Таблица"
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITablePropertyValue : ITablePropertyValueData, IPropertyValue
{
    #region Свойства

    /// <summary>
    /// Владелец набора значений в рамках контекста
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IPropertyOwner Owner { get; }

    /// <summary>
    /// Строки таблицы
    /// </summary>
    IModelCollection<ITablePropertyRow> Rows { get; }

    /// <summary>
    /// Колонки таблицы
    /// </summary>
    IModelCollection<ITablePropertyValueColumn> Columns { get; }

    /// <summary>
    /// Квалификатор свойства
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IPropertyQualifier Qualifier { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TableProperties.ITablePropertyValue WrapperTablePropertyValue { get; }

    #endregion

    #region методы

    /// <summary>
    ///  Добавляет строку в таблицу
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    ITablePropertyRow AddRow();

    #endregion

}
