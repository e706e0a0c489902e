using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using TableProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет декларацию свойства таблицы в текущем контексте
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITablePropertyDefinition : IPropertyDefinition
{
    #region Свойства
    
    /// <summary>
    /// Коллекция колонок
    /// </summary>
    IModelCollection<ITablePropertyDefinitionColumn> Columns { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TableProperties.ITablePropertyDefinition WrapperTablePropertyDefinition { get; }

    #endregion

    #region методы

    /// <summary>
    /// Назначить таблице с заданным в параметре <paramref name="owner"/> владельцем значения с указанной ячейкой в параметре <paramref name="data"/>
    /// </summary>
    /// <param name="owner">Объект, в котором будет создан набор свойств </param>
    /// <param name="contract">Контекст, в котором создается или возвращается значение</param>
    /// <param name="data">Значение свойства</param>
    ITablePropertyValue AssignTablePropertyValue(IPropertyValueOwner owner, IContract contract, ITablePropertyValueData data);

    /// <summary>
    /// Получить значение свойства или создать пустой, если значение для указанного владельца еще не создавалось
    /// <para>Создание пустого значения применяется в операциях записи и в операциях чтения, позволяет не проверять
    /// инициализировано значение или еще нет. Если пользователь читает значение свойства, то мы всегда отдает ему
    /// значение независимо еще или уже инициализировано.</para>
    /// </summary>
    /// <param name="contract">Контекст, в котором создается или возвращается значение</param>
    /// <param name="owner">Объект, в котором будет создан набор значений свойств</param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    ITablePropertyValue EnsurePropertyValue(IContract contract, IPropertyValueOwner owner);

    /// <summary>
    /// Удалить значение свойства для указанного контекста <paramref name="contract"/> и указанного владельца <paramref name="owner"/>
    /// </summary>
    /// <param name="contract">Контекст, в котором создается или возвращается значение</param>
    /// <param name="owner">Объект-владелец свойства</param>
    /// <returns>True - если свойство имело значение. Иначе - False</returns>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool RemovePropertyValue(IContract contract, IPropertyValueOwner owner);

    /// <summary>
    /// Получить браузер колонки свойства
    /// </summary>
    /// <param name="propertySource">
    /// Источник свойства, для которого подбирается колонка
    /// <para>Получить источник свойства можно, например из интерфейсов
    /// <see cref="IPropertyDefinition">IPropertyDefinition</see>, <see cref="IPropertyValue">IPropertyValue</see></para>
    /// </param>
    ITablePropertyDefinitionColumn GetTablePropertyDefinitionColumn(IPropertySource propertySource);

    /// <summary>
    ///  Создание данных таблицы
    /// <para>
    /// В параметре <paramref name="rowIds"/> указывается, каким номерам строк соответствуют элементы
    /// массива <paramref name="value"/>
    /// </para>
    /// </summary>
    /// <param name="value">Массив строк таблицы</param>
    /// <param name="columns">Массив колонок таблицы</param>
    /// <param name="rowIds">Массив идентификаторов строк, соответствующих строкам таблицы</param>
    ITablePropertyValueData CreateTablePropertyValueData(IAbstractValue?[] [] value, ITablePropertyValueColumnData[] columns, int[] rowIds);

    /// <summary>
    /// Создать данные для присваивания свойству типа "Таблица"
    /// </summary>
    /// <param name="value">
    /// Двумерный массив, содержащий строки и колонки таблицы
    /// <remarks>В строках - строки значений свойства</remarks>
    /// <remarks>В колонках - колонки значений свойства в том порядке, в котором они идут в спецификации свойства</remarks>
    /// </param>
    ITablePropertyValueData CreateTablePropertyValueData(IAbstractValue?[][] value);

    /// <summary>
    /// Создать описание колонки таблицы для присваивания свойству типа "Таблица"
    /// </summary>
    /// <param name="formula">
    /// Формула значения ячейки
    /// </param>
    /// <param name="measureUnit">
    /// Единица измерения для ячейки
    /// </param>
    /// <param name="width">Ширина колонки. Если задано 0, то ширина колонка будет по умолчанию</param>
    /// <param name="isFormulaOverriddenByNull">Флаг который показывает, задано ли в формуле явное присвоение пустого значения</param>
    ITablePropertyValueColumnData CreateTablePropertyValueColumnData(
            IFormula? formula,
            IMeasureUnit? measureUnit,
            int width,
            bool isFormulaOverriddenByNull);

    #endregion

}
