/*
 * Wraps creation and deletion of a viewpoint factory table row so each outcome is written to the
 * event log. The navigation goes one level deeper than for tables: it passes from the row to its
 * viewpoint factory table, then through the element factory table row and element factory to the
 * group. The group name is the record argument, and the group's parent catalog supplies the
 * reference id. Creation returns the new row after logging its ObjectId and TypeId. A failure
 * writes an error record with the exception message and rethrows.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class ViewpointFactoryTableRowLogger
    {
        private readonly EventLogger _logger;

        public ViewpointFactoryTableRowLogger(EventLogger logger)
        {
            _logger = logger;
        }

        public IViewpointFactoryTableRow LogCreating(Func<IViewpointFactoryTableRow> creatingFunc, IViewpointFactoryTable viewpointFactoryTable)
        {
            // The reference id and group name are read before creatingFunc runs, so a failed
            // creation can still be logged with them.
            var referenceId = viewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.ParentCatalog
                .Reference.Id;
            // This local holds the group's Name, not the parent catalog's.
            var catalog = viewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.Name;
            try
            {
                var viewpointFactoryTableRow = creatingFunc();
                _logger.AddEventRecord( EventKind.ViewpointFactoryTableRowCreated, new[] { catalog }, viewpointFactoryTableRow.ObjectId, viewpointFactoryTableRow.TypeId,  referenceId);
                return viewpointFactoryTableRow;
            }
            catch (Exception ex)
            {
                // Because creation failed, there is no row to take ids from, so 0 is logged for
                // both the object id and the type id.
                _logger.AddErrorRecord( EventKind.AddViewpointFactoryTableRowError, new[] { catalog, ex.Message },  0, 0,  referenceId);
                throw;
            }
        }

        public void LogDeleting(Action deletingAction, IViewpointFactoryTableRow viewpointFactoryTableRow)
        {
            // The path goes through the row's ViewpointFactoryTable to reach the same parent
            // catalog reference as LogCreating.
            var referenceId = GetReferenceId(viewpointFactoryTableRow); 
            var catalog = viewpointFactoryTableRow.ViewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.Name;
            try
            {
                deletingAction();
                _logger.AddEventRecord( EventKind.ViewpointFactoryTableRowDelete, new[] { catalog }, viewpointFactoryTableRow.ObjectId, viewpointFactoryTableRow.TypeId,  referenceId);
            }
            catch (Exception ex)
            {
                // A failed deletion still has the row, so its own ObjectId and TypeId go into the
                // error record.
                _logger.AddErrorRecord( EventKind.ViewpointFactoryTableRowDeleteError, new[] { catalog, ex.Message }, viewpointFactoryTableRow.ObjectId, viewpointFactoryTableRow.TypeId,  referenceId);
                throw;
            }
        }

        private Guid GetReferenceId(IViewpointFactoryTableRow viewpointFactoryTableRow)
        {
            return viewpointFactoryTableRow.ViewpointFactoryTable.ElementFactoryTableRow.ElementFactoryTable.ElementFactory.Group.ParentCatalog
                .Reference.Id;
        }
    }
}
