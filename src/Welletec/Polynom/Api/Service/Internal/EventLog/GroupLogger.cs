/*
 * Wraps operations on catalog groups so that each one is recorded in an event log. Each public
 * method takes a delegate that performs the real work, such as editing, deleting, moving,
 * creating, copying, linking or evaluating. It first captures the names and ids it will need, then
 * runs the delegate and writes a success record through the shared EventLogger. If the delegate
 * throws, it writes a failure record carrying the exception message and rethrows, so callers still
 * see the original exception. The three injected dependencies are read-only, and no method depends
 * on another having been called first.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.Records;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Each record call takes a positional string array, then the element's ObjectId and TypeId, then a
/// Guid. In most methods that Guid is the id of the reference behind the group's catalog, which
/// ties the record to that catalog rather than to the element itself.
/// </summary>
public class GroupLogger : BaseGroupLogger
{
    /// <summary>
    /// The only destination for records. Success paths call AddEventRecord, and most failure paths
    /// call AddErrorRecord, so every record this class produces goes through this one instance.
    /// </summary>
    private readonly EventLogger _logger;

    /// <summary>
    /// Used when formatting the contract part of an evaluated property, and passed on to
    /// PropertyOwnerLogger for value changes. The concept parameters of the appointed-concept
    /// methods are separate objects that only supply a name.
    /// </summary>
    private readonly IConcept _concept;

    /// <summary>
    /// Consulted only when old and new property values are turned into text, here in
    /// LogPropertyValueEvaluating and inside PropertyOwnerLogger.
    /// </summary>
    private readonly ICommonModelRegistry _commonModelRegistry;

    /// <summary>
    /// Stores the dependencies without checking them for null, so a missing dependency only
    /// surfaces when a logging method first uses it.
    /// </summary>
    public GroupLogger(EventLogger logger, IConcept concept, ICommonModelRegistry commonModelRegistry)
    {
        _logger = logger;
        _concept = concept;
        _commonModelRegistry = commonModelRegistry;
    }

    public override void LogPropertyEditing<TValue, TCatalogNode>(
        Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName,
        TValue oldValue, TValue newValue)
    {
        // The name and the catalog id are read before the try block and before the edit runs, so
        // the record shows the node as it was beforehand. GetReferenceId casts BaseCatalog to
        // ICatalog and reads Reference.Id. If that cast or the read throws here, the exception
        // escapes without any error record, because it happens outside the try.
        var nodeName = catalogNode.Name;
        var groupId = GetReferenceId(catalogNode);
        try
        {
            // The action receives both values as given by the caller. This method never compares
            // them, so an edit that leaves the value unchanged is still recorded.
            propertyEditingAction.Invoke(catalogNode, oldValue, newValue);
            // Written only after the action returns normally, so a success record always follows a
            // completed edit. A null value becomes a null entry in the array through ?.ToString(),
            // instead of causing an exception.
            _logger.AddEventRecord(
                EventKind.GroupPropertyEditingStarted,
                new[] { displayPropertyName, nodeName, oldValue?.ToString(), newValue?.ToString() },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
        }
        catch (Exception ex)
        {
            // Carries the same four strings as the success record plus ex.Message as a fifth
            // entry. If AddErrorRecord itself throws, that new exception propagates in place of
            // the original one.
            _logger.AddErrorRecord(
                EventKind.GroupPropertyEditingError,
                new[] { displayPropertyName, nodeName, oldValue?.ToString(), newValue?.ToString(), ex.Message },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
            // A bare throw keeps the original exception and its stack trace for the caller, after
            // the failure has been recorded.
            throw;
        }
    }

    public override void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(
        Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName,
        TValue oldValue, TValue newValue)
    {
        // Same flow as LogPropertyEditing, but the old and new values reach only the action. The
        // records carry just the property display name and the node name, so the values never
        // appear in the log.
        var nodeName = catalogNode.Name;
        var groupId = GetReferenceId(catalogNode);
        try
        {
            propertyEditingAction.Invoke(catalogNode, oldValue, newValue);
            _logger.AddEventRecord(
                EventKind.GroupPropertyEditingStartedWithoutValues,
                new[] { displayPropertyName, nodeName },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.GroupPropertyEditingFinishedWithError,
                new[] { displayPropertyName, nodeName, ex.Message },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
            throw;
        }
    }

    public override void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
    {
        // The name and catalog id are captured before deletion, so the record can still name the
        // group and its catalog after the deleting action has run.
        var nodeName = baseGroup.Name;
        var groupId = GetReferenceId(baseGroup);
        try
        {
            // The delegate takes no arguments; whatever it deletes is decided by the caller's
            // closure, and baseGroup only supplies the data written to the record.
            deletingAction.Invoke();
            _logger.AddEventRecord(
                EventKind.GroupDeletning,
                new[] { nodeName },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.GroupDeletningError,
                new[] { nodeName, ex.Message },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                groupId);
            throw;
        }
    }

    public override void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode,
        string oldParentName, string newParentName)
    {
        // The old and new parent names come from the caller as strings rather than being read from
        // the node. The catalog id is read before the move, so it reflects the catalog the node
        // belonged to at that moment.
        var nodeName = catalogNode.Name;
        var groupId = GetReferenceId(catalogNode);
        try
        {
            // The node is handed to the action, and the recorded strings are in the order node
            // name, old parent, new parent.
            action.Invoke(catalogNode);
            _logger.AddEventRecord(
                EventKind.GrouMoving,
                new[] { nodeName, oldParentName, newParentName },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.GrouMovingError,
                new[] { nodeName, oldParentName, newParentName, ex.Message },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                groupId);
            throw;
        }
    }

    public override TCatalogNode LogCreating<TCatalogNode>(
        Func<TCatalogNode> creatingFunc, IReference reference)
    {
        // No node exists yet, so nothing is captured beforehand. The catalog link comes from the
        // reference parameter, and the name and ids are read from the node that creatingFunc
        // returns.
        try
        {
            TCatalogNode catalogNode = creatingFunc.Invoke();
            _logger.AddEventRecord(
                EventKind.GroupCreating,
                new[] { catalogNode.Name },
                catalogNode.ObjectId,
                catalogNode.TypeId,
                reference.Id);

            return catalogNode;
        }
        catch (Exception ex)
        {
            // ObjectId and TypeId are passed as 0 because creation failed before a node existed.
            // Only the reference id and the exception message identify the failed attempt.
            _logger.AddErrorRecord(
                EventKind.GroupCreatingError,
                new[] { ex.Message },
                0,
                0,
                reference.Id);
            throw;
        }
    }

    public override IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
    {
        // The catalog id is taken from the source group and used for both outcomes, so a copy is
        // logged against the catalog of the original.
        Guid parentId = GetReferenceId(baseGroup);

        try
        {
            IBaseGroup copedGroup = copyingFunc.Invoke(baseGroup);
            // Uses the copy's ObjectId and TypeId but records both names in the order source then
            // copy. For example, copying a group named A that produces a group named B records A
            // then B under the copy's ids.
            _logger.AddEventRecord(
                EventKind.ElementCopying,
                new[]
                {
                    baseGroup.Name, copedGroup.Name
                },
                copedGroup.ObjectId,
                copedGroup.TypeId,
                parentId);

            return copedGroup;
        }
        catch (Exception ex)
        {
            // The copy does not exist on failure, so the record falls back to the source group's
            // ids and name.
            _logger.AddErrorRecord(
                EventKind.ElementCopyingError,
                new[]
                {
                    baseGroup.Name, ex.Message
                },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                parentId);
            throw;
        }
    }

    /// <summary>
    /// Логирование изменения значения свойства
    /// </summary>
    /// <param name="changingAction">Метод изменения значения свойства</param>
    /// <param name="group">Группа</param>
    /// <param name="propertyQualifier">Классификатор свойства</param>
    /// <param name="oldValue">Старое значение</param>
    /// <param name="oldMeasureUnit">Старая единица измерения</param>
    /// <param name="newValue">Новое значение</param>
    /// <param name="newMeasureUnit">Новая единица измерения</param>
    public void LogPropertyValueChanging(
        Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy?, IMeasureUnit?> changingAction,
        IGroup group, IPropertyQualifier propertyQualifier, IPropertyValueProxy? oldValue,
        IMeasureUnit? oldMeasureUnit, IPropertyValueProxy? newValue, IMeasureUnit? newMeasureUnit)
    {
        // The name is captured before the change and passed on together with the catalog id.
        var nodeName = group.Name;
        // Everything is delegated to PropertyOwnerLogger. The group goes in both as the value
        // owner that the action receives and again in a later position. The four event kinds are
        // passed in a fixed order and the boolean is passed as true, so how each one is used is
        // decided there and not in this class.
        PropertyOwnerLogger.LogPropertyValueChanging(changingAction, group, propertyQualifier,
            oldValue, oldMeasureUnit, newValue, newMeasureUnit,
            GetReferenceId(group), nodeName,
            group,
            [
                EventKind.GroupPropertyValueChanging,
                EventKind.GroupPropertyValueChangingError,
                EventKind.GroupPropertyValueChangingItem,
                EventKind.GroupPropertyValueChangingItem2
            ],
            _logger, _concept, true, _commonModelRegistry);
    }

    public override IMultiCatalogedItem LogMultiClassificationElementAdding(
        Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
    {
        // The catalog side of the record (name and reference id) comes from multiGroup. The
        // element side (name, ObjectId, TypeId) comes from groupPropertyOwner, and all of it is
        // captured before the item is added.
        var catalogName = multiGroup.Name;
        var nodeName = groupPropertyOwner.Name;
        var catalogId = GetReferenceId(multiGroup);
        try
        {
            // The created item is returned to the caller without being inspected. Only the owner's
            // data appears in the record.
            IMultiCatalogedItem item = func.Invoke();
            _logger.AddEventRecord(
                EventKind.MultiCatalogItemAddingInGroupStarted,
                new[] { catalogName, nodeName },
                groupPropertyOwner.ObjectId,
                groupPropertyOwner.TypeId,
                catalogId);

            return item;
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.MultiCatalogItemAddingInGroupFinishedWithError,
                new[]
                {
                    catalogName, nodeName, ex.Message
                },
                groupPropertyOwner.ObjectId,
                groupPropertyOwner.TypeId,
                catalogId);
            throw;
        }
    }

    public override void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup,
        IGroupPropertyOwner groupPropertyOwner)
    {
        // Mirrors the adding method: the catalog name and id come from multiGroup, and the element
        // data from groupPropertyOwner, captured before removal.
        var catalogName = multiGroup.Name;
        var nodeName = groupPropertyOwner.Name;
        var catalogId = GetReferenceId(multiGroup);
        try
        {
            action();

            _logger.AddEventRecord(
                EventKind.MultiCatalogItemRemovingInGroup,
                new[] { catalogName, nodeName },
                groupPropertyOwner.ObjectId,
                groupPropertyOwner.TypeId,
                catalogId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.MultiCatalogItemRemovingInGroupWithError,
                new[]
                {
                    catalogName, nodeName, ex.Message
                },
                groupPropertyOwner.ObjectId,
                groupPropertyOwner.TypeId,
                catalogId);
            throw;
        }
    }

    /// <summary>
    /// получить идентификатор ссылки
    /// </summary>
    /// <param name="baseGroup">Группа</param>
    /// <returns></returns>
    private static Guid GetReferenceId(IBaseGroup baseGroup) => ((ICatalog)baseGroup.BaseCatalog).Reference.Id;

    /// <summary>
    /// Логирование добавления элемента к концепту
    /// </summary>
    /// <param name="action">Метод добавления элемента к концепту</param>
    /// <param name="group">Группа</param>
    /// <param name="concept">Концепт</param>
    public void LogAddAppointedConcept(Action action, IGroup group, IConcept concept)
    {
        // Both names are captured before the action, so the record shows them as they were when
        // the link was requested.
        string groupName = group.Name;
        string conceptName = concept.Name;
        // Here the catalog id comes from group.ParentCatalog.Reference.Id directly, rather than
        // from GetReferenceId, which goes through BaseCatalog with a cast to ICatalog. The same
        // source is used by the other concept and document methods below.
        Guid parenId = group.ParentCatalog.Reference.Id;

        try
        {
            action.Invoke();
            _logger.AddEventRecord(
                EventKind.AddingGroupToConceptSucceed,
                new[] { groupName, conceptName },
                group.ObjectId,
                group.TypeId,
                parenId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.AddingGroupToConceptNotSucceed,
                new[] { groupName, conceptName, ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    /// <summary>
    /// Логирование удаления элемента из концепта
    /// </summary>
    /// <param name="func">Метод удаления элемента из концепта</param>
    /// <param name="group">Группа</param>
    /// <param name="concept">Концепт</param>
    public bool LogRemoveAppointedConcept(Func<bool> func, IGroup group, IConcept concept)
    {
        // Same captured data as LogAddAppointedConcept: group name, concept name and the parent
        // catalog's reference id.
        string groupName = group.Name;
        string conceptName = concept.Name;
        Guid parenId = group.ParentCatalog.Reference.Id;

        try
        {
            var result = func.Invoke();

            // Only a true result is recorded. A false result is returned silently and produces no
            // record at all, neither success nor failure.
            if (result)
            {
                _logger.AddEventRecord(
                    EventKind.DeletingGroupFromConceptCompleted,
                    new[] { groupName, conceptName },
                    group.ObjectId,
                    group.TypeId,
                    parenId);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.DeletingGroupFromConceptError,
                new[] { groupName, conceptName, ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    /// <summary>
    /// Логирование изменения свойства назначенного концепта 
    /// </summary>
    /// <param name="action">метод логирования изменения значений полей назначенного концепта</param>
    /// <param name="group">Группа</param>
    /// <param name="concept">Концепт</param>
    /// <param name="propertyName">Имя свойства</param>
    /// <param name="oldValue">Старое значение свойства</param>
    /// <param name="newValue">Новое значение свойства</param>
    public void LogAppointedConceptPropertyChanging(Action action, IGroup group, IConcept concept,
        string propertyName, object? oldValue, object? newValue)
    {
        // The old and new values are converted to strings only when a record is written, after the
        // action has run, so the caller must pass values that still describe the state before the
        // change.
        string groupName = group.Name;
        string conceptName = concept.Name;
        Guid parenId = group.ParentCatalog.Reference.Id;

        try
        {
            action.Invoke();
            // Note the string order here: concept name first, then group name, then property name
            // and values. The add and remove concept methods put the group name first.
            _logger.AddEventRecord(
                EventKind.ChangingAppointedConceptPropertySucceed,
                new[] { conceptName, groupName, propertyName, oldValue?.ToString(), newValue?.ToString() },
                group.ObjectId,
                group.TypeId,
                parenId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.ChangingAppointedConceptPropertyNotSucceed,
                new[] { conceptName, groupName, propertyName, oldValue?.ToString(), newValue?.ToString(), ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    /// <summary>
    /// Логирование добавления документа
    /// </summary>
    /// <param name="action">Метод добавления документа</param>
    /// <param name="group">Группа</param>
    /// <param name="document">документ</param>
    public void LogDocumentLinking(Action action, IGroup group, IDocument document)
    {
        // The group name, document name and parent catalog id are read before linking, so the
        // record uses the values as they were before the action.
        string groupName = group.Name;
        string documentName = document.Name;
        var parenId = group.ParentCatalog.Reference.Id;

        try
        {
            action.Invoke();
            _logger.AddEventRecord(
                EventKind.ConnectingDocumentToGroupSucceed,
                new[] { groupName, documentName },
                group.ObjectId,
                group.TypeId,
                parenId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.ConnectingDocumentToGroupNotSucceed,
                new[] { groupName, documentName, ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    /// <summary>
    /// Логирование удаления связи с документом
    /// </summary>
    /// <param name="action">Метод удаления связи с документом</param>
    /// <param name="group">Группа</param>
    /// <param name="document">документ</param>
    public void LogDocumentUnlinking(Action action, IGroup group, IDocument document)
    {
        // Same captured data as linking. The action is called directly with action(), which is the
        // same as Invoke for a delegate.
        string groupName = group.Name;
        string documentName = document.Name;
        Guid parenId = group.ParentCatalog.Reference.Id;

        try
        {
            action();
            _logger.AddEventRecord(
                EventKind.UnlinkingDocumentToGroupSucceed,
                new[] { groupName, documentName },
                group.ObjectId,
                group.TypeId,
                parenId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.UnlinkingDocumentToGroupNotSucceed,
                new[] { groupName, documentName, ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    /// <summary>
    /// Логирование вычисления свойств группы
    /// </summary>
    /// <param name="evaluatingAction">Метод вычисления свойств группы</param>
    /// <param name="property">свойство группы</param>
    /// <param name="group">Группа</param>
    public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, IGroup group)
    {
        // The contract part and the display name are formatted before the try block. If formatting
        // them throws, no error record is written and the exception simply propagates.
        var contractPart = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _concept);
        var propertyName = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
        var parenId = GetReferenceId(group);
        try
        {
            // The old value is captured as a proxy and formatted before the action runs, because
            // the action overwrites property.Value in place.
            var oldValue = property.Value?.ToProxy();
            var oldMeasureUnit = property.MeasureUnit;
            var oldValuePart = PropertyOwnerLogger.FormatValuePart(oldValue, oldMeasureUnit, _commonModelRegistry);
            evaluatingAction.Invoke();
            // The new value is read from the same property object after evaluation, so both
            // snapshots come from one property instance.
            var newValue = property.Value?.ToProxy();
            var newValuePart = PropertyOwnerLogger.FormatValuePart(newValue, oldMeasureUnit, _commonModelRegistry);
            var groupName = group.Name;
            // The static Equals treats two nulls as equal and otherwise defers to the proxy's
            // Equals. When evaluation leaves the value unchanged, the method returns without
            // writing any record.
            if (Equals(oldValue, newValue))
            {
                return;
            }
            
            (EventKind eventKind, string[] values) recordKvp =
                PropertyOwnerLogger.CanLogPropertyValue(oldValue ?? newValue)
                    ? (EventKind.GroupPropertyEvaluated, [propertyName, contractPart, groupName, oldValuePart, newValuePart])
                    : (EventKind.GroupPropertyEvaluatedWithoutValues, [propertyName, contractPart, groupName]);
            
            _logger.AddEventRecord(
                recordKvp.eventKind,
                recordKvp.values,
                group.ObjectId,
                group.TypeId,
                parenId);
        }
        catch (Exception ex)
        {
            // The group name is read again here because the one read inside the try block is out
            // of scope in the catch.
            var groupName = group.Name;
            _logger.AddErrorRecord(
                EventKind.GroupPropertyNotEvaluated,
                new[] { propertyName, contractPart, groupName, ex.Message },
                group.ObjectId,
                group.TypeId,
                parenId);
            throw;
        }
    }

    public override void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup)
    {
        // The name and catalog id are captured once and reused for all records of this run.
        var nodeName = baseGroup.Name;
        var groupId = GetReferenceId(baseGroup);
        // The started record is written before the try block. A run therefore leaves either a
        // started and finished pair or a started and error pair. If this first write throws, the
        // action never runs.
        _logger.AddEventRecord(
                EventKind.GroupRecusivePropertyEvaluatingStarted,
                new[] { nodeName },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                groupId);
        try
        {
            action.Invoke();
            _logger.AddEventRecord(
                EventKind.GroupRecusivePropertyEvaluatingFinished,
                new[] { nodeName },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.GroupRecusivePropertyEvaluatingFinishedWithError,
                new[] { nodeName, ex.Message },
                baseGroup.ObjectId,
                baseGroup.TypeId,
                groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование добавления свойства
    /// </summary>
    /// <param name="addDynamicPropertyAction">Метод добавления свойства группы</param>
    /// <param name="group">Группа</param>
    /// <param name="contractPropertySource">Источник свойства</param>
    public void LogAddDynamicProperty(Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction,
        IGroup group, IContractPropertySource contractPropertySource)
    {
        // Everything the records need is captured up front: the group name, the source's display
        // name, the contract name and the group's ids.
        var groupName = group.Name;
        var qualifier = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);

        try
        {
            // The group is passed to the action as the IPropertyOwner, together with the same
            // contract property source whose names are recorded.
            addDynamicPropertyAction.Invoke(group, contractPropertySource);
            _logger.AddEventRecord(
                EventKind.GroupPropertyAdding,
                new[] { groupName, qualifier, contractName },
                elementId,
                elementTypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddEventRecord(
                EventKind.GroupPropertyAddingWithError,
                new[] { groupName, qualifier, contractName, ex.Message },
                elementId,
                elementTypeId,
                groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование добавления назначенной формулы
    /// </summary>
    /// <param name="addingFunc">Метод добавления назначенной формулы</param>
    /// <param name="formulaTargetQualifier">Квалификатор цели для формулы</param>
    /// <param name="group">Группа</param>
    /// <param name="formula">Формула</param>
    public IAppointedFormula LogAddingAppointedFormula(
        Func<IFormulaTargetQualifier, IFormulaAppointer, IFormula, IAppointedFormula> addingFunc,
        IFormulaTargetQualifier formulaTargetQualifier, IGroup group,
        IFormula formula)
    {
        // The target and contract names come from the qualifier, and the formula name from the
        // formula, all read before the formula is appointed.
        var groupName = group.Name;
        var targetName = formulaTargetQualifier.DisplayName;
        var contractName = formulaTargetQualifier.Contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);
        var formulaName = formula.Name;
        try
        {
            // The group is passed as the IFormulaAppointer. The appointed formula that comes back
            // is returned to the caller unchanged.
            var result = addingFunc.Invoke(formulaTargetQualifier, group, formula);
            _logger.AddEventRecord(EventKind.AppointFormulaStarted,
                [groupName, formulaName, targetName, contractName],
                elementId, elementTypeId, groupId);

            return result;
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(
                EventKind.AppointFormulaFinishedWithError,
                [groupName, formulaName, targetName, contractName, ex.Message],
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование удаления назначенной формулы
    /// </summary>
    /// <param name="removingAction">Метод удаления назначенной формулы</param>
    /// <param name="formulaTargetQualifier">Квалификатор цели назначенной формулы</param>
    /// <param name="group">Группа</param>
    /// <param name="formula">Формула</param>
    public void LogRemovingAppointedFormula(
        Action<IFormulaTargetQualifier, IFormulaAppointer, IFormula> removingAction,
        IFormulaTargetQualifier formulaTargetQualifier, IGroup group,
        IFormula formula)
    {
        // Captures the same data as LogAddingAppointedFormula, so the add and remove records carry
        // strings in the same order.
        var groupName = group.Name;
        var targetName = formulaTargetQualifier.DisplayName;
        var contractName = formulaTargetQualifier.Contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);
        var formulaName = formula.Name;
        try
        {
            removingAction.Invoke(formulaTargetQualifier, group, formula);
            _logger.AddEventRecord(EventKind.UnappointFormulaStarted,
                [groupName, formulaName, targetName, contractName],
                elementId, elementTypeId, groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.UnappointFormulaFinishedWithError,
                [groupName, formulaName, targetName, contractName, ex.Message],
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование изменения формулы
    /// </summary>
    /// <param name="changingAction">Метод изменения формулы</param>
    /// <param name="appointedFormula">Назначенная формула</param>
    /// <param name="group">Группа</param>
    /// <param name="oldFormula">Старая формула</param>
    /// <param name="newFormula">Новая формула</param>
    public void LogChangingAppointedFormula(Action<IAppointedFormula, IFormula> changingAction,
        IAppointedFormula appointedFormula, IGroup group, IFormula oldFormula, IFormula newFormula)
    {
        var groupName = group.Name;
        // The target qualifier is read from the appointed formula before the change, so the
        // recorded target and contract reflect the formula as it was.
        var formulaTargetQualifier = appointedFormula.FormulaTargetQualifier;
        var targetName = formulaTargetQualifier.DisplayName;
        var contractName = formulaTargetQualifier.Contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);
        // oldFormula only supplies a name for the record. The action receives just the appointed
        // formula and newFormula.
        var oldFormulaName = oldFormula?.Name;
        var newFormulaName = newFormula.Name;
        try
        {
            changingAction.Invoke(appointedFormula, newFormula);
            _logger.AddEventRecord(EventKind.ChangeFormulaStarted,
                [groupName, targetName, contractName, oldFormulaName, newFormulaName],
                elementId, elementTypeId, groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.ChangeFormulaFinishedWithError,
                [groupName, targetName, contractName, oldFormulaName, newFormulaName, ex.Message],
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование изменения формулы свойства
    /// </summary>
    /// <param name="settingAction">Метод изменения формулы</param>
    /// <param name="group">Группа</param>
    /// <param name="contractPropertySource">Источник свойства</param>
    /// <param name="oldFormula">Старая формула</param>
    /// <param name="newFormula">Новая формула</param>
    public void LogSettingFormulaToProperty(
        Action<IPropertyOwner, IContractPropertySource, IFormula?> settingAction,
        IGroup group, IContractPropertySource contractPropertySource,
        IFormula? oldFormula, IFormula? newFormula)
    {
        var groupName = group.Name;
        var qualifier = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        // A null formula is recorded as the text <Null>, so setting a formula where none existed,
        // or clearing one, still yields five strings. For example, clearing a formula named F
        // records F as the old name and <Null> as the new name.
        var oldFormulaName = oldFormula?.Name ?? "<Null>";
        var newFormulaName = newFormula?.Name ?? "<Null>";
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);

        try
        {
            // newFormula is passed as is, so a null value reaches the action, which then decides
            // what clearing the formula means.
            settingAction.Invoke(group, contractPropertySource, newFormula);
            _logger.AddEventRecord(
                EventKind.ChangeFormulaToPropertyStarted,
                [groupName, qualifier, contractName, oldFormulaName, newFormulaName],
                elementId,
                elementTypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.ChangeFormulaToPropertyFinishedWithError,
                [groupName, qualifier, contractName, oldFormulaName, newFormulaName, ex.Message],
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование выставления использования значения свойства для вычисления свойства
    /// </summary>
    /// <param name="settingAction">Метод выставления использования значения свойства для его вычисления</param>
    /// <param name="group">Группа</param>
    /// <param name="contractPropertySource">Источник свойства</param>
    /// <param name="oldUsePropertyValue">признак, использовать ли свойство для вычисления или оно формульное</param>
    /// <param name="newUsePropertyValue">признак, использовать ли свойство для вычисления или оно формульное</param>
    public void LogSettingUsePropertyValueForEvaluationOfProperty(
        Action<IPropertyOwner, IContractPropertySource, bool> settingAction,
        IGroup group, IContractPropertySource contractPropertySource,
        bool oldUsePropertyValue, bool newUsePropertyValue)
    {
        var groupName = group.Name;
        var qualifier = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        // bool.ToString yields True or False, which become the old and new entries of the record.
        var oldOldUsePropertyValue = oldUsePropertyValue.ToString();
        var newOldUsePropertyValue = newUsePropertyValue.ToString();
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);

        try
        {
            // Only the new flag is handed to the action. The old flag appears only in the record.
            settingAction.Invoke(group, contractPropertySource, newUsePropertyValue);
            _logger.AddEventRecord(EventKind.GroupSettingFormulaUsingStarted,
                [groupName, qualifier, contractName, oldOldUsePropertyValue, newOldUsePropertyValue],
                elementId,
                elementTypeId,
                groupId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.GroupSettingFormulaUsingFinishedWithError,
                [groupName, qualifier, contractName, oldOldUsePropertyValue, newOldUsePropertyValue, ex.Message],
                elementId,
                elementTypeId,
                groupId);
            throw;
        }
    }

    #region OwnContracts

    /// <summary>
    /// Логирование реализации контракта
    /// </summary>
    /// <param name="realizingFunc">Метод реализации контракта</param>
    /// <param name="group">Группа</param>
    /// <param name="contract">Контракт</param>
    public IContractRealization? LogRealizingOwnContract(
        Func<IPropertyOwner, IContract, IContractRealization?> realizingFunc,
        IGroup group, IContract contract)
    {
        // Names and ids are captured before the try block, so they are available to the failure
        // record.
        var groupName = group.Name;
        var contractName = contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);

        try
        {
            // realize own contract, if it is not realized
            var contractRealization = group.GetContractRealization(contract);
            // If the group already has a realization for this contract, it is returned without
            // calling realizingFunc and without writing any record.
            if (contractRealization != null)
                return contractRealization;

            var localContractRealization = realizingFunc.Invoke(group, contract);
            // A null result from realizingFunc is returned as is and is not recorded.
            if (localContractRealization is null)
                return localContractRealization;

            // A record is written only when a new realization was actually produced.
            _logger.AddEventRecord(
                EventKind.AddOwnContractStarted,
                new[] { groupName, contractName },
                elementId, elementTypeId, groupId);
            return localContractRealization;
        }
        catch (Exception ex)
        {
            _logger.AddEventRecord(
                EventKind.AddOwnContractFinishedWithError,
                new[] { groupName, contractName, ex.Message },
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    /// <summary>
    /// Логирование удаления реализации контракта
    /// </summary>
    /// <param name="derealizingFunc">Метод удаления реализации контракта</param>
    /// <param name="group">Группа</param>
    /// <param name="contract">Контракт</param>
    public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc,
        IGroup group, IContract contract)
    {
        // Same captured data as LogRealizingOwnContract: group name, contract name and the group's
        // ids.
        var groupName = group.Name;
        var contractName = contract.Name;
        int elementId = group.ObjectId;
        var elementTypeId = group.TypeId;
        var groupId = GetReferenceId(group);

        try
        {
            var result = derealizingFunc.Invoke(group, contract);
            // A false result means nothing was removed. The method returns false without writing a
            // record, and only a true result is logged.
            if (!result)
                return false;

            _logger.AddEventRecord(
                EventKind.RemoveOwnContractStarted,
                new[] { groupName, contractName },
                elementId, elementTypeId, groupId);
            return true;
        }
        catch (Exception ex)
        {
            _logger.AddEventRecord(
                EventKind.RemoveOwnContractWithError,
                new[] { groupName, contractName, ex.Message },
                elementId, elementTypeId, groupId);
            throw;
        }
    }

    #endregion OwnContracts
}
