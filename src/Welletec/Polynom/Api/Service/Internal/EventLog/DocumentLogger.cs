/*
 * Wraps each document operation, which the caller passes in as a delegate, with event-log records.
 * Each wrapper runs the delegate. On success it adds an event record through the shared
 * EventLogger. If the delegate throws, it adds an error record and rethrows the same exception
 * with `throw;`, so callers still see the failure. Every record carries the document's object id
 * and type id, plus a reference id taken from the owner group's structure item. Property-value
 * changes and the formatting of names and values are delegated to the static helpers of
 * PropertyOwnerLogger. The three injected fields are only read after construction.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

public class DocumentLogger
{
    /// <summary>
    /// Sink for every success and error record written by this class.
    /// </summary>
    private readonly EventLogger _logger;
    /// <summary>
    /// Passed to PropertyOwnerLogger to format the contract part of property-related messages.
    /// </summary>
    private readonly IConcept _ownConcept;
    /// <summary>
    /// Passed to PropertyOwnerLogger so it can format property values together with their measure
    /// units.
    /// </summary>
    private readonly ICommonModelRegistry _commonModelRegistry;

    public DocumentLogger(EventLogger logger, IConcept ownConcept, ICommonModelRegistry commonModelRegistry)
    {
        _logger = logger;
        _ownConcept = ownConcept;
        _commonModelRegistry = commonModelRegistry;
    }

    public IDocument LogCreating(Func<IDocument> creatingFunc, IDocumentGroup group)
    {
        // The group id is read before the delegate runs, so a failure here propagates without any
        // record being written.
        var groupId = group.StructureItemReference.Id;

        try
        {
            // The document exists only after this call, so its name and ids can be logged only on
            // success.
            var document = creatingFunc();
            _logger.AddEventRecord(EventKind.DocumentCreating, [document.Name],
                                   document.ObjectId, document.TypeId, groupId);

            return document;
        }
        catch (Exception ex)
        {
            // No document was created, so the object id and type id are logged as 0; only the
            // target group id identifies the record.
            _logger.AddErrorRecord(EventKind.DocumentCreatingError, [ex.Message], 0, 0, groupId);
            throw;
        }
    }

    public void LogPropertyEditing<T>(Action<IDocument, T, T> propertyEditingAction, IDocument document,
                                      string displayPropertyName, T? oldValue, T? newValue)
    {
        // The name and reference id are captured before the action runs, so the record reflects
        // the document as it was before the edit. An exception while reading them escapes without
        // an error record.
        var documentName = document.Name;
        var referenceId = GetReferenceId(document);

        try
        {
            // The action receives both values, and both also go into the record as strings; a null
            // value becomes a null parameter.
            propertyEditingAction(document, oldValue, newValue);
            _logger.AddEventRecord(EventKind.DocumentPropertyEditing,
                                   [displayPropertyName, documentName, oldValue?.ToString(), newValue?.ToString()],
                                   document.ObjectId, document.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentPropertyEditingError,
                                   [displayPropertyName, documentName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    public void LogPropertyEditingWithoutValues<T>(Action<IDocument, T, T> propertyEditingAction, IDocument document,
                                                   string displayPropertyName, T? oldValue, T? newValue)
    {
        // Same flow as LogPropertyEditing, but the record omits the old and new values. Only the
        // property display name, the document name and, on error, the exception message are
        // logged.
        var documentName = document.Name;
        var referenceId = GetReferenceId(document);

        try
        {
            propertyEditingAction(document, oldValue, newValue);
            _logger.AddEventRecord(EventKind.DocumentPropertyEditingWithoutValues, [displayPropertyName, documentName],
                                   document.ObjectId, document.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentPropertyEditingWithoutValuesError,
                                   [displayPropertyName, documentName, ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    public void LogDeleting(Action deletingAction, IDocument document)
    {
        // Name and group are read before deletion, while the document is still intact, so the
        // record can still describe it afterwards.
        var documentName = document.Name;
        var referenceId = GetReferenceId(document);

        try
        {
            deletingAction();
            _logger.AddEventRecord(EventKind.DocumentDeleting, [documentName],
                                   document.ObjectId, document.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentDeletingError, [documentName, ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    public void LogMoving(Action movingAction, IDocument document, string oldParentName, string newParentName)
    {
        // The parent names come from the caller. The reference id is computed before the move, so
        // it refers to the group that owned the document before the action ran.
        var documentName = document.Name;
        var referenceId = GetReferenceId(document);

        try
        {
            movingAction();
            _logger.AddEventRecord(EventKind.DocumentMoving, [documentName, oldParentName, newParentName],
                                   document.ObjectId, document.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentMovingError, [documentName, oldParentName, newParentName, ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    public IDocument LogCopying(Func<IDocument, IDocument> copyingFunc, IDocument document)
    {
        var documentName = document.Name;
        var referenceId = GetReferenceId(document);

        try
        {
            // On success, the record uses the copy's object and type ids with the source
            // document's group id, and logs both the source name and the copy name.
            var result = copyingFunc(document);
            _logger.AddEventRecord(EventKind.DocumentCopying, [documentName, result.Name],
                                   result.ObjectId, result.TypeId, referenceId);
            return result;
        }
        catch (Exception ex)
        {
            // On failure no copy exists, so the error record falls back to the source document's
            // ids.
            _logger.AddErrorRecord(EventKind.DocumentCopyingError, [documentName, ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    public void LogPropertyValueChanging(Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy?, IMeasureUnit?> changingAction,
                                         IDocument document, IPropertyQualifier propertyQualifier,
                                         IPropertyValueProxy? oldValue, IMeasureUnit? oldMeasureUnit,
                                         IPropertyValueProxy? newValue, IMeasureUnit? newMeasureUnit)
    {
        var objectName = document.Name;
        var referenceId = GetReferenceId(document);
        // The document is passed both as the property owner the action edits and as the object
        // being logged. The four document-specific event kinds tell the shared helper which
        // success, no-values and error kinds to write.
        PropertyOwnerLogger.LogPropertyValueChanging(changingAction, document, propertyQualifier, oldValue, oldMeasureUnit, newValue,
                                                     newMeasureUnit, referenceId, objectName,
                                                     document, [EventKind.DocumentPropertyValueChangingSingleValue,
                                                                EventKind.DocumentPropertyValueChangingMultipleValues,
                                                                EventKind.DocumentPropertyValueChangingWithoutValues,
                                                                EventKind.DocumentPropertyValueChangingError],
                                                     _logger, _ownConcept, false, _commonModelRegistry);
    }

    public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, IDocument document)
    {
        // Display strings are built before the try block, so they are still available to the error
        // record in the catch.
        var displayPropertyName = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
        var displayContractName = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _ownConcept);
        var referenceId = GetReferenceId(document);

        try
        {
            // The old value is snapshotted before the action. The measure unit is read once here
            // and used to format both the old and the new value.
            var oldValue = property.Value?.ToProxy();
            var measureUnit = property.MeasureUnit;
            var oldValuePart = PropertyOwnerLogger.FormatValuePart(oldValue, measureUnit, _commonModelRegistry);
            evaluatingAction();
            var newValue = property.Value?.ToProxy();
            var newValuePart = PropertyOwnerLogger.FormatValuePart(newValue, measureUnit, _commonModelRegistry);
            var documentName = document.Name;

            // If the evaluation leaves the value unchanged, nothing is logged. For example, 5
            // before and 5 after writes no record; null before and null after also writes none.
            if (Equals(oldValue, newValue))
                return;

            // Whether values may appear in the message is decided from the old value, or from the
            // new value when the old one is null. For example, an old value of null and a new
            // value of 5 tests 5. The result chooses between the five-parameter kind and the
            // three-parameter without-values kind.
            var (eventKind, parameters) = PropertyOwnerLogger.CanLogPropertyValue(oldValue ?? newValue)
                                              ? (EventKind.DocumentPropertyValueEvaluating,
                                                 new[]
                                                 {
                                                     displayContractName, displayPropertyName, documentName, oldValuePart,
                                                     newValuePart,
                                                 })
                                              : (EventKind.DocumentPropertyValueEvaluatingWithoutValues,
                                                 new[]
                                                 {
                                                     displayContractName, displayPropertyName, documentName,
                                                 });

            _logger.AddEventRecord(eventKind, parameters,
                                   document.ObjectId, document.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            var documentName = document.Name;
            _logger.AddErrorRecord(EventKind.ErrorDocumentPropertyValueEvaluating,
                                   [displayContractName, displayPropertyName, documentName, ex.Message],
                                   document.ObjectId, document.TypeId, referenceId);
            throw;
        }
    }

    private static Guid GetReferenceId(IDocument document)
    {
        // Every record's reference id is the id of the owning group's structure item. It is read
        // through OwnerGroup, so the document must already belong to a group when this is called.
        return document.OwnerGroup.StructureItemReference.Id;
    }

    public void LogSettingFormulaToProperty(
        Action<IPropertyOwner, IContractPropertySource, IFormula?> settingAction, IDocument document,
        IContractPropertySource contractPropertySource, IFormula? oldFormula, IFormula? newFormula)
    {
        var objectName = document.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        // A missing formula is logged as the literal text "<Null>" rather than as an empty
        // parameter.
        var oldFormulaPart = oldFormula?.Name ?? "<Null>";
        var newFormulaPart = newFormula?.Name ?? "<Null>";

        var objectId = document.ObjectId;
        var objectTypeId = document.TypeId;
        var documentId = GetReferenceId(document);

        try
        {
            // Only the new formula is handed to the action; the old formula appears only in the
            // log message.
            settingAction(document, contractPropertySource, newFormula);
            _logger.AddEventRecord(EventKind.DocumentSettingFormulaToProperty,
                                   [objectName, propertyName, contractName, oldFormulaPart, newFormulaPart],
                                   objectId, objectTypeId, documentId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentSettingFormulaToPropertyError,
                                   [objectName, propertyName, contractName, oldFormulaPart, newFormulaPart, ex.Message],
                                   objectId, objectTypeId, documentId);
            throw;
        }
    }

    public void LogSettingUsePropertyValueForEvaluationOfProperty(
        Action<IPropertyOwner, IContractPropertySource, bool> settingAction, IDocument document,
        IContractPropertySource contractPropertySource, bool oldUsePropertyValue, bool newUsePropertyValue)
    {
        var objectName = document.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;

        var objectId = document.ObjectId;
        var objectTypeId = document.TypeId;
        var documentId = GetReferenceId(document);

        // The booleans are converted to their standard text forms, "True" and "False", before the
        // action runs.
        var oldUsePropertyValuePart = oldUsePropertyValue.ToString();
        var newUsePropertyValuePart = newUsePropertyValue.ToString();

        try
        {
            settingAction(document, contractPropertySource, newUsePropertyValue);
            _logger.AddEventRecord(EventKind.DocumentSettingUsePropertyValue,
                                   [objectName, propertyName, contractName, oldUsePropertyValuePart, newUsePropertyValuePart],
                                   objectId, objectTypeId, documentId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.DocumentSettingUsePropertyValueError,
                                   [objectName, propertyName, contractName, oldUsePropertyValuePart, newUsePropertyValuePart,
                                    ex.Message],
                                   objectId, objectTypeId, documentId);
            throw;
        }
    }

    public IContractRealization? LogRealizingOwnContract(Func<IPropertyOwner, IContract, IContractRealization?> realizingFunc,
                                                         IDocument document, IContract contract)
    {
        var objectName = document.Name;
        var contractName = contract.Name;

        var objectId = document.ObjectId;
        var objectTypeId = document.TypeId;
        var objectReferenceId = GetReferenceId(document);

        try
        {
            // If the contract is already realized, the existing realization is returned without
            // calling realizingFunc and without writing any record.
            var contractRealization = document.GetContractRealization(contract);
            if (contractRealization != null)
                return contractRealization;

            var newContractRealization = realizingFunc(document, contract);
            // A null result from realizingFunc means nothing was realized, so null is returned and
            // no record is written.
            if (newContractRealization == null)
                return null;

            _logger.AddEventRecord(EventKind.DocumentContractRealizing, [objectName, contractName],
                                   objectId, objectTypeId, objectReferenceId);

            return newContractRealization;
        }
        catch (Exception ex)
        {
            // The error event kind is recorded through AddEventRecord, with the exception message
            // as the last parameter, and the exception is then rethrown.
            _logger.AddEventRecord(EventKind.DocumentContractRealizingError, [objectName, contractName, ex.Message],
                                   objectId, objectTypeId, objectReferenceId);
            throw;
        }
    }

    public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc,
                                          IDocument document, IContract contract)
    {
        var objectName = document.Name;
        var contractName = contract.Name;

        var objectId = document.ObjectId;
        var objectTypeId = document.TypeId;
        var objectReferenceId = GetReferenceId(document);

        try
        {
            var isRealized = derealizingFunc(document, contract);
            // A false result means the delegate did not derealize anything, so false is returned
            // and no record is written.
            if (!isRealized)
                return false;

            _logger.AddEventRecord(EventKind.DocumentContractDerealizing, [objectName, contractName],
                                   objectId, objectTypeId, objectReferenceId);
            return true;
        }
        catch (Exception ex)
        {
            _logger.AddEventRecord(EventKind.DocumentContractDerealizingError, [objectName, contractName, ex.Message],
                                   objectId, objectTypeId, objectReferenceId);
            throw;
        }
    }

    public void LogAddDynamicProperty(Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction, IDocument document,
                                      IContractPropertySource contractPropertySource)
    {
        var objectName = document.Name;
        // The property display name and contract name are captured before the action runs, so they
        // are available to both the success record and the error record.
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;

        var objectId = document.ObjectId;
        var objectTypeId = document.TypeId;
        var objectReferenceId = GetReferenceId(document);

        try
        {
            addDynamicPropertyAction(document, contractPropertySource);
            _logger.AddEventRecord(EventKind.DocumentAddingDynamicProperty, [objectName, propertyName, contractName],
                                   objectId, objectTypeId, objectReferenceId);
        }
        catch (Exception ex)
        {
            _logger.AddEventRecord(EventKind.DocumentAddingDynamicPropertyError,
                                   [objectName, propertyName, contractName, ex.Message],
                                   objectId, objectTypeId, objectReferenceId);
            throw;
        }
    }
}
