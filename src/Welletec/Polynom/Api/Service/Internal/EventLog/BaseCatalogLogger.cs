using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// The shared part of the loggers of element, document and viewpoint catalogs: property
    /// edits, appointed concepts and formulas.
    /// Each method runs the change, then writes a success record, or an error record with the
    /// exception message and rethrows. Records are keyed to the catalog and to its reference.
    /// </summary>
    public abstract class BaseCatalogLogger<TOwnCatalog> : IBaseCatalogLogger
        where TOwnCatalog : class, IBaseCatalog
    {
        protected readonly EventLogger _logger;

        protected BaseCatalogLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The name is read before the edit, so a rename is logged under the earlier name.
        /// </summary>
        public void LogPropertyEditing<T, TCatalog>(Action<TCatalog, T, T> propertyEditingAction, TCatalog catalog, string displayPropertyName, T oldValue, T newValue)
            where TCatalog : IBaseCatalog
        {
            var catalogName = catalog.Name;
            var referenceId = GetReferenceId(catalog);
            try
            {
                propertyEditingAction(catalog, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyEditing, [displayPropertyName, catalogName, oldValue?.ToString(), newValue?.ToString()],
                    catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.PropertyEditingWithException, [displayPropertyName, catalogName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Same as LogPropertyEditing, but the values go only to the action and never to the log.
        /// </summary>
        public void LogPropertyEditingWithoutValues<T, TCatalog>(Action<TCatalog, T, T> propertyEditingAction, TCatalog catalog, string displayPropertyName, T oldValue, T newValue)
            where TCatalog : IBaseCatalog
        {
            var catalogName = catalog.Name;
            var referenceId = GetReferenceId(catalog);
            try
            {
                propertyEditingAction(catalog, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyEditingWithoutValues, [displayPropertyName, catalogName],
                    catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.PropertyEditingWithoutValuesWithException, [displayPropertyName, catalogName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogAddAppointedConcept<TCatalog>(Action action, TCatalog catalog, IConcept concept, IReference reference)
            where TCatalog : IBaseCatalog
        {
            var catalogName = catalog.Name;
            var conceptName = concept.Name;
            var referenceId = reference?.Id ?? Guid.Empty;
            try
            {
                action();
                _logger.AddEventRecord(EventKind.AppointedConceptAdd, [catalogName, conceptName],
                    catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AppointedConceptAddWithException, [catalogName, conceptName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Only a true result is logged; a false result, when there was nothing to remove, is
        /// passed through without a record.
        /// </summary>
        public bool LogRemoveAppointedConcept<TCatalog>(Func<bool> func, TCatalog catalog, IConcept concept, IReference reference)
            where TCatalog : IBaseCatalog
        {
            var catalogName = catalog.Name;
            var conceptName = concept.Name;
            var referenceId = reference?.Id ?? Guid.Empty;
            try
            {
                var result = func();
                if (result)
                {
                    _logger.AddEventRecord(EventKind.AppointedConceptRemove, [catalogName, conceptName],
                        catalog.ObjectId, catalog.TypeId, referenceId);
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AppointedConceptRemoveWithException, [catalogName, conceptName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// All names are read before the change; the catalog is passed to the function as the
        /// formula appointer it was dispatched from.
        /// </summary>
        public IAppointedFormula LogAddingAppointedFormula(Func<IFormulaTargetQualifier, IFormulaAppointer, IFormula, IAppointedFormula> addingFunc,
            IFormulaTargetQualifier formulaTargetQualifier, TOwnCatalog catalog, IFormula formula)
        {
            var catalogName = catalog.Name;
            var targetName = formulaTargetQualifier.DisplayName;
            var contractName = formulaTargetQualifier.Contract.Name;
            var formulaName = formula.Name;
            var referenceId = GetReference(catalog).Id;
            try
            {
                var appointedFormula = addingFunc(formulaTargetQualifier, (IFormulaAppointer)catalog, formula);
                _logger.AddEventRecord(EventKind.AddingAppointedFormula, [catalogName, formulaName, targetName, contractName],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                return appointedFormula;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AddingAppointedFormulaWithException, [catalogName, formulaName, targetName, contractName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        public void LogRemovingAppointedFormula(Action<IFormulaTargetQualifier, IFormulaAppointer, IFormula> removingAction,
            IFormulaTargetQualifier formulaTargetQualifier, TOwnCatalog catalog, IFormula formula)
        {
            var catalogName = catalog.Name;
            var targetName = formulaTargetQualifier.DisplayName;
            var contractName = formulaTargetQualifier.Contract.Name;
            var formulaName = formula.Name;
            var referenceId = GetReference(catalog).Id;
            try
            {
                removingAction(formulaTargetQualifier, (IFormulaAppointer)catalog, formula);
                _logger.AddEventRecord(EventKind.RemovingAppointedFormula, [catalogName, formulaName, targetName, contractName],
                    catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.RemovingAppointedFormulaWithException, [catalogName, formulaName, targetName, contractName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Only the new formula goes to the action; the old one is used for its name in the
        /// records. The target is read from the appointed formula before the change.
        /// </summary>
        public void LogChangingAppointedFormula(Action<IAppointedFormula, IFormula> changingAction, IAppointedFormula appointedFormula,
            TOwnCatalog catalog, IFormula oldFormula, IFormula newFormula)
        {
            var catalogName = catalog.Name;
            var formulaTargetQualifier = appointedFormula.FormulaTargetQualifier;
            var targetName = formulaTargetQualifier.DisplayName;
            var contractName = formulaTargetQualifier.Contract.Name;
            var oldFormulaName = oldFormula?.Name;
            var newFormulaName = newFormula.Name;
            var referenceId = GetReference(catalog).Id;
            try
            {
                changingAction(appointedFormula, newFormula);
                _logger.AddEventRecord(EventKind.ChangingAppointedFormula, [catalogName, targetName, contractName, oldFormulaName, newFormulaName],
                    catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ChangingAppointedFormulaWithException, [catalogName, targetName, contractName, oldFormulaName, newFormulaName, ex.Message],
                    catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        protected abstract IReference GetReference(TOwnCatalog catalog);

        /// <summary>
        /// Only a catalog of the logger's own kind has a reference here; any other catalog (a
        /// favorites catalog logged as a viewpoint catalog) is logged with an empty Guid.
        /// </summary>
        protected Guid GetReferenceId(IBaseCatalog catalog)
        {
            return catalog is TOwnCatalog ownCatalog ? GetReference(ownCatalog).Id : Guid.Empty;
        }
    }
}
