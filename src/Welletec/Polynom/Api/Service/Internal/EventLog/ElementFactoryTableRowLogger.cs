using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Wraps element factory table row creation and deletion so each one writes an audit record after
/// it succeeds, or an error record before rethrowing. Records are keyed to the reference of the
/// factory's group, as for the factory and its tables.
/// </summary>
public class ElementFactoryTableRowLogger
{
    private readonly EventLogger _logger;

    public ElementFactoryTableRowLogger(EventLogger logger)
    {
        _logger = logger;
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

    /// <summary>
    /// The names and the reference are read before the deletion, while the row still reaches its
    /// table and factory.
    /// </summary>
    public void LogDeleting(Action deletingAction, IElementFactoryTableRow elementFactoryTableRow)
    {
        var elementFactoryTable = elementFactoryTableRow.ElementFactoryTable;
        var group = elementFactoryTable.ElementFactory.Group;
        var referenceId = group.DerivedReference.Id;
        var groupName = group.Name;
        var tableName = elementFactoryTable.Name;

        try
        {
            deletingAction();
            _logger.AddEventRecord(EventKind.ElementFactoryTableRowDeleting, [groupName, tableName],
                                   elementFactoryTableRow.ObjectId, elementFactoryTableRow.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.ElementFactoryTableRowDeletingError, [groupName, tableName, ex.Message],
                                   elementFactoryTableRow.ObjectId, elementFactoryTableRow.TypeId, referenceId);
            throw;
        }
    }
}
