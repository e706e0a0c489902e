/*
 * Runs role and concept right changes on a viewpoint catalog inside a try block and records each
 * one's outcome in the event log. Every method reads the names it needs and the catalog's
 * reference id, runs the passed action, and then writes a finish record on success. On failure it
 * writes an error record that carries the exception message and rethrows the original exception.
 * Only the role-right add and remove methods also write a start record before the action runs. All
 * records go through the single EventLogger given to the constructor and carry the catalog's
 * ObjectId, TypeId and reference id.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class ViewpointCatalogSecurityLogger
    {
        /// <summary>
        /// This is the sink for every record this class writes. It is set once in the constructor.
        /// </summary>
        private readonly EventLogger _logger;

        public ViewpointCatalogSecurityLogger(EventLogger logger)
        {
            _logger = logger;
        }

        public void LogRightAdding(Action action, IViewpointCatalog catalog, IRole role)
        {
            // The names and the reference id are captured into locals before the action runs, so
            // both the finish and error records show the values as they were before the change.
            var catalogName = catalog.Name;
            var roleName = role.Name;
            var referenceId = catalog.Reference.Id;
            // The start record is written before the action. A successful add therefore leaves a
            // start/finish pair, and a failed add leaves a start record followed by an error
            // record.
            _logger.AddEventRecord(EventKind.ViewPointCatalogSecurityRightAddStart, new[] { roleName, catalogName }, catalog.ObjectId, catalog.TypeId, referenceId);
            try
            {
                action();
                _logger.AddEventRecord(EventKind.ViewPointCatalogSecurityRightAddFinish, new[] { roleName, catalogName }, catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                // The exception message is appended after the role and catalog names. The bare
                // throw rethrows the same exception with its stack trace, so callers still see the
                // failure.
                _logger.AddErrorRecord(EventKind.ViewPointCatalogSecurityRightErrorAdd, new[] { roleName, catalogName, ex.Message }, catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogRightRemoving(Action action, IViewpointCatalog catalog, IRole role)
        {
            var catalogName = catalog.Name;
            var roleName = role.Name;
            var referenceId = catalog.Reference.Id;
            // This follows the same start, action, then finish-or-error sequence as
            // LogRightAdding, using the remove event kinds.
            _logger.AddEventRecord(EventKind.ViewPointCatalogSecurityRightRemoveStart, new[] { roleName, catalogName }, catalog.ObjectId, catalog.TypeId, referenceId);
            try
            {
                action();
                _logger.AddEventRecord(EventKind.ViewPointCatalogSecurityRightRemoveFinish, new[] { roleName, catalogName }, catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ViewPointCatalogSecurityRightErrorRemove, new[] { roleName, catalogName, ex.Message }, catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogRightSetting(Action action, IViewpointCatalog catalog, IRole role, RightLevel rightLevel)
        {
            var catalogName = catalog.Name;
            var roleName = role.Name;
            var referenceId = catalog.Reference.Id;
            // The right level is turned into display text before the action, so the same text
            // appears in both the finish and the error record. No start record is written for
            // setting.
            var rightLevelText = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
            try
            {
                action();
                // The arguments are in the order role, level text, catalog.
                _logger.AddEventRecord(EventKind.ViewPointCatalogSecurityRightSetFinish, new[] { roleName, rightLevelText, catalogName }, catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                // The error arguments repeat the success order and add the exception message as a
                // fourth item.
                _logger.AddErrorRecord(EventKind.ViewPointCatalogSecurityRightErrorSet, new[] { roleName, rightLevelText, catalogName, ex.Message }, catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogConceptRightAdded(Action action, IViewpointCatalog viewpointCatalog, IConcept concept)
        {
            var catalogName = viewpointCatalog.Name;
            var conceptName = concept.Name;
            var referenceId = viewpointCatalog.Reference.Id;

            try
            {
                action();
                // This success record lists the catalog name before the concept name. The error
                // record below lists the concept name first, so each event kind's message must
                // follow its own order.
                _logger.AddEventRecord(EventKind.ViewpointCatalogConceptRightAdded, new[] { catalogName, conceptName }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ViewpointCatalogConceptRightAddedError, new[] { conceptName, catalogName, ex.Message }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogConceptRightRemoved(Action action, IViewpointCatalog viewpointCatalog, IConcept concept)
        {
            var catalogName = viewpointCatalog.Name;
            var conceptName = concept.Name;
            var referenceId = viewpointCatalog.Reference.Id;

            try
            {
                action();
                // As in LogConceptRightAdded, this success record is ordered catalog then concept,
                // while the error record is ordered concept then catalog.
                _logger.AddEventRecord(EventKind.ViewpointCatalogConceptRightRemoved, new[] { catalogName, conceptName }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ViewpointCatalogConceptRightRemovedError, new[] { conceptName, catalogName, ex.Message }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The bool newValue only selects which pair of event kinds is used. It is not itself
        /// written into the record arguments.
        /// </summary>
        public void LogConceptRightOverriding(Action action, IViewpointCatalog viewpointCatalog, IConcept concept, IRole role, bool newValue)
        {
            var catalogName = viewpointCatalog.Name;
            var conceptName = concept.Name;
            var roleName = role.Name;
            var referenceId = viewpointCatalog.Reference.Id;

            try
            {
                action();
                // For example, newValue true logs ViewpointCatalogConceptRightOverridingTrue, and
                // false logs ViewpointCatalogConceptRightOverridingFalse. The arguments are
                // ordered role, concept, catalog.
                _logger.AddEventRecord(
                    newValue ? EventKind.ViewpointCatalogConceptRightOverridingTrue : EventKind.ViewpointCatalogConceptRightOverridingFalse, 
                    new[] { roleName, conceptName, catalogName }, 
                    viewpointCatalog.ObjectId, 
                    viewpointCatalog.TypeId, 
                    referenceId);
            }
            catch (Exception ex)
            {
                // The same true/false choice picks the error kind, and the exception message is
                // appended as the fourth argument.
                _logger.AddErrorRecord(
                    newValue ? EventKind.ViewpointCatalogConceptRightOverridingTrueError : EventKind.ViewpointCatalogConceptRightOverridingFalseError, 
                    new[] { roleName, conceptName, catalogName, ex.Message },
                    viewpointCatalog.ObjectId, 
                    viewpointCatalog.TypeId, 
                    referenceId);
                throw;
            }
        }

        public void LogConceptRightSetting(Action action, IViewpointCatalog viewpointCatalog, IConcept concept, IRole role, RightLevel rightLevel)
        {
            var catalogName = viewpointCatalog.Name;
            var conceptName = concept.Name;
            var roleName = role.Name;
            string rightLevelText = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
            var referenceId = viewpointCatalog.Reference.Id;

            try
            {
                action();
                // There are four arguments: role, level text, concept, catalog. The error record
                // below adds the exception message as a fifth.
                _logger.AddEventRecord( EventKind.ViewpointCatalogConceptRightSetting, new[] { roleName, rightLevelText, conceptName, catalogName }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ViewpointCatalogConceptRightSettingError, new[] { roleName, rightLevelText, conceptName, catalogName, ex.Message }, viewpointCatalog.ObjectId, viewpointCatalog.TypeId, referenceId);
                throw;
            }
        }
    }
}
