/*
 * Records creation and deletion of viewpoint table definitions through the shared EventLogger.
 * Each method runs a caller-supplied delegate and then writes a success record, or, on failure,
 * writes an error record with the exception message and rethrows. Each record's reference id comes
 * from the owning group's parent catalog cast to IMultiCatalog, and its only other text is the
 * group name.
 */
using System;
using Welletec.Polynom.Api.Service.Internal.Extensions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class ViewpointTableDefinitionLogger
    {
        private readonly EventLogger _logger;

        public ViewpointTableDefinitionLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The cast and group name are read before the try block, so a catalog that is not an
        /// IMultiCatalog throws InvalidCastException with no error record.
        /// </summary>
        public IViewpointTableDefinition LogCreating(Func<IViewpointTableDefinition> creatingFunc,
                                                     IElementFactory elementFactory)
        {
            var referenceId = ((IMultiCatalog)elementFactory.Group.ParentCatalog).Reference.Id;
            var groupName = elementFactory.Group.Name;

            try
            {
                var tableDefinition = creatingFunc();
                _logger.AddEventRecord(EventKind.CreateViewpointTableDefinition,
                                       new[] { groupName },
                                       tableDefinition.ObjectId, tableDefinition.TypeId, referenceId);

                return tableDefinition;
            }
            catch(Exception exception)
            {
                // No table definition exists on failure, so object id and type id are logged as 0.
                _logger.AddErrorRecord(EventKind.CreateViewpointTableDefinitionException,
                                       new[] { groupName, exception.Message },
                                       0, 0, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Group name and reference id are captured before deletingAction runs, while the object
        /// ids are still read from the definition afterwards.
        /// </summary>
        public void LogDeleting(Action deletingAction, IViewpointTableDefinition viewpointTableDefinition)
        {
            var referenceId = GetReferenceId(viewpointTableDefinition);
            var groupName = viewpointTableDefinition.ElementFactory.Group.Name;

            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.DeleteViewpointTableDefinition,
                                       new[] { groupName },
                                       viewpointTableDefinition.ObjectId, viewpointTableDefinition.TypeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.DeleteViewpointTableDefinitionException,
                                       new[] { groupName, exception.Message },
                                       viewpointTableDefinition.ObjectId, viewpointTableDefinition.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Same catalog walk and cast as in LogCreating, but starting from the definition's element
        /// factory.
        /// </summary>
        private Guid GetReferenceId(IViewpointTableDefinition viewpointTableDefinition)
        {
            return ((IMultiCatalog)viewpointTableDefinition.ElementFactory.Group.ParentCatalog).Reference.Id;
        }
    }
}
