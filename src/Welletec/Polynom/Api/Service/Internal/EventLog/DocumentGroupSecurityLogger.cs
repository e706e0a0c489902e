/*
 * Runs caller-supplied access-right changes on a document group and writes one event-log record
 * for each attempt. Each method reads the names and the parent catalog's reference id first, then
 * invokes the action inside a try block. If the action returns, a success record is written. If it
 * throws, an error record that ends with the exception message is written and the exception is
 * rethrown. The EventLogger given to the constructor is the only state the methods share, and
 * right levels are turned into text through AccessControlLogger.
 */
using Welletec.Polynom.Api.Service.Internal.Security;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Managers;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class DocumentGroupSecurityLogger
    {
        /// <summary>
        /// Receives every success and error record. It is assigned once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly EventLogger _logger;

        public DocumentGroupSecurityLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Records a role's right level on the group. The action is expected to perform the change
        /// itself; this method only decides which record to write around it.
        /// </summary>
        public void LogRightSetting(Action action, IDocumentGroup group, IRole role, RightLevel rightLevel)
        {
            // These reads happen before the try block, so any exception they raise escapes before
            // the action runs and nothing is logged. The logged names are the values held before
            // the action executed.
            var groupName = group.Name;
            var roleName = role.Name;
            // The main document id is the id behind the group's parent catalog reference. Every
            // record in this class carries it next to the group's ObjectId and TypeId.
            var mainDocumentId = group.ParentCatalog.Reference.Id;

            // Computed outside the try block, so a failure here is not turned into an error
            // record.
            var rightLevelDisplayName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);

            try
            {
                action.Invoke();
                // This call is inside the try block too. If the action succeeds but writing this
                // record throws, the catch still writes an error record and rethrows.
                _logger.AddEventRecord(
                    EventKind.DocumentGroupAddRight,
                    parameters: [roleName, rightLevelDisplayName, groupName],
                    group.ObjectId, group.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DocumentGroupAddRightError,
                    parameters: [roleName, rightLevelDisplayName, groupName, ex.Message],
                    group.ObjectId, group.TypeId, mainDocumentId);

                // A bare throw keeps the original stack trace, so callers see the action's own
                // failure after it has been logged.
                throw;
            }
        }

        public void LogRightOverriding(Action action, IDocumentGroup documentGroup, IRole role, bool newValue)
        {
            var documentGroupName = documentGroup.Name;
            var roleName = role.Name;
            var mainDocumentId = documentGroup.ParentCatalog.Reference.Id;

            try
            {
                action.Invoke();
                // True selects the allow-override kind and false the prevent-overriding kind. The
                // catch block makes the same choice among the error kinds.
                var eventKind = newValue
                    ? EventKind.DocumentGroupAllowOverrideRight
                    : EventKind.DocumentGroupPreventOverridingRight;
                _logger.AddEventRecord(eventKind, parameters: [roleName, documentGroupName],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                var eventKind = newValue
                    ? EventKind.DocumentGroupAllowOverrideRightError
                    : EventKind.DocumentGroupPreventOverridingRightError;
                _logger.AddErrorRecord(eventKind, parameters: [roleName, documentGroupName, ex.Message],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);

                throw;
            }
        }

        /// <summary>
        /// Mirrors LogConceptRightRemoved and differs only in event kinds. Neither takes a role, so
        /// their records name just the group and the concept.
        /// </summary>
        public void LogConceptRightAdded(Action action, IDocumentGroup documentGroup, IConcept concept)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var mainDocumentId = documentGroup.ParentCatalog.Reference.Id;

            try
            {
                action.Invoke();
                // Success parameters are ordered group name, then concept name.
                _logger.AddEventRecord(EventKind.DocumentGroupAddCharacteristicsPropertyRight,
                    parameters: [documentGroupName, conceptName],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                // Error parameters are ordered concept name, then group name, then message, the
                // reverse of the success record. Changing either order changes what the logged
                // parameters line up with.
                _logger.AddErrorRecord(EventKind.DocumentGroupAddCharacteristicsPropertyRightError,
                    parameters: [conceptName, documentGroupName, ex.Message],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);

                throw;
            }
        }

        public void LogConceptRightRemoved(Action action, IDocumentGroup documentGroup, IConcept concept)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var mainDocumentId = documentGroup.ParentCatalog.Reference.Id;

            try
            {
                action.Invoke();
                _logger.AddEventRecord(EventKind.DocumentGroupRemoveCharacteristicsPropertyRight,
                    parameters: [documentGroupName, conceptName],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DocumentGroupRemoveCharacteristicsPropertyRightError,
                    parameters: [conceptName, documentGroupName, ex.Message],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);

                throw;
            }
        }

        /// <summary>
        /// Combines the concept-right and override cases: the role, concept and group are logged,
        /// and newValue picks the allow or prevent kind.
        /// </summary>
        public void LogConceptRightOverriding(Action action, IDocumentGroup documentGroup, IConcept concept, IRole role, bool newValue)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var roleName = role.Name;
            var mainDocumentId = documentGroup.ParentCatalog.Reference.Id;

            try
            {
                action.Invoke();
                var eventKind = newValue
                    ? EventKind.DocumentGroupAllowOverrideCharacteristicsPropertyRight
                    : EventKind.DocumentGroupPreventOverridingCharacteristicsPropertyRight;
                _logger.AddEventRecord(eventKind, parameters: [roleName, conceptName, documentGroupName],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                var eventKind = newValue
                    ? EventKind.DocumentGroupAllowOverrideCharacteristicsPropertyRightError
                    : EventKind.DocumentGroupPreventOverridingCharacteristicsPropertyRightError;
                // The error parameters repeat the success list and add the message at the end.
                _logger.AddErrorRecord(eventKind,
                    parameters: [roleName, conceptName, documentGroupName, ex.Message],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);

                throw;
            }
        }

        /// <summary>
        /// Like LogRightSetting, but the record also names the concept, so four parameters are
        /// logged on success and five on failure.
        /// </summary>
        public void LogConceptRightSetting(Action action, IDocumentGroup documentGroup, IConcept concept, IRole role, RightLevel rightLevel)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var roleName = role.Name;
            var mainDocumentId = documentGroup.ParentCatalog.Reference.Id;

            var rightLevelDisplayName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);

            try
            {
                action.Invoke();
                _logger.AddEventRecord(
                    EventKind.DocumentGroupAddCharacteristicsPropertyRightLevel,
                    parameters: [roleName, rightLevelDisplayName, conceptName, documentGroupName],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);
            }
            catch (Exception ex)
            {
                // The right level's display text is logged on failure as well, so the error record
                // shows which level was being set.
                _logger.AddErrorRecord(EventKind.DocumentGroupAddCharacteristicsPropertyRightLevelError,
                    parameters: [roleName, rightLevelDisplayName, conceptName, documentGroupName, ex.Message],
                    documentGroup.ObjectId, documentGroup.TypeId, mainDocumentId);

                throw;
            }
        }
    }
}
