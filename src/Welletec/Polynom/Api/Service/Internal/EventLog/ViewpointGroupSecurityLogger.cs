/*
 * Records security changes on a viewpoint group in the event log, noting whether each change
 * succeeded or failed. Each public method first reads names and the parent catalog id from its
 * arguments. It then runs the caller's action. Next it writes a success record through the shared
 * EventLogger, or, if anything throws, writes an error record ending with the exception message
 * and rethrows. Because the values are read before the action runs, records show the state before
 * the change.
 */
using System;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;
public class ViewpointGroupSecurityLogger
{
    /// <summary>
    /// The single logger shared by every method, set once in the constructor.
    /// </summary>
    private readonly EventLogger _logger;
    public ViewpointGroupSecurityLogger(EventLogger logger) => _logger = logger;
    public void LogRightSetting(Action action, IViewpointGroup group, IRole role, RightLevel rightLevel)
    {
        var groupName = group.Name;
        var roleName = role.Name;
        // The last record id is the parent catalog's id; the group's own ObjectId and TypeId are
        // passed separately.
        var catalogId = group.ParentCatalog.Reference.Id;
        // This runs outside the try. If it throws, the action never runs and no record is written.
        var levelName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
        try
        {
            // A null action throws NullReferenceException here, inside the try. That produces an
            // error record and a rethrow.
            action.Invoke();
            // This is reached only after the action returns. If AddEventRecord itself throws, the
            // catch also writes an error record, although the change did happen.
            _logger.AddEventRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewRightLevelChanged, new[] { roleName, levelName, groupName },
                group.ObjectId, group.TypeId, catalogId);
        }
        catch (Exception e)
        {
            _logger.AddErrorRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewRightLevelChangeError, new[] { roleName, levelName, groupName, e.Message },
                group.ObjectId, group.TypeId, catalogId);
            // A bare throw keeps the original stack trace, so the caller still sees the failure
            // after it is logged.
            throw;
        }
    }

    /// <summary>
    /// Logs granting or revoking an overridden right of a role on the group, chosen by newValue.
    /// </summary>
    public void LogRightOverriding(Action action, IViewpointGroup viewpointGroup, IRole role, bool newValue)
    {
        var viewpointGroupName = viewpointGroup.Name;
        var roleName = role.Name;
        // Despite its name, this holds the parent catalog's id, the same value as catalogId in
        // LogRightSetting.
        var viewpointGroupId = viewpointGroup.ParentCatalog.Reference.Id;
        try
        {
            action.Invoke();
            // newValue picks the kind: true gives ViewOverridenRightGranted, false gives
            // ViewOverridenRightRevoked. The arguments are role name, then group name.
            _logger.AddEventRecord(newValue ? Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewOverridenRightGranted : Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewOverridenRightRevoked, new[] { roleName, viewpointGroupName },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
        }
        catch (Exception e)
        {
            // Same choice for failures. True gives ViewGrantOverridingRightError, with the
            // exception message appended as the third argument.
            _logger.AddErrorRecord(newValue ? Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewGrantOverridingRightError : Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewRevokeOverridingRightError, new[] { roleName, viewpointGroupName, e.Message },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
            throw;
        }
    }

    public void LogConceptRightAdded(Action action, IViewpointGroup viewpointGroup, IConcept concept)
    {
        var parentViewpointGroupName = viewpointGroup.Name;
        var conceptName = concept.Name;
        var viewpointGroupId = viewpointGroup.ParentCatalog.Reference.Id;
        try
        {
            action.Invoke();
            _logger.AddEventRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.AddViewViewpointGroupConceptRight, new[] { parentViewpointGroupName, conceptName },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
        }
        catch (Exception e)
        {
            // The error arguments put the concept name before the group name, while the success
            // record puts the group first. Message templates must match these positions.
            _logger.AddErrorRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.AddViewViewpointGroupConceptRightError, new[] { conceptName, parentViewpointGroupName, e.Message },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
            throw;
        }
    }

    public void LogConceptRightRemoved(Action action, IViewpointGroup viewpointGroup, IConcept concept)
    {
        var parentViewpointGroupName = viewpointGroup.Name;
        var conceptName = concept.Name;
        var viewpointGroupId = viewpointGroup.ParentCatalog.Reference.Id;
        try
        {
            action.Invoke();
            _logger.AddEventRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.RemoveViewViewpointGroupConceptRight, new[] { parentViewpointGroupName, conceptName },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
        }
        catch (Exception e)
        {
            // As in LogConceptRightAdded, the concept name comes first here, reversing the success
            // record's order.
            _logger.AddErrorRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.RemoveViewViewpointGroupConceptRightError, new[] { conceptName, parentViewpointGroupName, e.Message },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
            throw;
        }
    }

    public void LogConceptRightOverriding(Action action, IViewpointGroup viewpointGroup, IConcept concept, IRole role, bool newValue)
    {
        var viewpointGroupName = viewpointGroup.Name;
        var conceptName = concept.Name;
        var roleName = role.Name;
        var viewpointGroupId = viewpointGroup.ParentCatalog.Reference.Id;
        try
        {
            action.Invoke();
            // True gives the Granted kind, false the Revoked kind. The arguments are role,
            // concept, group.
            _logger.AddEventRecord(newValue ? Wrapper.EventLogRecords.Extensions.Model.EventKind.OverriddenViewViewpointGroupConceptRightGranted : Wrapper.EventLogRecords.Extensions.Model.EventKind.OverriddenViewViewpointGroupConceptRightRevoked, new[] { roleName, conceptName, viewpointGroupName },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
        }
        catch (Exception e)
        {
            // True gives the GrantingError kind, false the RevocationError kind. The message is
            // the fourth argument.
            _logger.AddErrorRecord(newValue ? Wrapper.EventLogRecords.Extensions.Model.EventKind.OverrideViewViewpointGroupConceptRightGrantingError : Wrapper.EventLogRecords.Extensions.Model.EventKind.OverrideViewViewpointGroupConceptRightRevocationError, new[] { roleName, conceptName, viewpointGroupName, e.Message },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
            throw;
        }
    }

    public void LogConceptRightSetting(Action action, IViewpointGroup viewpointGroup, IConcept concept, IRole role, RightLevel rightLevel)
    {
        var viewpointGroupName = viewpointGroup.Name;
        var conceptName = concept.Name;
        var roleName = role.Name;
        var viewpointGroupId = viewpointGroup.ParentCatalog.Reference.Id;
        // Computed before the try, as in LogRightSetting, so the same name appears in both success
        // and error records.
        var levelName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
        try
        {
            action.Invoke();
            // Four positional arguments: role, level name, concept, group. For example, role
            // "Editors" set to a level is logged with that order kept.
            _logger.AddEventRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewViewpointGroupConceptRightLevelChanged, new[] { roleName, levelName, conceptName, viewpointGroupName },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
        }
        catch (Exception e)
        {
            // The same four arguments plus the exception message as the fifth, followed by the
            // rethrow.
            _logger.AddErrorRecord(Wrapper.EventLogRecords.Extensions.Model.EventKind.ViewViewpointGroupConceptRightLevelChangeError, new[] { roleName, levelName, conceptName, viewpointGroupName, e.Message },
                viewpointGroup.ObjectId, viewpointGroup.TypeId, viewpointGroupId);
            throw;
        }
    }
}
