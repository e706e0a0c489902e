using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Wraps element factory table creation and deletion so each one writes an audit record after it
/// succeeds, or an error record before rethrowing. Records are keyed to the reference of the
/// factory's group, as for the factory itself.
/// </summary>
public class ElementFactoryTableLogger : ElementFactoryTablePartLogger
{
    public ElementFactoryTableLogger(EventLogger logger)
        : base(logger)
    {
    }

    public IElementFactoryTable LogCreating(Func<IElementFactoryTable> creatingFunc, IElementFactory elementFactory)
    {
        var referenceId = elementFactory.Group.DerivedReference.Id;
        var groupName = elementFactory.Group.Name;

        try
        {
            var elementFactoryTable = creatingFunc();
            _logger.AddEventRecord(EventKind.ElementFactoryTableCreating, [groupName, elementFactoryTable.Name],
                                   elementFactoryTable.ObjectId, elementFactoryTable.TypeId, referenceId);

            return elementFactoryTable;
        }
        catch (Exception ex)
        {
            // No table exists after a failed creation, so the object and type ids are zero.
            _logger.AddErrorRecord(EventKind.ElementFactoryTableCreatingError, [groupName, ex.Message],
                                   0, 0, referenceId);
            throw;
        }
    }

    public void LogDeleting(Action deletingAction, IElementFactoryTable elementFactoryTable)
    {
        LogDeleting(deletingAction, elementFactoryTable, elementFactoryTable,
                    EventKind.ElementFactoryTableDeleting, EventKind.ElementFactoryTableDeletingError);
    }
}
