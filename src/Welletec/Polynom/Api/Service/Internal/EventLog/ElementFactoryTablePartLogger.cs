using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// The shared part of the element factory table and table row loggers. Records are keyed to the
/// reference of the factory's group, as for the factory itself, and name the group and the table.
/// </summary>
public abstract class ElementFactoryTablePartLogger
{
    protected readonly EventLogger _logger;

    protected ElementFactoryTablePartLogger(EventLogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// The names and the reference are read before the deletion, while the deleted object still
    /// reaches its table and factory. The records carry the ids of the deleted object.
    /// </summary>
    protected void LogDeleting(Action deletingAction, IElementFactoryTable elementFactoryTable, IIdentificable deletedObject,
                               EventKind eventKind, EventKind errorEventKind)
    {
        var group = elementFactoryTable.ElementFactory.Group;
        var referenceId = group.DerivedReference.Id;
        var groupName = group.Name;
        var tableName = elementFactoryTable.Name;

        try
        {
            deletingAction();
            _logger.AddEventRecord(eventKind, [groupName, tableName],
                                   deletedObject.ObjectId, deletedObject.TypeId, referenceId);
        }
        catch (Exception ex)
        {
            _logger.AddErrorRecord(errorEventKind, [groupName, tableName, ex.Message],
                                   deletedObject.ObjectId, deletedObject.TypeId, referenceId);
            throw;
        }
    }
}
