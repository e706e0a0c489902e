using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Wraps element factory table row creation and deletion so each one writes an audit record after
/// it succeeds, or an error record before rethrowing. Records are keyed to the reference of the
/// factory's group, as for the factory and its tables.
/// </summary>
public class ElementFactoryTableRowLogger : ElementFactoryTablePartLogger
{
    public ElementFactoryTableRowLogger(EventLogger logger)
        : base(logger)
    {
    }

    public IElementFactoryTableRow LogCreating(Func<IElementFactoryTableRow> creatingFunc, IElementFactoryTable elementFactoryTable)
    {
        var group = elementFactoryTable.ElementFactory.Group;
        var referenceId = group.DerivedReference.Id;
        var groupName = group.Name;
        var tableName = elementFactoryTable.Name;

        try
        {
            var elementFactoryTableRow = creatingFunc();
            _logger.AddEventRecord(EventKind.ElementFactoryTableRowCreating, [groupName, tableName],
                                   elementFactoryTableRow.ObjectId, elementFactoryTableRow.TypeId, referenceId);

            return elementFactoryTableRow;
        }
        catch (Exception ex)
        {
            // No row exists after a failed creation, so the object and type ids are zero.
            _logger.AddErrorRecord(EventKind.ElementFactoryTableRowCreatingError, [groupName, tableName, ex.Message],
                                   0, 0, referenceId);
            throw;
        }
    }

    public void LogDeleting(Action deletingAction, IElementFactoryTableRow elementFactoryTableRow)
    {
        LogDeleting(deletingAction, elementFactoryTableRow.ElementFactoryTable, elementFactoryTableRow,
                    EventKind.ElementFactoryTableRowDeleting, EventKind.ElementFactoryTableRowDeletingError);
    }
}
