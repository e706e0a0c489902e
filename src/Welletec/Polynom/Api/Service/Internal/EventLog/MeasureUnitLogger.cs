using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Engine.Common.Interfaces;
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Предоставляет функционалы и методы для обеспечения возможности логирования операций с единицей измерения системной единицы.
    /// </summary>
    public class MeasureUnitLogger
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        private readonly EventLogger _logger;

        /// <summary>
        /// Инициализация объекта со свойством: логгер.
        /// </summary>
        /// <param name="logger">Логгер.</param>
        public MeasureUnitLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Логирование создания единицы измерения системной единицы.
        /// </summary>
        /// <param name="creatingFunc">Метод, который создает единицу измерения системной единицы.</param>
        /// <returns>Экземпляр созданной единицы измерения системной единицы.</returns>
        public IMeasureUnit LogCreating(Func<IMeasureUnit> creatingFunc)
        {
            try
            {
                var measureUnit = creatingFunc.Invoke();
                // Units are logged with an empty reference id, since they do not belong to a
                // catalog reference.
                _logger.AddEventRecord(EventKind.CreateMeasureUnit, [measureUnit.Name], measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
                return measureUnit;
            }
            catch (Exception ex)
            {
                // The unit does not exist when creation fails, so zero ids and only the error text
                // are recorded.
                _logger.AddErrorRecord(EventKind.ErrorCreatingMeasureUnit, [ex.Message], 0, 0, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения значения свойства единицы измерения системной единицы с учетом данных предыдущего значения.
        /// </summary>
        /// <typeparam name="TValue">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Метод, который изменяет значение свойства.</param>
        /// <param name="measureUnit">Единица измерения системной единицы, значение свойства которой меняют.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства для которой выполняют изменение.</param>
        /// <param name="oldValue">Предыдущее значение свойства для которого меняют значение.</param>
        /// <param name="newValue">Новое значение свойства для которого меняют значение.</param>
        public void LogPropertyEditing<TValue>(
            Action<IMeasureUnit, TValue, TValue> propertyEditingAction, IMeasureUnit measureUnit,
            string displayPropertyName, TValue oldValue, TValue newValue)
        {
            // The name is read before the action, so the entry carries the name as it was before
            // editing; the action may rename the unit.
            var measureUnitName = measureUnit.Name;
            try
            {
                propertyEditingAction.Invoke(measureUnit, oldValue, newValue);
                // Null old or new values are passed to the record as null strings, not as text.
                _logger.AddEventRecord(EventKind.PropertyMeasureUnitChanged,
                    [displayPropertyName, measureUnitName, oldValue?.ToString(), newValue?.ToString()], measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorPropertyMeasureUnitChanging,
                    [displayPropertyName, measureUnitName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения значения свойства единицы измерения системной единицы с учетом отсутствия данных предыдущего значения.
        /// </summary>
        /// <typeparam name="TValue">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Метод, который изменяет значение свойства.</param>
        /// <param name="measureUnit">Единица измерения системной единицы, значение свойства которой меняют.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства для которой выполняют изменение.</param>
        /// <param name="oldValue">Предыдущее значение свойства для которого меняют значение.</param>
        /// <param name="newValue">Новое значение свойства для которого меняют значение.</param>
        public void LogPropertyEditingWithoutValues<TValue>(
            Action<IMeasureUnit, TValue, TValue> propertyEditingAction, IMeasureUnit measureUnit,
            string displayPropertyName, TValue oldValue, TValue newValue)
        {
            var measureUnitName = measureUnit.Name;
            try
            {
                // The action gets both values even though only the property name is logged.
                propertyEditingAction.Invoke(measureUnit, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyMeasureUnitChangedWithoutValues, [displayPropertyName, measureUnitName],
                    measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorPropertyMeasureUnitChangingWithoutValues, [displayPropertyName, measureUnitName, ex.Message],
                    measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления единицы измерения системной единицы.
        /// </summary>
        /// <param name="deletingAction">Метод, который удаляет единицу измерения системной единицы.</param>
        /// <param name="measureUnit">Единица измерения системной единицы, которую удаляют.</param>
        public void LogDeleting(Action deletingAction, IMeasureUnit measureUnit)
        {
            // The name is read before deletion because the unit may not be readable once it has
            // been deleted.
            var measureUnitName = measureUnit.Name;
            try
            {
                deletingAction.Invoke();
                _logger.AddEventRecord(EventKind.DeleteMeasureUnit, [measureUnitName], measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                // The error is logged with the ids of the unit that was not deleted, and the
                // exception is then rethrown.
                _logger.AddErrorRecord(EventKind.ErrorDeleteMeasureUnit, [measureUnitName, ex.Message], measureUnit.ObjectId, measureUnit.TypeId, Guid.Empty);
                throw;
            }
        }
    }
}
