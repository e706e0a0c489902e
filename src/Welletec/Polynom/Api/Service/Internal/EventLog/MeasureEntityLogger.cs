using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Engine.Common.Interfaces;
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Предоставляет функционалы и методы для обеспечения возможности логирования операций с системной единицей.
    /// </summary>
    public class MeasureEntityLogger
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        private readonly EventLogger _logger;

        /// <summary>
        /// Инициализация объекта со свойством: логгер.
        /// </summary>
        /// <param name="logger">Логгер.</param>
        public MeasureEntityLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Логирование создания системной единицы.
        /// </summary>
        /// <param name="creatingFunc">Метод, который создает системную единицу.</param>
        /// <returns>Экземпляр созданной системной единицы.</returns>
        public IMeasureEntity LogCreating(Func<IMeasureEntity> creatingFunc)
        {
            try
            {
                var measureEntity = creatingFunc.Invoke();
                // Measure entities are logged with an empty reference id, since they do not belong
                // to a catalog reference.
                _logger.AddEventRecord(EventKind.CreateMeasureEntity, [measureEntity.Name], measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
                return measureEntity;
            }
            catch (Exception ex)
            {
                // The entity does not exist when creation fails, so zero ids and only the error
                // text are recorded.
                _logger.AddErrorRecord(EventKind.ErrorCreatingMeasureEntity, [ex.Message], 0, 0, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения значения свойства системной единицы с учетом данных предыдущего значения.
        /// </summary>
        /// <typeparam name="TValue">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Метод, который изменяет значение свойства.</param>
        /// <param name="measureEntity">Системная единица, значение свойства которой меняют.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства для которой выполняют изменение.</param>
        /// <param name="oldValue">Предыдущее значение свойства для которого меняют значение.</param>
        /// <param name="newValue">Новое значение свойства для которого меняют значение.</param>
        public void LogPropertyEditing<TValue>(
            Action<IMeasureEntity, TValue, TValue> propertyEditingAction, IMeasureEntity measureEntity,
            string displayPropertyName, TValue oldValue, TValue newValue)
        {
            // The name is read before the action, so the entry carries the name as it was before
            // editing; the action may rename the entity.
            var measureEntityName = measureEntity.Name;
            try
            {
                propertyEditingAction.Invoke(measureEntity, oldValue, newValue);
                // Null old or new values are passed to the record as null strings, not as text.
                _logger.AddEventRecord(EventKind.PropertyMeasureEntityChanged,
                    [displayPropertyName, measureEntityName, oldValue?.ToString(), newValue?.ToString()], measureEntity.ObjectId,
                    measureEntity.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorPropertyMeasureEntityChanging,
                    [displayPropertyName, measureEntityName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения значения свойства системной единицы с учетом отсутствия данных предыдущего значения.
        /// </summary>
        /// <typeparam name="TValue">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Метод, который изменяет значение свойства.</param>
        /// <param name="measureEntity">Системная единица, значение свойства которой меняют.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства для которой выполняют изменение.</param>
        /// <param name="oldValue">Предыдущее значение свойства для которого меняют значение.</param>
        /// <param name="newValue">Новое значение свойства для которого меняют значение.</param>
        public void LogPropertyEditingWithoutValues<TValue>(
            Action<IMeasureEntity, TValue, TValue> propertyEditingAction, IMeasureEntity measureEntity,
            string displayPropertyName, TValue oldValue, TValue newValue)
        {
            var measureEntityName = measureEntity.Name;
            try
            {
                // The action gets both values even though only the property name is logged.
                propertyEditingAction.Invoke(measureEntity, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyMeasureEntityChangedWithoutValues, [displayPropertyName, measureEntityName],
                    measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorPropertyMeasureEntityChangingWithoutValues, [displayPropertyName, measureEntityName, ex.Message],
                    measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления системной единицы.
        /// </summary>
        /// <param name="deletingAction">Метод, который удаляет системную единицу.</param>
        /// <param name="measureEntity">Системная единица, которую удаляют.</param>
        public void LogDeleting(Action deletingAction, IMeasureEntity measureEntity)
        {
            // The name is read before deletion because the entity may not be readable once it has
            // been deleted.
            var measureEntityName = measureEntity.Name;
            try
            {
                deletingAction.Invoke();
                _logger.AddEventRecord(EventKind.DeleteMeasureEntity, [measureEntityName], measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorDeleteMeasureEntity, [measureEntityName, ex.Message], measureEntity.ObjectId, measureEntity.TypeId, Guid.Empty);
                throw;
            }
        }
    }
}
