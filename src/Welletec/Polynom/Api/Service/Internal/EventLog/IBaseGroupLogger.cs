using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Предоставляет методы для регистрации событий, связанных со всеми типами групп.
/// </summary>
public interface IBaseGroupLogger
{
    /// <summary>
    /// Логгирует изменение свойства узла каталога.
    /// </summary>
    /// <typeparam name="TValue">Тип значения свойства.</typeparam>
    /// <typeparam name="TCatalogNode">Тип узла каталога.</typeparam>
    /// <param name="propertyEditingAction">Делегат, устанавливающий свойство.</param>
    /// <param name="catalogNode">Узел каталога, на котором выполняется изменение свойства.</param>
    /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        where TCatalogNode : IBaseGroup;

    /// <summary>
    /// Логгирует изменение свойства узла каталога без значений свойств, используется когда 
    /// нельзя получить преобразованную строку изменившегося значения.
    /// </summary>
    /// <typeparam name="TValue">Тип значения свойства.</typeparam>
    /// <typeparam name="TCatalogNode">Тип узла каталога.</typeparam>
    /// <param name="propertyEditingAction">Делегат, устанавливающий свойство.</param>
    /// <param name="catalogNode">Узел каталога, на котором выполняется изменение свойства.</param>
    /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        where TCatalogNode : IBaseGroup;

    /// <summary>
    /// Логгирует удаление группы.
    /// </summary>
    /// <param name="deletingAction">Действие, выполняющее удаление.</param>
    /// <param name="baseGroup">Удаляемая группа.</param>
    void LogDeleting(Action deletingAction, IBaseGroup baseGroup);

    /// <summary>
    /// Логгирует перемещение группы.
    /// </summary>
    /// <typeparam name="TCatalogNode">Тип перемещаемой группы.</typeparam>
    /// <param name="action">Действие перемещения группы.</param>
    /// <param name="catalogNode">Перемещаемая группа.</param>
    /// <param name="oldParentName">Имя старого родителя.</param>
    /// <param name="newParentName">Имя нового родителя.</param>
    void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName) where TCatalogNode : IBaseGroup;

    /// <summary>
    /// Логгирует создание группы.
    /// </summary>
    /// <typeparam name="TCatalogNode">Тип создаваемой группы.</typeparam>
    /// <param name="creatingFunc">Делегат создания группы.</param>
    /// <param name="reference">Стандарт.</param>
    /// <returns>Созданная группа.</returns>
    TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference) where TCatalogNode : IBaseGroup;

    /// <summary>
    /// Логгирует копирование группы.
    /// </summary>
    /// <param name="copyingFunc">Делегат копирования.</param>
    /// <param name="baseGroup">Копируемая группа.</param>
    /// <returns>Копия группы.</returns>
    IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup);

    /// <summary>
    /// Логгирует добавление элемента классификации.
    /// </summary>
    /// <param name="func">Функция добавления.</param>
    /// <param name="multiGroup">Узел каталога.</param>
    /// <param name="groupPropertyOwner">Добавляемая номенклатура.</param>
    /// <returns>Добавленный элемент классификации.</returns>
    IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner);

    /// <summary>
    /// Логгирует удаление номенклатуры из групп.
    /// </summary>
    /// <param name="action">Делегат удаления.</param>
    /// <param name="multiGroup">Группа.</param>
    /// <param name="groupPropertyOwner">Удаляемая номенклатура.</param>
    void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner);

    /// <summary>
    /// Логгирует перерасчет итоговых свойств группы с подчинением.
    /// </summary>
    /// <param name="action">Действие перерасчета.</param>
    /// <param name="baseGroup">Группа.</param>
    void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup);
}
