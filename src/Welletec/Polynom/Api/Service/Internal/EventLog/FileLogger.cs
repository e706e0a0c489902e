/*
 * Wraps operations on files so that each one leaves an entry in the event log. Most public methods
 * receive the real work as a delegate and read the names and identifiers they need from the file.
 * They then run the delegate inside a try block and, on success, write an event record through the
 * shared EventLogger. On an exception they write a record carrying the exception message and
 * rethrow, so callers still see the failure. Records are tied to a catalog reference found by
 * GetReferenceId, and property-value formatting is shared with PropertyOwnerLogger, which receives
 * this instance's concept and registry.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

public class FileLogger
{
    /// <summary>
    /// Receives every success and error record written here, and is also handed to
    /// PropertyOwnerLogger in LogPropertyValueChanging.
    /// </summary>
    private readonly EventLogger _logger;
    /// <summary>
    /// Concept passed to PropertyOwnerLogger when it formats the contract part of a property's
    /// record.
    /// </summary>
    private readonly IConcept _ownConcept;
    /// <summary>
    /// Registry that PropertyOwnerLogger uses to format property values together with their measure
    /// units.
    /// </summary>
    private readonly ICommonModelRegistry _commonModelRegistry;

    /// <summary>
    /// Stores the three collaborators; the constructor itself calls nothing on them.
    /// </summary>
    public FileLogger(
        EventLogger logger,
        IConcept ownConcept,
        ICommonModelRegistry commonModelRegistry)
    {
        _logger = logger;
        _ownConcept = ownConcept;
        _commonModelRegistry = commonModelRegistry;
    }

    /// <summary>
    /// Runs the factory, then logs the name and identifiers read from the returned file. A null
    /// reference yields Guid.Empty as the reference id. When the factory throws, no file object
    /// exists, so the error record carries only the message and the reference id, with no object or
    /// type id.
    /// </summary>
    public IFile LogCreating(
        Func<IFile> creatingFunc,
        IReference reference)
    {
        try
        {
            var newFile = creatingFunc();
            _logger.AddEventRecord(
                EventKind.FileAdding,
                [newFile.Name],
                newFile.ObjectId,
                newFile.TypeId,
                referenceId: reference?.Id ?? Guid.Empty);
            return newFile;
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFileAdding,
                [e.Message],
                referenceId: reference?.Id ?? Guid.Empty);
            throw;
        }
    }

    /// <summary>
    /// Applies a property edit and logs both values as strings, and a null old or new value becomes
    /// a null entry in the record's arguments rather than text. The file name and reference id are
    /// read before the edit runs, so the record shows the name the file had before the delegate
    /// ran.
    /// </summary>
    public void LogPropertyEditing<T>(
        Action<IFile, T, T> propertyEditingAction,
        IFile file,
        string displayPropertyName,
        T? oldValue,
        T? newValue)
    {
        var fileName = file.Name;
        var referenceId = GetReferenceId(file);
        try
        {
            propertyEditingAction(file, oldValue, newValue);
            _logger.AddEventRecord(
                EventKind.FilePropertyEditing,
                [displayPropertyName, fileName, oldValue?.ToString(), newValue?.ToString()],
                file.ObjectId,
                file.TypeId,
                referenceId: referenceId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFilePropertyEditing,
                [displayPropertyName, fileName, oldValue?.ToString(), newValue?.ToString(), e.Message],
                file.ObjectId,
                file.TypeId,
                referenceId: referenceId);
            throw;
        }
    }

    /// <summary>
    /// Same flow as LogPropertyEditing, but the values reach only the delegate, never the record,
    /// which holds just the property's display name and the file name.
    /// </summary>
    public void LogPropertyEditingWithoutValues<T>(
        Action<IFile, T, T> propertyEditingAction,
        IFile file,
        string displayPropertyName,
        T? oldValue,
        T? newValue)
    {
        var fileName = file.Name;
        var referenceId = GetReferenceId(file);
        try
        {
            propertyEditingAction(file, oldValue, newValue);
            _logger.AddEventRecord(
                EventKind.FilePropertyEditingWithoutValues,
                [displayPropertyName, fileName],
                file.ObjectId,
                file.TypeId,
                referenceId: referenceId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFilePropertyEditingWithoutValues,
                [displayPropertyName, fileName, e.Message],
                file.ObjectId,
                file.TypeId,
                referenceId: referenceId);
            throw;
        }
    }

    /// <summary>
    /// Name and reference id are read before the delegate runs, so both the success record and the
    /// error record describe the file as it was before deletion was attempted.
    /// </summary>
    public void LogDeleting(Action deletingAction, IFile file)
    {
        var fileName = file.Name;
        var referenceId = GetReferenceId(file);

        try
        {
            deletingAction();

            _logger.AddEventRecord(
                EventKind.FileDeleting,
                [fileName],
                file.ObjectId, file.TypeId,
                referenceId: referenceId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFileDeleting,
                [fileName, e.Message],
                file.ObjectId, file.TypeId,
                referenceId: referenceId);
            throw;
        }
    }

    /// <summary>
    /// Forwards everything to PropertyOwnerLogger, adding this file's name and reference id, the
    /// four file-specific event kinds and this instance's logger, concept and registry.
    /// </summary>
    public void LogPropertyValueChanging(
        Action<IPropertyValueOwner, IPropertyQualifier?, IPropertyValueProxy?, IMeasureUnit?> changingAction,
        IFile file,
        IPropertyQualifier propertyQualifier,
        IPropertyValueProxy? oldValue,
        IMeasureUnit? oldMeasureUnit,
        IPropertyValueProxy? newValue,
        IMeasureUnit? newMeasureUnit)
    {
        var fileName = file.Name;
        var referenceId = GetReferenceId(file);

        // Value formatting and the choice among the four kinds are left to the shared
        // property-owner logger. The file is passed both as the value owner and as the logged
        // object. The kinds are listed in the order success, error, success without values, error
        // without values.
        PropertyOwnerLogger.LogPropertyValueChanging(
            changingAction,
            file,
            propertyQualifier,
            oldValue,
            oldMeasureUnit,
            newValue,
            newMeasureUnit,
            referenceId,
            fileName,
            file,
            [
                EventKind.FilePropertyValueChanging,
                EventKind.ErrorInFilePropertyValueChanging,
                EventKind.FilePropertyValueChangingWithoutValues,
                EventKind.ErrorInFilePropertyValueChangingWithoutValues
            ],
            _logger,
            _ownConcept,
            true,
            _commonModelRegistry);
    }

    /// <summary>
    /// Records the effect of re-evaluating a property. The value is converted to a proxy before and
    /// after the delegate runs, and nothing is logged when the two proxies are equal. The measure
    /// unit is read once beforehand and used to format both values.
    /// </summary>
    public void LogPropertyValueEvaluating(
        Action evaluatingAction,
        IConceptualProperty property, 
        IFile file)
    {
        // The contract and display-name parts are built outside the try block, so an exception
        // while formatting them reaches the caller without an error record.
        var contractPart = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _ownConcept);
        var qualifierPart = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
        var referenceId = GetReferenceId(file);

        try
        {
            var oldValueProxy = property.Value?.ToProxy();
            var measureUnit = property.MeasureUnit;
            var oldValuePart = PropertyOwnerLogger.FormatValuePart(oldValueProxy, measureUnit, _commonModelRegistry);

            evaluatingAction();

            var newValueProxy = property.Value?.ToProxy();
            var newValuePart = PropertyOwnerLogger.FormatValuePart(newValueProxy, measureUnit, _commonModelRegistry);
            var fileName = file.Name;

            // The static object.Equals treats two nulls as equal, so a property that had no value
            // and still has none leaves no record; in other cases equality is decided by the proxy
            // type.
            if (Equals(oldValueProxy, newValueProxy))
            {
                return;
            }

            // Loggability is judged on the old proxy, or on the new one when the old one is null.
            // For example, with an old value of null and a new value set, only the new value is
            // checked. If that value cannot be logged, the record leaves out both value parts.
            var logKind = PropertyOwnerLogger.CanLogPropertyValue(oldValueProxy ?? newValueProxy) 
                ? EventKind.FilePropertyValueEvaluating
                 : EventKind.FilePropertyValueEvaluatingWithoutValues;

            var eventArgs = logKind == EventKind.FilePropertyValueEvaluating
                ? new[] { qualifierPart, contractPart, fileName, oldValuePart, newValuePart }
                : new[] { qualifierPart, contractPart, fileName };
            
            _logger.AddEventRecord(logKind, eventArgs, file.ObjectId, file.TypeId, referenceId);
        }
        catch (Exception e)
        {
            // Read again here because the fileName declared in the try block is out of scope in
            // the catch.
            var fileName = file.Name;

            _logger.AddErrorRecord(
                EventKind.ErrorInFilePropertyValueEvaluating,
                [qualifierPart, contractPart, fileName, e.Message], 
                file.ObjectId, 
                file.TypeId, 
                referenceId);
            throw;
        }
    }

    /// <summary>
    /// A file whose FilesOwner is a document yields the Id of the reference on the catalog that
    /// owns the document's group; a file held by any other owner yields Guid.Empty. Every caller
    /// invokes this before its try block, so an exception from this chain reaches the caller
    /// without an error record.
    /// </summary>
    private Guid GetReferenceId(IFile file)
    {
        return file.FilesOwner is IDocument document
                   ? document.OwnerGroup.ParentCatalog.Reference.Id
                   : Guid.Empty;
    }

    /// <summary>
    /// Logs a formula change on a contract property. Only the new formula reaches the delegate, and
    /// the old one is used solely for the record. A null formula on either side is written as the
    /// literal &lt;Null&gt;. All record values are gathered before the delegate runs, so both
    /// outcomes describe the state the change started from.
    /// </summary>
    public void LogSettingFormulaToProperty(
         Action<IPropertyOwner, IContractPropertySource, IFormula?> settingAction,
         IFile file,
         IContractPropertySource contractPropertySource,
         IFormula oldFormula,
         IFormula? newFormula)
    {
        var fileName = file.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        var oldFormulaName = oldFormula?.Name ?? "<Null>";
        var newFormulaName = newFormula?.Name ?? "<Null>";
        var objectId = file.ObjectId;
        var typeId = file.TypeId;
        var referenceId = GetReferenceId(file);

        try
        {
            settingAction(file, contractPropertySource, newFormula);
            _logger.AddEventRecord(
                EventKind.FileSettingFormulaToProperty,
                [
                    fileName,
                    propertyName,
                    contractName,
                    oldFormulaName,
                    newFormulaName      
                ],
                objectId,
                typeId,
                referenceId: referenceId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFileSettingFormulaToProperty,
                [
                    fileName,
                    propertyName,
                    contractName,
                    oldFormulaName,
                    newFormulaName,
                    e.Message
               ],
                objectId,
                typeId,
                referenceId: referenceId);
            throw;
        }
    }

    /// <summary>
    /// The flags are logged through bool.ToString, so the record reads True or False. As with
    /// formulas, only the new flag is handed to the delegate, and the old one appears only in the
    /// record.
    /// </summary>
    public void LogSettingUsePropertyValueForEvaluationOfProperty(
        Action<IPropertyOwner, IContractPropertySource, bool> settingAction,
        IFile file,
        IContractPropertySource contractPropertySource,
        bool oldUsePropertyValue,
        bool newUsePropertyValue)
    {
        var fileName = file.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        var oldUsePropertyValueString = oldUsePropertyValue.ToString();
        var newUsePropertyValueString = newUsePropertyValue.ToString();
        var objectId = file.ObjectId;
        var typeId = file.TypeId;
        var referenceId = GetReferenceId(file);

        try
        {
            settingAction(file, contractPropertySource, newUsePropertyValue);
            _logger.AddEventRecord(
                EventKind.FileSettingUsePropertyValueForEvaluationOfProperty,
                [
                    fileName,
                    propertyName,
                    contractName,
                    oldUsePropertyValueString,
                    newUsePropertyValueString
                ],
                objectId,
                typeId,
                referenceId: referenceId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(
                EventKind.ErrorInFileSettingUsePropertyValueForEvaluationOfProperty,
                [
                    fileName,
                    propertyName,
                    contractName,
                    oldUsePropertyValueString,
                    newUsePropertyValueString,
                    e.Message
               ],
                objectId,
                typeId,
                referenceId: referenceId);
            throw;
        }
    }

    /// <summary>
    /// An existing realization of the contract on the file is returned without calling the delegate
    /// or logging anything. The delegate runs only when none exists, and a null result from it is
    /// returned with no record, so an entry appears only when the delegate produced a new
    /// realization.
    /// </summary>
    public IContractRealization? LogRealizingOwnContract(
        Func<IPropertyOwner, IContract, IContractRealization?> realizingFunc,
        IFile file,
        IContract contract)
    {
        var fileName = file.Name;
        var contractName = contract.Name;
        var objectId = file.ObjectId;
        var typeId = file.TypeId;
        var referenceId = GetReferenceId(file);

        try
        {
            var realization = file.GetContractRealization(contract);
            if (realization != null)
            {
                return realization;
            }

            var newRealization = realizingFunc(file, contract);
            if (newRealization == null)
            {
                return null;
            }

            _logger.AddEventRecord(
                EventKind.FileRealizingOwnContract,
                [fileName, contractName],
                objectId,
                typeId,
                referenceId);
            return newRealization;
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(
                EventKind.ErrorInFileRealizingOwnContract,
                [fileName, contractName, e.Message],
                objectId,
                typeId,
                referenceId);
            throw;
        }
    }

    /// <summary>
    /// A false result from the delegate is returned without a record; only a true result is logged
    /// before it is returned.
    /// </summary>
    public bool LogDerealizingOwnContract(
        Func<IPropertyOwner, IContract, bool> derealizingFunc,
        IFile file,
        IContract contract)
    {
        var fileName = file.Name;
        var contractName = contract.Name;
        var objectId = file.ObjectId;
        var typeId = file.TypeId;
        var referenceId = GetReferenceId(file);

        try
        {
            if (!derealizingFunc(file, contract))
            {
                return false;
            }

            _logger.AddEventRecord(
                EventKind.FileDerealizingOwnContract,
                [fileName, contractName],
                objectId,
                typeId,
                referenceId);
            return true;
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(
                EventKind.ErrorInFileDerealizingOwnContract,
                [fileName, contractName, e.Message],
                objectId,
                typeId,
                referenceId);
            throw;
        }
    }

    /// <summary>
    /// The file name, the property's display name and the owning contract's name are read before
    /// the delegate runs, so the error record can still name them if the addition throws.
    /// </summary>
    public void LogAddDynamicProperty(
        Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction,
        IFile file,
        IContractPropertySource contractPropertySource)
    {
        var fileName = file.Name;
        var propertyName = contractPropertySource.DisplayName;
        var contractName = contractPropertySource.Contract.Name;
        var objectId = file.ObjectId;
        var typeId = file.TypeId;
        var referenceId = GetReferenceId(file);

        try
        {
            addDynamicPropertyAction(file, contractPropertySource);
            _logger.AddEventRecord(
                EventKind.FileAddingDynamicProperty,
                [fileName, propertyName, contractName],
                objectId,
                typeId,
                referenceId);
        }
        catch (Exception e)
        {
            _logger.AddEventRecord(
                EventKind.ErrorInFileAddingDynamicProperty,
                [fileName, propertyName, contractName, e.Message],
                objectId,
                typeId,
                referenceId);
            throw;
        }
    }
}
