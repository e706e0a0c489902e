/*
 * Wraps the creation and deletion of element factories with event-log records. Each wrapper runs
 * the caller's delegate and adds an event record on success. On failure it adds an error record
 * and rethrows. The reference id on every record is the id of the group's DerivedReference, and
 * the logged text parameter is the group name.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

public class ElementFactoryLogger
{
    private readonly EventLogger _logger;

    public ElementFactoryLogger(EventLogger logger)
    {
        _logger = logger;
    }

    public IElementFactory LogCreating(Func<IElementFactory> creatingFunc, IGroup group)
    {
        // The group's id and name are read before the factory exists, so an error record can still
        // identify where creation was attempted.
        var groupId = group.DerivedReference.Id;
        var groupName = group.Name;

        try
        {
            var elementFactory = creatingFunc();
            _logger.AddEventRecord(EventKind.ElementFactoryCreating, [groupName],
                                   elementFactory.ObjectId, elementFactory.TypeId, groupId);

            return elementFactory;
        }
        catch (Exception ex)
        {
            // Creation failed and no factory exists, so the object id and type id are logged as 0.
            _logger.AddErrorRecord(EventKind.ElementFactoryCreatingError, [groupName, ex.Message],
                                   0, 0, groupId);
            throw;
        }
    }

    public void LogDeleting(Action deletingAction, IElementFactory elementFactory)
    {
        var referenceId = GetReferenceId(elementFactory);
        // The group name is read before deletion, so the record can still name the group
        // afterwards. The factory's ids are read again after the action.
        var groupName = elementFactory.Group.Name;

        try
        {
            deletingAction();
            _logger.AddEventRecord(EventKind.ElementFactoryDeleting, [groupName],
                                   elementFactory.ObjectId, elementFactory.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.ElementFactoryDeletingError, [groupName, ex.Message],
                                   elementFactory.ObjectId, elementFactory.TypeId, referenceId);
            throw;
        }
    }

    private Guid GetReferenceId(IElementFactory elementFactory)
    {
        // This path requires the factory to have a Group; it is used both for the reference id
        // and, in LogDeleting, for the group name.
        return elementFactory.Group.DerivedReference.Id;
    }
}
