using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of concepts and of their property sources. Each method runs the change, then
    /// writes a success record, or an error record with the exception message and rethrows.
    /// Concepts belong to no reference, so every record carries an empty Guid.
    /// </summary>
    public class ConceptLogger
    {
        private readonly EventLogger _logger;

        /// <summary>
        /// The common registry is taken for symmetry with the other contract loggers; the records
        /// written here need nothing from it.
        /// </summary>
        public ConceptLogger(EventLogger logger, ICommonModelRegistry commonModelRegistry)
        {
            _logger = logger;
        }

        /// <summary>
        /// A failed creation has no concept yet, so its error record carries zero ids.
        /// </summary>
        public IConcept LogCreating(Func<IConcept> creatingFunc)
        {
            try
            {
                // A null result falls into the catch via the Name access and is logged as a
                // creation error.
                var concept = creatingFunc();
                _logger.AddEventRecord(EventKind.ConceptCreated, [concept.Name], concept.ObjectId, concept.TypeId, Guid.Empty);
                return concept;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptCreationError, [ex.Message], 0, 0, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// The name is read before the edit, so a rename is logged under the earlier name.
        /// </summary>
        public void LogPropertyEditing<T>(Action<IConcept, T, T> propertyEditingAction, IConcept concept, string displayPropertyName, T oldValue, T newValue)
        {
            var conceptName = concept.Name;
            try
            {
                propertyEditingAction(concept, oldValue, newValue);
                _logger.AddEventRecord(EventKind.ConceptPropertyChanged, [displayPropertyName, conceptName, oldValue?.ToString(), newValue?.ToString()],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptPropertyChangingError, [displayPropertyName, conceptName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Same as LogPropertyEditing, but the values go only to the action and never to the log.
        /// </summary>
        public void LogPropertyEditingWithoutValues<T>(Action<IConcept, T, T> propertyEditingAction, IConcept concept, string displayPropertyName, T oldValue, T newValue)
        {
            var conceptName = concept.Name;
            try
            {
                propertyEditingAction(concept, oldValue, newValue);
                _logger.AddEventRecord(EventKind.ConceptPropertyChangedWithoutValues, [displayPropertyName, conceptName],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptPropertyChangingWithoutValuesError, [displayPropertyName, conceptName, ex.Message],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Only the name is read before the deletion; the ids are read from the concept afterwards.
        /// </summary>
        public void LogDeleting(Action deletingAction, IConcept concept)
        {
            var conceptName = concept.Name;
            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.ConceptDeleted, [conceptName], concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptDeletionError, [conceptName, ex.Message], concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// The records are keyed to the contract the source is added to. The source's name is its
        /// property definition's name, which is empty for a source reached through a link.
        /// </summary>
        public IPropertySource LogAddingPropertySource(Func<IContract, IPropertySource> addingFunc, IContract contract)
        {
            return LogAddingPropertySource(addingFunc, contract, EventKind.ConceptPropertySourceAdded, EventKind.ConceptPropertySourceAddingError);
        }

        /// <summary>
        /// Same as LogAddingPropertySource, for a column added to a table property definition.
        /// </summary>
        public IPropertySource LogAddingTablePropertySource(Func<IContract, IPropertySource> addingFunc, IContract contract)
        {
            return LogAddingPropertySource(addingFunc, contract, EventKind.TablePropertySourceAdded, EventKind.TablePropertySourceAddingError);
        }

        private IPropertySource LogAddingPropertySource(Func<IContract, IPropertySource> addingFunc, IContract contract,
            EventKind eventKind, EventKind errorEventKind)
        {
            var contractName = contract.Name;
            try
            {
                var propertySource = addingFunc(contract);
                _logger.AddEventRecord(eventKind, [contractName, GetPropertySourceName(propertySource)],
                    contract.ObjectId, contract.TypeId, Guid.Empty);
                return propertySource;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(errorEventKind, [contractName, ex.Message],
                    contract.ObjectId, contract.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// The source is passed to the action; its name is read before it is removed.
        /// </summary>
        public void LogRemovingPropertySource(Action<IPropertySource> removingAction, IConcept concept, IPropertySource propertySource)
        {
            var conceptName = concept.Name;
            var propertySourceName = GetPropertySourceName(propertySource);
            try
            {
                removingAction(propertySource);
                _logger.AddEventRecord(EventKind.ConceptPropertySourceRemoved, [conceptName, propertySourceName],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptPropertySourceRemovingError, [conceptName, propertySourceName, ex.Message],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// The records are keyed to the concept. A named API object, such as a default measure
        /// unit, is written by its name rather than by the text of the object.
        /// </summary>
        public void LogConceptPropertySourcePropertyEditing<T>(Action<IConceptPropertySource, T, T> propertyEditingAction, IConcept concept,
            IConceptPropertySource conceptPropertySource, string displayPropertyName, T oldValue, T newValue)
        {
            var conceptName = concept.Name;
            var propertySourceName = conceptPropertySource.DisplayName;
            var oldValueText = FormatValue(oldValue);
            var newValueText = FormatValue(newValue);
            try
            {
                propertyEditingAction(conceptPropertySource, oldValue, newValue);
                _logger.AddEventRecord(EventKind.ConceptPropertySourcePropertyChanged,
                    [displayPropertyName, propertySourceName, conceptName, oldValueText, newValueText],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ConceptPropertySourcePropertyChangingError,
                    [displayPropertyName, propertySourceName, conceptName, oldValueText, newValueText, ex.Message],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Converts every stored value of the source to its default unit; the unit is read before
        /// the conversion runs.
        /// </summary>
        public void LogConceptPropertySourceSettingDefaultMeasureUnitForAllValues(Action<IContractPropertySource> action, IConceptPropertySource conceptPropertySource)
        {
            var concept = conceptPropertySource.Concept;
            var conceptName = concept.Name;
            var propertySourceName = conceptPropertySource.DisplayName;
            var measureUnitName = conceptPropertySource.DefaultMeasureUnit?.Name;
            try
            {
                action(conceptPropertySource);
                _logger.AddEventRecord(EventKind.DefaultMeasureUnitForAllValuesSet, [propertySourceName, conceptName, measureUnitName],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DefaultMeasureUnitForAllValuesSettingError, [propertySourceName, conceptName, measureUnitName, ex.Message],
                    concept.ObjectId, concept.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Setting or resetting uniqueness is a long operation over all values; the records are
        /// keyed to the contract of the source.
        /// </summary>
        public void LogSetIsUniqueAsync(Action action, IContract contract, IContractPropertySource contractPropertySource, bool oldValue, bool newValue)
        {
            var contractName = contract.Name;
            var propertySourceName = contractPropertySource.DisplayName;
            try
            {
                action();
                _logger.AddEventRecord(EventKind.IsUniqueChanged, [propertySourceName, contractName, oldValue.ToString(), newValue.ToString()],
                    contract.ObjectId, contract.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.IsUniqueChangingError, [propertySourceName, contractName, oldValue.ToString(), newValue.ToString(), ex.Message],
                    contract.ObjectId, contract.TypeId, Guid.Empty);
                throw;
            }
        }

        private static string GetPropertySourceName(IPropertySource propertySource)
        {
            return propertySource?.Definition?.Name;
        }

        private static string FormatValue<T>(T value)
        {
            return value is Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveName namedObject ? namedObject.Name : value?.ToString();
        }
    }
}
