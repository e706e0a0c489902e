using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the comparing conditions of link definitions. Each method runs the change,
    /// then writes a success record, or an error record with the exception message and rethrows.
    /// Link definitions belong to no reference, so the records carry no reference id.
    /// </summary>
    public class ComparingConditionDefinitionLogger
    {
        private readonly EventLogger _logger;

        public ComparingConditionDefinitionLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// On success the record is keyed to the new condition; on failure, to the link
        /// definition, since no condition exists.
        /// </summary>
        public IComparingConditionDefinition LogCreating(Func<ILinkDefinition, IComparingConditionDefinition> creatingFunc, ILinkDefinition linkDefinition)
        {
            var linkDefinitionName = linkDefinition.Name;
            try
            {
                var comparingConditionDefinition = creatingFunc(linkDefinition);
                _logger.AddEventRecord(EventKind.ComparingConditionDefinitionCreated, [GetName(comparingConditionDefinition), linkDefinitionName],
                    comparingConditionDefinition.ObjectId, comparingConditionDefinition.TypeId);
                return comparingConditionDefinition;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ComparingConditionDefinitionCreationError, [linkDefinitionName, ex.Message],
                    linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// The name is read before the edit, so a rename is logged under the earlier name.
        /// </summary>
        public void LogPropertyEditing<T>(Action<IComparingConditionDefinition, T, T> propertyEditingAction, IComparingConditionDefinition comparingConditionDefinition,
            string displayPropertyName, T oldValue, T newValue)
        {
            var name = GetName(comparingConditionDefinition);
            try
            {
                propertyEditingAction(comparingConditionDefinition, oldValue, newValue);
                _logger.AddEventRecord(EventKind.ComparingConditionDefinitionPropertyChanged, [displayPropertyName, name, oldValue?.ToString(), newValue?.ToString()],
                    comparingConditionDefinition.ObjectId, comparingConditionDefinition.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ComparingConditionDefinitionPropertyChangingError, [displayPropertyName, name, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    comparingConditionDefinition.ObjectId, comparingConditionDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Only the name is read before the deletion; the ids are read from the condition
        /// afterwards.
        /// </summary>
        public void LogDeleting(Action deletingAction, IComparingConditionDefinition comparingConditionDefinition)
        {
            var name = GetName(comparingConditionDefinition);
            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.ComparingConditionDefinitionDeleted, [name],
                    comparingConditionDefinition.ObjectId, comparingConditionDefinition.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ComparingConditionDefinitionDeletionError, [name, ex.Message],
                    comparingConditionDefinition.ObjectId, comparingConditionDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Only a true result is logged; a false result, when the property was not added, is
        /// passed through without a record.
        /// </summary>
        public bool LogPropertyAdding(Func<IComparingConditionDefinitionEnd, bool> addingFunc, IComparingConditionDefinitionEnd comparingConditionDefinitionEnd,
            IPropertyQualifier propertyQualifier)
        {
            return LogPropertyChanging(addingFunc, comparingConditionDefinitionEnd, propertyQualifier,
                EventKind.ComparingConditionDefinitionEndPropertyAdded, EventKind.ComparingConditionDefinitionEndPropertyAddingError);
        }

        /// <summary>
        /// Same as LogPropertyAdding: only a removal that took place is logged.
        /// </summary>
        public bool LogPropertyRemoving(Func<IComparingConditionDefinitionEnd, bool> removingFunc, IComparingConditionDefinitionEnd comparingConditionDefinitionEnd,
            IPropertyQualifier propertyQualifier)
        {
            return LogPropertyChanging(removingFunc, comparingConditionDefinitionEnd, propertyQualifier,
                EventKind.ComparingConditionDefinitionEndPropertyRemoved, EventKind.ComparingConditionDefinitionEndPropertyRemovingError);
        }

        private bool LogPropertyChanging(Func<IComparingConditionDefinitionEnd, bool> changingFunc, IComparingConditionDefinitionEnd comparingConditionDefinitionEnd,
            IPropertyQualifier propertyQualifier, EventKind eventKind, EventKind errorEventKind)
        {
            var name = GetName(comparingConditionDefinitionEnd.ComparingConditionDefinition);
            var endName = comparingConditionDefinitionEnd.LinkDefinitionEnd?.Name;
            var propertyName = PropertyOwnerLogger.FormatPropertyDisplayName(propertyQualifier);
            try
            {
                var result = changingFunc(comparingConditionDefinitionEnd);
                if (result)
                {
                    _logger.AddEventRecord(eventKind, [propertyName, endName, name],
                        comparingConditionDefinitionEnd.ObjectId, comparingConditionDefinitionEnd.TypeId);
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(errorEventKind, [propertyName, endName, name, ex.Message],
                    comparingConditionDefinitionEnd.ObjectId, comparingConditionDefinitionEnd.TypeId);
                throw;
            }
        }

        /// <summary>
        /// The condition's name comes from its changeable-name side, as in the API wrapper.
        /// </summary>
        private static string GetName(IComparingConditionDefinition comparingConditionDefinition)
        {
            return (comparingConditionDefinition as IAbleToHaveChangeableName)?.Name;
        }
    }
}
