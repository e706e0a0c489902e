/*
 * Wraps creation and deletion of a viewpoint factory table so each outcome is written to the event
 * log. Creation takes a function that returns the new table, which lets the table's ObjectId and
 * TypeId be logged and the table handed back to the caller. Deletion takes an action and an
 * existing table. Both paths use the group name as the only record argument, and take the
 * reference id from the group's parent catalog, reached through the element factory chain. A
 * failure writes an error record with the exception message and is rethrown.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class ViewpointFactoryTableLogger
    {
        private readonly EventLogger _logger;

        public ViewpointFactoryTableLogger(EventLogger logger)
        {
            _logger = logger;
        }

        public IViewpointFactoryTable LogCreating(Func<IViewpointFactoryTable> creatingFunc, IElementFactoryTableRow elementFactoryTableRow)
        {
            // Creation and deletion both take the reference from the parent catalog.
            var referenceId = elementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.ParentCatalog
                .Reference.Id;
            // Despite its name, this local holds the group's Name, not the parent catalog's.
            var catalog = elementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.Name;
            try
            {
                var viewpointFactoryTable = creatingFunc();
                // The record uses the ids of the newly created table. These exist only after
                // creatingFunc returns.
                _logger.AddEventRecord( EventKind.ViewpointFactoryTableCreated, new[] { catalog }, viewpointFactoryTable.ObjectId, viewpointFactoryTable.TypeId,  referenceId);
                return viewpointFactoryTable;
            }
            catch (Exception ex)
            {
                // No table exists when creation fails, so 0 is written for both the object id and
                // the type id.
                _logger.AddErrorRecord( EventKind.AddViewpointFactoryTableError, new[] { catalog, ex.Message },  0, 0,  referenceId);
                throw;
            }
        }

        public void LogDeleting(Action deletingAction, IViewpointFactoryTable viewpointFactoryTable)
        {
            // This starts from the table's own ElementFactoryTableRow rather than from a row
            // argument, but reaches the same parent catalog reference as LogCreating.
            var referenceId = GetReferenceId(viewpointFactoryTable); 
            var catalog = viewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.Name;
            try
            {
                deletingAction();
                _logger.AddEventRecord( EventKind.ViewpointFactoryTableDelete, new[] { catalog }, viewpointFactoryTable.ObjectId, viewpointFactoryTable.TypeId,  referenceId);
            }
            catch (Exception ex)
            {
                // Unlike a failed creation, a failed deletion still has the table, so its real ids
                // are recorded.
                _logger.AddErrorRecord( EventKind.ViewpointFactoryTableDeleteError, new[] { catalog, ex.Message }, viewpointFactoryTable.ObjectId, viewpointFactoryTable.TypeId,  referenceId);
                throw;
            }
        }

        private Guid GetReferenceId(IViewpointFactoryTable viewpointFactoryTable)
        {
            return viewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.ParentCatalog
                .Reference.Id;
        }
    }
}
