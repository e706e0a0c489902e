using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Structure;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Предоставляет методы для логирования событий по операциям с объектами типа Элемент (Element).
/// </summary>
public class ElementLogger
{
    private readonly EventLogger _logger;

    private readonly IConcept _ownConcept;

    private readonly ICommonModelRegistry _commonModelRegistry;

    /// <summary>
    /// Создаёт сущность <see cref="ElementLogger"/> с указанным <see cref="IConcept"/>.
    /// </summary>
    public ElementLogger(EventLogger logger, IConcept ownConcept, ICommonModelRegistry commonModelRegistry)
    {
        _logger = logger;
        _ownConcept = ownConcept;
        _commonModelRegistry = commonModelRegistry;
    }

    /// <summary>
    /// Логирует создание элемента.
    /// </summary>
    /// <param name="creatingFunc">Создающая функция.</param>
    /// <param name="group">Родительская папка.</param>
    /// <returns>Созданный элемент.</returns>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    public IElement LogCreating(Func<IElement> creatingFunc, IGroup group)
    {
        // The parent id is read before the try block because a failed creation has no element. An
        // exception thrown while reading it is not logged.
        var parentId = group.StructureItemReference.Id;

        try
        {
            var element = creatingFunc();

            _logger.AddEventRecord(EventKind.CreatedItem, [element.Name], element.ObjectId, element.TypeId, parentId);

            return element;
        }
        catch (Exception e)
        {
            // The creation failed, so there is no element to identify. Object and type ids are
            // written as 0, and only the parent group id identifies where the failure happened.
            _logger.AddErrorRecord(EventKind.ErrorOnCreatingItem, [e.Message], 0, 0, parentId);
            // A bare throw rethrows the original exception with its stack trace after the error
            // record has been written.
            throw;
        }
    }

