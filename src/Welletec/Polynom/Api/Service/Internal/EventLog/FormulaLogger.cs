/*
 * Wraps operations on a single formula with event-log records, following the same pattern as the
 * group logger. Each method runs the caller's delegate and writes a success record through the
 * shared EventLogger; on an exception it writes an error record with the message and rethrows.
 * Each method casts the formula to IAbleToHaveChangeableName for its name and to IIdentificable
 * for its ObjectId and TypeId, so a formula lacking either interface fails with
 * InvalidCastException. Project ids are Guid.Empty throughout.
 */
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    //Методы этого класса вызываются _в конкретном классе_ для группы кат. ссылок, построенной на формулах
    public class FormulaLogger
    {
        private readonly EventLogger _logger;


        public FormulaLogger(EventLogger logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Only newValue reaches the action, and oldValue is used solely for the records. A wrong
        /// oldValue therefore changes the log but not the formula.
        /// </summary>
        public void LogPropertyEditing<TValue>(Action<IFormula, TValue> propertyEditingAction, IFormula formula, string displayPropertyName, TValue oldValue, TValue newValue)
        {
            // This cast sits outside the try, so a formula without this interface throws before
            // the action runs and no error record is written.
            var name = ((IAbleToHaveChangeableName)formula).Name;
            var projectId = Guid.Empty;

            try
            {
                propertyEditingAction(formula, newValue);
                _logger.AddEventRecord(EventKind.FormulaPropertyEditingEventKind, [displayPropertyName, name, oldValue?.ToString(), newValue?.ToString()],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FormulaPropertyEditingErrorEventKind, [displayPropertyName, name, oldValue?.ToString(), newValue?.ToString(), exception.Message],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// There is no oldValue parameter here; newValue goes to the action but into neither
        /// record, which hold only the property and formula names.
        /// </summary>
        public void LogPropertyEditingWithoutValues<TValue>(Action<IFormula, TValue> propertyEditingAction, IFormula formula, string displayPropertyName, TValue newValue)
        {
            var name = ((IAbleToHaveChangeableName)formula).Name;
            var projectId = Guid.Empty;

            try
            {
                propertyEditingAction(formula, newValue);
                _logger.AddEventRecord(EventKind.FormulaPropertyWithoutValuesEditingEventKind, [displayPropertyName, name],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FormulaPropertyWithoutValuesEditingErrorEventKind, [displayPropertyName, name, exception.Message],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
                throw;
            }
        }

        public void LogDeleting(Action deletingAction, IFormula formula)
        {
            string name = ((IAbleToHaveChangeableName)formula).Name;
            var projectId = Guid.Empty;

            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.FormulaDeletingEventKind, [name],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FormulaDeletingErrorEventKind, [name, exception.Message],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// The parent names are supplied by the caller and logged as given.
        /// </summary>
        public void LogMoving(Action<IFormula> action, IFormula formula, string oldParentName, string newParentName)
        {
            string name = ((IAbleToHaveChangeableName)formula).Name;
            var projectId = Guid.Empty;

            try
            {
                action(formula);
                _logger.AddEventRecord(EventKind.FormulaMovingEventKind, [name, oldParentName, newParentName],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FormulaMovingErrorEventKind, [name, oldParentName, newParentName, exception.Message],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// The name and ids come from the returned formula. If creatingFunc fails there is no
        /// formula, so the error record holds only the exception message.
        /// </summary>
        public IFormula LogCreating(Func<IFormula> creatingFunc)
        {
            try
            {
                var formula = creatingFunc();

                _logger.AddEventRecord(EventKind.FormulaCreatingEventKind, [((IAbleToHaveChangeableName)formula).Name],
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, Guid.Empty);

                return formula;
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FormulaCreatingErrorEventKind, [exception.Message]);
                throw;
            }
        }

        /// <summary>
        /// Расчитывает значения для формулы по всем вхождениям.
        /// </summary>
        public void LogFormulaEvaluationForAllAsync(Action action, IFormula formula)
        {
            // Unlike the other methods, this one writes a record before the action as well as
            // after it, so the log shows that evaluation began even while the action is still
            // running.
            string name = ((IAbleToHaveChangeableName)formula).Name;

            try
            {
                _logger.AddEventRecord(EventKind.FormulaEvaluationForAllStartedEventKind, [name], 
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, Guid.Empty);

                action();

                _logger.AddEventRecord(EventKind.FormulaEvaluationForAllCompletedEventKind, [name], 
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, Guid.Empty);
            }
            catch (Exception exception)
            {
                // Reached if the started record, the action or the completed record throws. An
                // error record can therefore follow a started record alone, or one that already
                // has its completed record.
                _logger.AddErrorRecord(EventKind.FormulaEvaluationForAllErrorEventKind, [name, exception.Message], 
                    ((IIdentificable)formula).ObjectId, ((IIdentificable)formula).TypeId, Guid.Empty);
                throw;
            }
        }
    }
}
