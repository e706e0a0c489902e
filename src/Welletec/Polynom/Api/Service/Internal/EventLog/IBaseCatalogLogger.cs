using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.TicketGroups;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Предоставляет методы регистрации событий связанных с базовым каталогом.
/// </summary>
public interface IBaseCatalogLogger
{
    /// <summary>
    /// Логгирует изменение свойства в каталоге.
    /// </summary>
    /// <typeparam name="T">Тип значений свойства.</typeparam>
    /// <typeparam name="TCatalog">Тип каталога.</typeparam>
    /// <param name="propertyEditingAction">Делегат изменения свойства.</param>
    /// <param name="catalog">Узел каталога, в котором изменяется свойство.</param>
    /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    void LogPropertyEditing<T, TCatalog>(Action<TCatalog, T, T> propertyEditingAction, TCatalog catalog, string displayPropertyName, T oldValue, T newValue)
        where TCatalog : IBaseCatalog;

    /// <summary>
    /// Логгирует изменение свойства в каталоге без значений свойств, используется, когда нельзя получить
    /// преобразованную строку изменившегося значения.
    /// </summary>
    /// <typeparam name="T">Тип значений свойства.</typeparam>
    /// <typeparam name="TCatalog">Тип каталога.</typeparam>
    /// <param name="propertyEditingAction">Делегат изменения свойства.</param>
    /// <param name="catalog">Узел каталога, в котором изменяется свойство.</param>
    /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    void LogPropertyEditingWithoutValues<T, TCatalog>(Action<TCatalog, T, T> propertyEditingAction, TCatalog catalog, string displayPropertyName, T oldValue, T newValue)
        where TCatalog : IBaseCatalog;

    /// <summary>
    /// Логгирует добавление концепции к каталогу.
    /// </summary>
    /// <typeparam name="TCatalog">Тип каталога (<see cref="IConcepts"/>).</typeparam>
    /// <param name="action">Действие.</param>
    /// <param name="concept">Концепция, добавляемая в каталог.</param>
    /// <param name="catalog">Каталог.</param>
    void LogAddAppointedConcept<TCatalog>(Action action, TCatalog catalog, IConcept concept, IReference reference)
        where TCatalog : IBaseCatalog;

    /// <summary>
    /// Логгирует удаление концепции из каталога.
    /// </summary>
    /// <typeparam name="TCatalog">Тип каталога (<see cref="IConcepts"/>).</typeparam>
    /// <param name="func">Функция удаления.</param>
    /// <param name="catalog">Узел.</param>
    /// <param name="concept">Концепция, удаляемая из каталога.</param>
    bool LogRemoveAppointedConcept<TCatalog>(Func<bool> func, TCatalog catalog, IConcept concept, IReference reference)
        where TCatalog : IBaseCatalog;
}
