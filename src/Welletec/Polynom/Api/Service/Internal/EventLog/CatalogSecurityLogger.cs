/*
 * Writes audit records around security changes on a single element catalog: role rights, a role's
 * right level, and concept rights with their overrides and levels. Names and level text are read
 * from the catalog, role and concept before the action runs, and every record is keyed to the
 * catalog's ObjectId, TypeId and Reference.Id. Adding and removing a role right also write a
 * record before running the action, so those two produce an attempt record plus a success or error
 * record; the other methods write only after the action ends. AccessControlLogger routes ICatalog
 * objects here.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Wraps a security change of an element catalog so that the audit log records its outcome. Each
/// method runs the given action once and writes one success record or one error record. Any
/// exception reaches the caller unchanged.
/// </summary>
public class CatalogSecurityLogger
{
    /// <summary>
    /// The event log that all records of this class go to; it is handed in by the constructor, not
    /// created here.
    /// </summary>
    private readonly EventLogger _logger;

    public CatalogSecurityLogger(EventLogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// For example, adding a right for a role on a catalog yields AccessControlRightAdding, then
    /// AccessControlRightAdded on success or AccessControlRightAddingFailed with the exception
    /// message on failure, each with the role name first.
    /// </summary>
    public void LogRightAdding(Action action, ICatalog catalog, IRole role)
    {
        var catalogName = catalog.Name;
        var roleName = role.Name;
        // This record is written before the action, so the attempt is in the log even when the
        // action throws or never returns.
        _logger.AddEventRecord(EventKind.AccessControlRightAdding, [roleName, catalogName], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
        try
        {
            action();
            // Reference.Id is read again for this record, after the action has run.
            _logger.AddEventRecord(EventKind.AccessControlRightAdded, [roleName, catalogName], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.AccessControlRightAddingFailed, [roleName, catalogName, ex.Message], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
            throw;
        }
    }

    /// <summary>
    /// Follows the same three-record pattern as LogRightAdding, with the removing event kinds.
    /// </summary>
    public void LogRightRemoving(Action action, ICatalog catalog, IRole role)
    {
        var catalogName = catalog.Name;
        var roleName = role.Name;
        _logger.AddEventRecord(EventKind.AccessControlRightRemoving, [roleName, catalogName], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
        try
        {
            action();
            _logger.AddEventRecord(EventKind.AccessControlRightRemoved, [roleName, catalogName], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.AccessControlRightRemovingFailed, [roleName, catalogName, ex.Message], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
            throw;
        }
    }

    public void LogRightSetting(Action action, ICatalog catalog, IRole role, RightLevel rightLevel)
    {
        var catalogName = catalog.Name;
        var roleName = role.Name;
        // The display text is computed before the action, so a level outside the known four still
        // yields its ToString() text in either record.
        var rightLevelName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
        try
        {
            action();
            _logger.AddEventRecord(EventKind.AccessControlRightSetting, [roleName, rightLevelName, catalogName], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.AccessControlRightSettingFailed, [roleName, rightLevelName, catalogName, ex.Message], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
            throw;
        }
    }

    public void LogConceptRightAdded(Action action, ICatalog elementCatalog, IConcept concept)
    {
        var catalogName = elementCatalog.Name;
        var conceptName = concept.Name;
        try
        {
            action();
            _logger.AddEventRecord(EventKind.AccessControlConceptRightAdded, [catalogName, conceptName], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
        }
        catch (Exception ex)
        {
            // The error record lists the concept before the catalog, the reverse of the success
            // record's order.
            _logger.AddErrorRecord(EventKind.AccessControlConceptRightAddingFailed, [conceptName, catalogName, ex.Message], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
            throw;
        }
    }

    /// <summary>
    /// Mirrors LogConceptRightAdded with the removed event kinds.
    /// </summary>
    public void LogConceptRightRemoved(Action action, ICatalog elementCatalog, IConcept concept)
    {
        var catalogName = elementCatalog.Name;
        var conceptName = concept.Name;
        try
        {
            action();
            _logger.AddEventRecord(EventKind.AccessControlConceptRightRemoved, [catalogName, conceptName], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
        }
        catch (Exception ex)
        {
            // The concept comes first here as well, unlike the removed record above.
            _logger.AddErrorRecord(EventKind.AccessControlConceptRightRemovingFailed, [conceptName, catalogName, ex.Message], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
            throw;
        }
    }

    /// <summary>
    /// newValue selects both event kinds: true gives OverridingAllowed or OverridingAllowingFailed,
    /// false gives OverridingDenied or OverridingDenyingFailed.
    /// </summary>
    public void LogConceptRightOverriding(Action action, ICatalog elementCatalog, IConcept concept, IRole role, bool newValue)
    {
        var catalogName = elementCatalog.Name;
        var conceptName = concept.Name;
        var roleName = role.Name;
        try
        {
            action();
            _logger.AddEventRecord(newValue ? EventKind.AccessControlConceptRightOverridingAllowed : EventKind.AccessControlConceptRightOverridingDenied, [roleName, conceptName, catalogName], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(newValue ? EventKind.AccessControlConceptRightOverridingAllowingFailed : EventKind.AccessControlConceptRightOverridingDenyingFailed, [roleName, conceptName, catalogName, ex.Message], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
            throw;
        }
    }

    public void LogConceptRightSetting(Action action, ICatalog elementCatalog, IConcept concept, IRole role, RightLevel rightLevel)
    {
        var catalogName = elementCatalog.Name;
        var conceptName = concept.Name;
        var roleName = role.Name;
        // Both records list role, level, concept and catalog in that order; the error record adds
        // the message last.
        var rightLevelName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
        try
        {
            action();
            _logger.AddEventRecord(EventKind.AccessControlConceptRightSetting, [roleName, rightLevelName, conceptName, catalogName], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.AccessControlConceptRightSettingFailed, [roleName, rightLevelName, conceptName, catalogName, ex.Message], elementCatalog.ObjectId, elementCatalog.TypeId, elementCatalog.Reference.Id);
            throw;
        }
    }
}
