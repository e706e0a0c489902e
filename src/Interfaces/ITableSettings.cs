using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using OwnershipTable = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;


namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Описание таблицы
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITableSettings : IApiObject
{
    #region Свойства

    /// <summary>
    /// Коллекция описаний колонок
    /// </summary>
    IModelCollection<ITableColumnDefinition> TableColumnDefinitions { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new OwnershipTable.ITableSettingsBase WrapperTableSettings { get; }
    #endregion

    #region Методы
    /// <summary> Создать описание колонки
    /// </summary>
    /// <param name="propertyQualifier">Квалификатор свойства, для которого создается колонка</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyQualifier"/> равен null</exception>
    ITableColumnDefinition CreateTableColumnDefinition(IPropertyQualifier propertyQualifier);

    /// <summary> Удалить колонку
    /// </summary>
    /// <param name="tableColumnDefinition">Описание удаляемой колонки</param>
    /// <exception cref="ArgumentNullException"><paramref name="tableColumnDefinition"/> равен null</exception>
    /// <exception cref="OperationFailedException">Операция не может быть выполнена, проверьте CanDeleteTableColumnDefinition</exception>
    void DeleteTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);

    /// <summary> Удалить колонку
    /// </summary>
    /// <param name="propertyQualifier">Свойство, которое соответствует удаляемой колонке</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyQualifier"/> равен null</exception>
    /// <exception cref="OperationFailedException">Операция не может быть выполнена, проверьте CanDeleteTableColumnDefinition</exception>
    void DeleteTableColumnDefinition(IPropertyQualifier propertyQualifier);

    /// <summary> Проверить допустимость операции удаления
    /// </summary>
    /// <param name="tableColumnDefinition">Описание удаляемой колонки</param>
    /// <exception cref="ArgumentNullException"><paramref name="tableColumnDefinition"/> равен null</exception>
    bool CanDeleteTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);

    /// <summary> Проверить допустимость операции удаления
    /// </summary>
    /// <param name="propertyQualifier">Свойство, которое соответствует удаляемой колонке</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyQualifier"/> равен null</exception>
    bool CanDeleteTableColumnDefinition(IPropertyQualifier propertyQualifier);

    /// <summary> Получить порядковый номер колонки
    /// </summary>
    /// <param name="tableColumnDefinition">Описание колонки</param>
    /// <exception cref="ArgumentNullException"><paramref name="tableColumnDefinition"/> равен null</exception>
    int GetColumnPosition(ITableColumnDefinition tableColumnDefinition);

    /// <summary> Установить порядковый номер колонки
    /// </summary>
    /// <param name="tableColumnDefinition">Описание колонки</param>
    /// <param name="newPosition">Порядковый номер</param>
    /// <exception cref="ArgumentNullException"><paramref name="tableColumnDefinition"/> равен null</exception>
    /// <exception cref="OperationFailedException">Некорректное значение порядкового номера колонки</exception>
    void SetColumnPosition(ITableColumnDefinition tableColumnDefinition, int newPosition);

    /// <summary> Получить порядковый номер колонки
    /// </summary>
    /// <param name="propertyQualifier">Свойство, которое соответствует колонке</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyQualifier"/> равен null</exception>
    int GetColumnPosition(IPropertyQualifier propertyQualifier);

    /// <summary> Установить порядковый номер колонки
    /// </summary>
    /// <param name="propertyQualifier">Свойство, которое соответствует колонке</param>
    /// <param name="newPosition">Порядковый номер</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyQualifier"/> равен null</exception>
    /// <exception cref="OperationFailedException">Некорректное значение порядкового номера колонки</exception>
    void SetColumnPosition(IPropertyQualifier propertyQualifier, int newPosition);
    #endregion
}