    /// <summary>
    /// Логирует редактирование свойства элемента.
    /// </summary>
    /// <typeparam name="T">Тип нового значения свойства.</typeparam>
    /// <param name="propertyEditingAction">Редактирующая свойство функция.</param>
    /// <param name="element">Редактируемый элемент.</param>
    /// <param name="displayPropertyName">Имя редактируемого свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    public void LogPropertyEditing<T>(Action<IElement, T, T> propertyEditingAction, IElement element, string displayPropertyName,
        T oldValue, T newValue)
    {
        var elementName = element.Name;
        // The name and catalogue id are captured before the action runs, so records still carry
        // the element's state before the edit even if the action renames or detaches it.
        var elementId = GetReferenceId(element);

        try
        {
            propertyEditingAction(element, oldValue, newValue);

            // A null old or new value is passed as a null parameter rather than as text.
            _logger.AddEventRecord(EventKind.ChangedItemProperty, [displayPropertyName, elementName, oldValue?.ToString(), newValue?.ToString()],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnChangingItemProperty, [displayPropertyName, elementName, oldValue?.ToString(), newValue?.ToString(), e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует редактирование свойства элемента без логирования его значений в записи журнала регистрации событий.
    /// </summary>
    /// <typeparam name="T">Тип нового значения свойства.</typeparam>
    /// <param name="propertyEditingAction">Редактирующая свойство функция.</param>
    /// <param name="element">Редактируемый элемент.</param>
    /// <param name="displayPropertyName">Имя редактируемого свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    public void LogPropertyEditingWithoutValues<T>(Action<IElement, T, T> propertyEditingAction, IElement element, string displayPropertyName,
        T oldValue, T newValue)
    {
        var elementName = element.Name;
        var elementId = GetReferenceId(element);

        try
        {
            propertyEditingAction(element, oldValue, newValue);

            // Only the property and element names are recorded. The old and new values are never
            // written to the log.
            _logger.AddEventRecord(EventKind.ChangedItemPropertyWithoutValues, [displayPropertyName, elementName],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnChangingItemPropertyWithoutValues, [displayPropertyName, elementName, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует удаление элемента.
    /// </summary>
    /// <param name="deletingAction">Удаляющая функция.</param>
    /// <param name="element">Удаляемый элемент.</param>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    public void LogDeleting(Action deletingAction, IElement element)
    {
        var elementName = element.Name;
        // These are captured before deletion because the element may no longer have a name or
        // owning group once deletingAction completes.
        var elementId = GetReferenceId(element);

        try
        {
            deletingAction();

            _logger.AddEventRecord(EventKind.DeletedItem, [elementName], element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnDeletingItem, [elementName, e.Message], element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует перемещение элемента.
    /// </summary>
    /// <param name="movingAction">Перемещающая функция.</param>
    /// <param name="element">Перемещаемый элемент.</param>
    /// <param name="oldParentName">Название папки-источника.</param>
    /// <param name="newParentName">Название папки-приёмника.</param>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    public void LogMoving(Action movingAction, IElement element, string oldParentName, string newParentName)
    {
        var elementName = element.Name;
        // The catalogue id is read before the move, so both records refer to the catalogue the
        // element was moved from.
        var elementId = GetReferenceId(element);

        try
        {
            movingAction();

            _logger.AddEventRecord(EventKind.MovedItem, [elementName, oldParentName, newParentName], element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnMovingItem, [elementName, oldParentName, newParentName, e.Message], element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует копирование элемента.
    /// </summary>
    /// <param name="copyingFunc">Копирующая функция.</param>
    /// <param name="element">Копируемый элемент.</param>
    /// <exception cref="Exception">Исключения, порождённые извне.</exception>
    /// <returns>Копия элемента.</returns>
    public IElement LogCopying(Func<IElement, IElement> copyingFunc, IElement element)
    {
        var elementName = element.Name;
        var elementId = GetReferenceId(element);

        try
        {
            var copiedElement = copyingFunc(element);

            // The success record takes its object and type ids from the copy. The reference id is
            // still the source element's catalogue. The error record uses only the source element,
            // because no copy exists.
            _logger.AddEventRecord(EventKind.CopiedItem, [elementName, copiedElement.Name],
                copiedElement.ObjectId, copiedElement.TypeId, elementId);

            return copiedElement;
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnCopyingItem, [elementName, e.Message], element.ObjectId,
                element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует изменение значения свойства элемента.
    /// </summary>
    /// <param name="changingAction"> Изменяющая функция.</param>
    /// <param name="element">Элемент.</param>
    /// <param name="propertyQualifier">Квалификатор свойства.</param>
    /// <param name="oldValue">Старое значение свойства.</param>
    /// <param name="oldMeasureUnit">Старая единица измерения.</param>
    /// <param name="newValue">Новое значение свойства.</param>
    /// <param name="newMeasureUnit">Новая единица измерения.</param>
    public void LogPropertyValueChanging(Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy, IMeasureUnit> changingAction, IElement element, IPropertyQualifier propertyQualifier,
        IPropertyValueProxy oldValue, IMeasureUnit oldMeasureUnit, IPropertyValueProxy newValue, IMeasureUnit newMeasureUnit)
    {

        var ownerName = element.Name;

        var elementId = GetReferenceId(element);

        // The element is passed both as the value owner and as the logged object. The four event
        // kinds are passed in this order; how one is chosen is decided by PropertyOwnerLogger.
        PropertyOwnerLogger.LogPropertyValueChanging(
            changingAction,
            element,
            propertyQualifier,
            oldValue,
            oldMeasureUnit,
            newValue,
            newMeasureUnit,
            elementId,
            ownerName,
            element,
            [
                EventKind.ChangedProperty,
                EventKind.ChangedPropertyValue,
                EventKind.ChangedPropertyMeasureUnit,
                EventKind.ChangedPropertyValueAndMeasureUnit
            ],
            _logger,
            _ownConcept, true, _commonModelRegistry);
    }

    /// <summary>
    /// Логирует привязку документа к элементу.
    /// </summary>
    /// <param name="action">Функция привязки документа.</param>
    /// <param name="element">Элемент, к которому привязывают документ.</param>
    /// <param name="document">Привязываемый документ.</param>
    public void LogDocumentLinking(Action action, IElement element, IDocument document)
    {
        var elementName = element.Name;
        var documentName = document.Name;
        var elementId = GetReferenceId(element);

        try
        {
            action();

            _logger.AddEventRecord(EventKind.AssignedRelatedDocumentToElement, [elementName, documentName],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnAssigningRelatedDocumentElement, [elementName, documentName, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует отвязку документа от элемента.
    /// </summary>
    /// <param name="action">Функция отвязки документа.</param>
    /// <param name="element">Элемент, от которого отвязывают документ.</param>
    /// <param name="document">Отвязываемый документ.</param>
    public void LogDocumentUnlinking(Action action, IElement element, IDocument document)
    {
        var elementName = element.Name;
        var documentName = document.Name;
        var elementId = GetReferenceId(element);

        try
        {
            action();

            _logger.AddEventRecord(EventKind.RemovedRelatedDocumentFromElement, [elementName, documentName],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnRemovingRelatedDocumentFromElement, [elementName, documentName, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует привязку точки зрения к элементу.
    /// </summary>
    /// <param name="action">Функция привязки точки зрения.</param>
    /// <param name="element">Элемент, к которому привязывают точку зрения.</param>
    /// <param name="viewpoint">Привязываемая точка зрения.</param>
    public void LogViewpointLinking(Action action, IElement element, IViewpoint viewpoint)
    {
        var elementName = element.Name;
        var viewpointName = viewpoint.Name;
        var elementId = GetReferenceId(element);

        try
        {
            action();

            _logger.AddEventRecord(EventKind.AssignedRelatedViewpointToElement, [elementName, viewpointName],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnAssigningRelatedViewpointToElement, [elementName, viewpointName, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует отвязку точки зрению от элемента.
    /// </summary>
    /// <param name="action">Функция отвязки точки зрения.</param>
    /// <param name="element">Элемент, от которого отвязывают точку зрения.</param>
    /// <param name="viewpoint">Отвязываемая точка зрения.</param>
    public void LogViewpointUnlinking(Action action, IElement element, IViewpoint viewpoint)
    {
        var elementName = element.Name;
        var viewpointName = viewpoint.Name;
        var elementId = GetReferenceId(element);

        try
        {
            action();

            _logger.AddEventRecord(EventKind.RemovedRelatedViewpointFromElement, [elementName, viewpointName],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnRemovingRelatedViewpointFromElement, [elementName, viewpointName, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует расчёт (обновление выражения) свойства элемента.
    /// </summary>
    /// <param name="evaluatingAction">Функция расчёта свойства.</param>
    /// <param name="property">Формульное свойство.</param>
    /// <param name="element">Элемент, свойство которого обновляют.</param>
    public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, IElement element)
    {
        // These are computed before the try block so the error record can use them. An exception
        // thrown while formatting them propagates without any record.
        var contractPart = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _ownConcept);
        var propertyName = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
        var elementId = GetReferenceId(element);

        try
        {
            // The old value and its formatted string are taken before evaluatingAction runs,
            // because the evaluation overwrites property.Value.
            var oldPropertyValueProxy = property.Value?.ToProxy();
            var oldMeasureUnit = property.MeasureUnit;
            var oldPropertyValueString = PropertyOwnerLogger.FormatValuePart(oldPropertyValueProxy, oldMeasureUnit, _commonModelRegistry);

            evaluatingAction();

            var newPropertyValueProxy = property.Value?.ToProxy();
            var newPropertyValueString = PropertyOwnerLogger.FormatValuePart(newPropertyValueProxy, oldMeasureUnit, _commonModelRegistry);
            var elementName = element.Name;

            // When evaluation leaves the value equal to the previous one, no record is written at
            // all.
            if (Equals(oldPropertyValueProxy, newPropertyValueProxy))
            {
                return;
            }

            var eventKind = EventKind.EvaluatedPropertyValue;
            string[] parameters;

            // The old value decides whether values can be written as text. The new value is used
            // only when the old one is null, for example a property evaluated for the first time.
            if (PropertyOwnerLogger.CanLogPropertyValue(oldPropertyValueProxy ?? newPropertyValueProxy))
            {
                eventKind = EventKind.EvaluatedPropertyValueToStrings;

                parameters = [propertyName, contractPart, elementName, oldPropertyValueString, newPropertyValueString];
            }
            else
            {
                // Values that cannot be shown as text are left out, and the record keeps only the
                // property, contract and element names.
                parameters = [propertyName, contractPart, elementName];
            }

            _logger.AddEventRecord(eventKind, parameters, element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            var elementName = element.Name;

            _logger.AddErrorRecord(EventKind.ErrorOnEvaluatingPropertyValue, [propertyName, contractPart, elementName, e.Message], element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    private Guid GetReferenceId(IElement element)
    {
        // Returns the identifier of the catalogue that owns the element's group. If the element
        // has no group, the group has no parent catalogue, or the catalogue has no reference, the
        // result is Guid.Empty, and the record is written with that value instead of failing.
        return element.OwnerGroup?.ParentCatalog?.Reference?.Id ?? Guid.Empty;
    }

    /// <summary>
    /// Логирует добавление дополнительного расположения элемента.
    /// </summary>
    /// <param name="addingExtraLocationFunc">Функция добавления дополнительного расположения.</param>
    /// <param name="element">Элемент, для которого добавляют дополнительное расположение.</param>
    /// <param name="extraLocation">Добавляемое дополнительное расположение.</param>
    public IStringAttribute LogAddingExtraLocation(Func<IStringAttribute> addingExtraLocationFunc, IElement element, string extraLocation)
    {
        var elementName = element.Name;
        var elementId = GetReferenceId(element);

        try
        {
            // The returned attribute is not used in the record. The caller-supplied extraLocation
            // string is logged instead.
            var extraLocationAttribute = addingExtraLocationFunc();

            _logger.AddEventRecord(EventKind.AddedExtraPlacement, [elementName, extraLocation],
                element.ObjectId, element.TypeId, elementId);

            return extraLocationAttribute;
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnAddingExtraPlacement, [elementName, extraLocation, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует удаление дополнительного расположения элемента.
    /// </summary>
    /// <param name="removingExtraLocationAction">Функция удаления дополнительного расположения.</param>
    /// <param name="element">Элемент, для которого удаляют дополнительное расположение.</param>
    /// <param name="extraLocation">Удаляемое дополнительное расположение.</param>
    public void LogRemovingExtraLocation(Action removingExtraLocationAction, IElement element, IStringAttribute extraLocation)
    {
        var elementName = element.Name;
        var elementId = GetReferenceId(element);

        try
        {
            removingExtraLocationAction();

            // The attribute's Value is read after removal, so the record depends on the attribute
            // object still holding its text once it has been detached.
            _logger.AddEventRecord(EventKind.RemovedExtraPlacement, [elementName, extraLocation.Value],
                element.ObjectId, element.TypeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnRemovingExtraPlacement, [elementName, extraLocation.Value, e.Message],
                element.ObjectId, element.TypeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует установку формулы для свойства.
    /// </summary>
    /// <param name="settingAction">Функция установки формулы для свойства.</param>
    /// <param name="element">Элемент, для свойства которого устанавливают формулу.</param>
    /// <param name="contractPropertySource">Целевое свойство.</param>
    /// <param name="oldFormula">Старая формула свойства.</param>
    /// <param name="newFormula">Новая формула свойства.</param>
    public void LogSettingFormulaToProperty(Action<IPropertyOwner, IContractPropertySource, IFormula?> settingAction,
        IElement element, IContractPropertySource contractPropertySource, IFormula? oldFormula, IFormula? newFormula)
    {
        var elementName = element.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        // A missing formula is written as the literal "<Null>", so a formula being cleared or set
        // for the first time shows up explicitly in the record.
        var oldFormulaName = oldFormula?.Name ?? "<Null>";
        var newFormulaName = newFormula?.Name ?? "<Null>";

        var objectId = element.ObjectId;
        var typeId = element.TypeId;
        // Object, type and catalogue ids are captured up front so success and error records
        // identify the element the same way, even if the action changes its ownership.
        var elementId = GetReferenceId(element);

        try
        {
            // Only the new formula is passed to the action. The old formula is used only in the
            // record text.
            settingAction(element, contractPropertySource, newFormula);

            _logger.AddEventRecord(EventKind.SetFormulaToProperty, [elementName, propertyName, contractName, oldFormulaName, newFormulaName],
                objectId, typeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnSettingFormulaToProperty, [elementName, propertyName, contractName, oldFormulaName, newFormulaName, e.Message],
                objectId, typeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует установку использования значения свойства для вычисления целевого свойства.
    /// </summary>
    /// <param name="settingAction">Функция установки использования значения свойства для вычисления целевого свойства.</param>
    /// <param name="element">Элемент, для свойства которого устанавливают формулу.</param>
    /// <param name="contractPropertySource">Целевое свойство.</param>
    /// <param name="oldUsePropertyValue">Старое значение использования значения свойства для вычисления целевого свойства.</param>
    /// <param name="newUsePropertyValue">Новое значение использования значения свойства для вычисления целевого свойства.</param>
    public void LogSettingUsePropertyValueForEvaluationOfProperty(Action<IPropertyOwner, IContractPropertySource, bool> settingAction,
        IElement element, IContractPropertySource contractPropertySource, bool oldUsePropertyValue, bool newUsePropertyValue)
    {
        var elementName = element.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;

        var objectId = element.ObjectId;
        var typeId = element.TypeId;
        var elementId = GetReferenceId(element);

        // Boolean values are written as "True" or "False", formatted before the action so both
        // records show the same text.
        var oldUsePropertyValueString = oldUsePropertyValue.ToString();
        var newUsePropertyValueString = newUsePropertyValue.ToString();

        try
        {
            settingAction(element, contractPropertySource, newUsePropertyValue);

            _logger.AddEventRecord(EventKind.SetUsePropertyValueForEvaluationOfProperty, [elementName, propertyName, contractName, oldUsePropertyValueString, newUsePropertyValueString],
                objectId, typeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(EventKind.ErrorOnSettingUsePropertyValueForEvaluationOfProperty, [elementName, propertyName, contractName, oldUsePropertyValueString, newUsePropertyValueString, e.Message],
                objectId, typeId, elementId);
            throw;
        }
    }

    /// <summary>
    /// Логирует реализацию свой контракт.
    /// </summary>
    /// <param name="realizingFunc">Функция реализации своей контракт.</param>
    /// <param name="element">Элемент для реализации его своей контракт.</param>
    /// <param name="contract">Контракт для реализации.</param>
    /// <returns>Созданная реализация контракта.</returns>
    public IContractRealization? LogRealizingOwnContract(Func<IPropertyOwner, IContract, IContractRealization?> realizingFunc,
        IElement element, IContract contract)
    {
        var elementName = element.Name;
        var contractName = contract.Name;

        var objectId = element.ObjectId;
        var typeId = element.TypeId;
        var elementId = GetReferenceId(element);

        try
        {
            // If the element already realises the contract, the existing realisation is returned
            // without calling realizingFunc and without writing any record.
            var exist = element.GetContractRealization(contract);

            if (exist != null)
            {
                return exist;
            }

            var addedContractRealization = realizingFunc(element, contract);

            if (addedContractRealization == null)
            {
                // A null result from realizingFunc is passed back to the caller with no success
                // record. Only a realisation that was actually added is logged.
                return null;
            }

            _logger.AddEventRecord(EventKind.AddedOwnContract, [elementName, contractName],
                objectId, typeId, elementId);

            return addedContractRealization;
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(EventKind.ErrorOnAddingOwnContract, [elementName, contractName, e.Message],
                objectId, typeId, elementId);

            // The exception is rethrown unchanged after the record, so callers see the same
            // failure as without logging.
            throw;
        }
    }

    /// <summary>
    /// Логирует дереализацию своего контракта.
    /// </summary>
    /// <param name="derealizingFunc">Функция дереализации своего контракта.</param>
    /// <param name="element">Элемент для дереализации его своего контракта.</param>
    /// <param name="contract">Контракт для дереализации.</param>
    /// <returns>Результат дереализации своего контракта.</returns>
    public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc,
        IElement element, IContract contract)
    {
        var elementName = element.Name;
        var contractName = contract.Name;

        var objectId = element.ObjectId;
        var typeId = element.TypeId;
        var elementId = GetReferenceId(element);

        try
        {
            // A false result means nothing was derealised, so no record is written. Only a true
            // result produces DeletedOwnContract.
            if (!derealizingFunc(element, contract))
            {
                return false;
            }

            _logger.AddEventRecord(EventKind.DeletedOwnContract, [elementName, contractName],
                objectId, typeId, elementId);

            return true;
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(EventKind.ErrorOnDeletingOwnContract, [elementName, contractName, e.Message],
                objectId, typeId, elementId);

            throw;
        }
    }

    /// <summary>
    /// Логирует добавление динамического свойства.
    /// </summary>
    /// <param name="addDynamicPropertyAction">Действие по добавлению динамического свойства.</param>
    /// <param name="element">Элемент, для которого добавляют динамическое свойство.</param>
    /// <param name="contractPropertySource">Целевое свойство.</param>
    public void LogAddDynamicProperty(Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction,
        IElement element, IContractPropertySource contractPropertySource)
    {
        var elementName = element.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;

        var objectId = element.ObjectId;
        var typeId = element.TypeId;
        var elementId = GetReferenceId(element);

        try
        {
            addDynamicPropertyAction(element, contractPropertySource);

            _logger.AddEventRecord(EventKind.AddedDinamicProperty, [elementName, propertyName, contractName],
                objectId, typeId, elementId);
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(EventKind.ErrorOnAddingDinamicProperty, [elementName, propertyName, contractName, e.Message],
                objectId, typeId, elementId);

            throw;
        }
    }
}
