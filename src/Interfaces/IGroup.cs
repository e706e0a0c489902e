namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using System;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

/// <summary>
/// Папка.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGroup : IMultiGroup, IReferenceEntry, IConceptAppointer, IDeleteableApiObject, IGroupWithSecurity,
    IFormulaAppointer, IStructureItemWithTableSettings, IAbleToHaveClassId, IAbleToHaveIcon, ILinkScope,
    IPropertyOwnerScope, IPropertyOwner, IDocumentOwner, IGroupOwner, IApplicableApiObject, IStructureItem
{
    /// <summary>
    /// Родительская папка.
    /// </summary>
    IGroup ParentGroup { get; }
    
    /// <summary>
    /// Родительский справочник.
    /// </summary>
    ICatalog ParentCatalog { get; }

    /// <summary>
    /// Коллекция элементов, непосредственно находящихся в данной папке.
    /// </summary>
    IModelCollection<IElement> Elements { get; }

    /// <summary>
    /// Статистика использования данной папки с различными объектами.
    /// </summary>
    IReadOnlyList<IStatisticItem> Statistic { get; }

    /// <summary>
    /// Задающая фабрика элементов в справочнике.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IElementFactory ElementFactory { get; }

    /// <summary>
    /// Признак того, что ссылка является задающей фабрикой в справочнике.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool HasElementFactory { get; set; }

    /// <summary>
    /// Wrapper полного описания структуры.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroup WrapperGroup { get; }

    /// <summary>
    /// Добавляет элемент в справочник.
    /// </summary>
    /// <param name="element">Элемент.</param>
    /// <returns>Многоуровневый элемент справочника.</returns>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    IMultiCatalogedItem AddElement(IElement element);

    /// <summary>
    /// Создает новый многоуровневый элемент на основе элемента.
    /// </summary>
    /// <param name="element">Элемент справочника.</param>
    /// <param name="multiCatalogedItemId">Идентификатор многоуровневого элемента справочника, который будет создан.</param>
    /// <returns>Многоуровневый элемент справочника.</returns>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    IMultiCatalogedItem AddElement(IElement element, Guid multiCatalogedItemId);

    /// <summary>
    /// Удаляет элемент.
    /// </summary>
    /// <param name="element">Элемент.</param>
    /// <returns>Логическое значение, показывающее, был ли успешно удален элемент справочник.</returns>
    /// <remarks>Возвращаемое значение равно <see langword="false"/>, если элемент является объектом только для чтения, отсутствует в справочнике или не является ссылкой на многоуровневый элемент.</remarks>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool RemoveElement(IElement element);

    /// <summary>
    /// Проверяет, можно ли перенести папку в другую.
    /// </summary>
    /// <param name="groupOwner">Папка или справочник-приемник.</param>
    /// <returns>Признак того, что папку можно перенести в другую.</returns>
    bool CanMoveTo(IGroupOwner groupOwner);
    
    /// <summary>
    /// Перенос папки в другую папку или справочник.
    /// </summary>
    /// <param name="groupOwner">Папка или справочник-приемник.</param>
    /// <returns>Признак того, что папка была перенесена.</returns>
    /// <remarks>Возвращаемое значение равно <see langword="false"/>, если папку нельзя перенести в указанное место.</remarks>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool MoveTo(IGroupOwner groupOwner);

    /// <summary>
    /// Создает копию папки в указанном месте с указанным именем. Внутри копии создаются копии экземпляров папок и элементов,
    /// которые относились к создаваемой папке.
    /// </summary>
    /// <param name="groupOwner">Вмещающая папка или справочник для копии папки.</param>
    /// <param name="nameOfTheCopy">Имя копии папки.</param>
    /// <param name="options">Параметры копирования.</param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    IGroup CopyTo(IGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options = ClassificationCopyingOptions.None);   

    /// <summary>
    /// Создает папку.
    /// </summary>
    /// <param name="name">Имя папки.</param>
    /// <param name="isEntry">Признак точки входа.</param>
    /// <param name="iconCode">Код иконки.</param>
    /// <param name="id">Идентификатор папки.</param>
    /// <param name="storageType">Способ хранения папки. Если не указан, то папка хранится как постоянный объект.</param>
    IGroup CreateGroup(string name, bool? isEntry = default, int? iconCode = default, Guid? id = default,
        ObjectStorageType storageType = ObjectStorageType.Persistent);

    /// <summary>
    /// Создает в папке элемент справочника.
    /// </summary>
    /// <param name="name">Имя элемента.</param>
    /// <param name="id">Идентификатор элемента.</param>
    /// <param name="storageType">Способ хранения элемента. Если не указан, то элемент хранится как постоянный объект.</param>
    /// <param name="protection">Защита элемента.</param>
    IElement CreateElement(string name, Guid? id = default, ObjectStorageType storageType = ObjectStorageType.Persistent,
        Protection protection = Protection.None);
}
