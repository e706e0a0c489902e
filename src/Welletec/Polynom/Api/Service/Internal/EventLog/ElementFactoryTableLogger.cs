using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Wraps element factory table creation and deletion so each one writes an audit record after it
/// succeeds, or an error record before rethrowing. Records are keyed to the reference of the
/// factory's group, as for the factory itself.
/// </summary>
public class ElementFactoryTableLogger
{
    private readonly EventLogger _logger;

    public ElementFactoryTableLogger(EventLogger logger)
    {
        _logger = logger;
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

    /// <summary>
    /// The names and the reference are read before the deletion, while the table still reaches
    /// its factory.
    /// </summary>
    public void LogDeleting(Action deletingAction, IElementFactoryTable elementFactoryTable)
    {
        var group = elementFactoryTable.ElementFactory.Group;
        var referenceId = group.DerivedReference.Id;
        var groupName = group.Name;
        var tableName = elementFactoryTable.Name;

        try
        {
            deletingAction();
            _logger.AddEventRecord(EventKind.ElementFactoryTableDeleting, [groupName, tableName],
                                   elementFactoryTable.ObjectId, elementFactoryTable.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(EventKind.ElementFactoryTableDeletingError, [groupName, tableName, ex.Message],
                                   elementFactoryTable.ObjectId, elementFactoryTable.TypeId, referenceId);
            throw;
        }
    }
}
