namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    using System;
    using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model;

    /// <summary>
    /// Логгер подразделений.
    /// </summary>
    public class DepartmentLogger
    {
        /// <summary>
        /// Shared event logger; every record written by this class goes through it.
        /// </summary>
        private readonly EventLogger _logger;

        public DepartmentLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Обертка с логгированием для создания подразделения.
        /// </summary>
        /// <param name="creatingFunc">Функция создания подразделения.</param>
        public IDepartment LogCreating(Func<IDepartment> creatingFunc)
        {
            try
            {
                // The record is written only after the function returns a department, so its name
                // and identifiers come from the created object.
                var result = creatingFunc();

                _logger.AddEventRecord(EventKind.DepartmentCreated, [result.Name], result.ObjectId, result.TypeId);

                return result;
            }
            catch (Exception ex)
            {
                // On failure no department exists, so only the exception message is recorded.
                _logger.AddErrorRecord(EventKind.ErrorCreatingDepartment, [ex.Message]);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для изменения значения свойства подразделения.
        /// </summary>
        /// <typeparam name="T">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Функция изменения значения свойства подразделения.</param>
        /// <param name="department">Подразделение.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
        /// <param name="oldValue">Старое значение свойства.</param>
        /// <param name="newValue">Новое значение свойства.</param>
        public void LogPropertyEditing<T>(Action<IDepartment, T, T> propertyEditingAction, IDepartment department, string displayPropertyName, T oldValue, T newValue)
        {
            // The name is read before the action runs, so a rename is logged under the earlier
            // name.
            var departmentName = department.Name;
            try
            {
                propertyEditingAction(department, oldValue, newValue);

                _logger.AddEventRecord(
                    EventKind.ValueChangedInDepartment,
                    [displayPropertyName, departmentName, oldValue?.ToString(), newValue?.ToString()],
                    department.ObjectId,
                    department.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingValueInDepartment,
                    [displayPropertyName, departmentName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    department.ObjectId,
                    department.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления подразделения.
        /// </summary>
        /// <param name="deletingAction">Функция удаления подразделения.</param>
        /// <param name="department">Подразделение.</param>
        public void LogDeleting(Action deletingAction, IDepartment department)
        {
            var departmentName = department.Name;
            try
            {
                deletingAction();

                _logger.AddEventRecord(EventKind.DepartmentDeleted, [departmentName], department.ObjectId, department.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorDeletingDepartment, [departmentName, ex.Message], department.ObjectId, department.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для перемещения подразделения.
        /// </summary>
        /// <param name="action">Функция перемещения подразделения.</param>
        /// <param name="department">Подразделение.</param>
        /// <param name="oldParentName">Имя старого родителя.</param>
        /// <param name="newParentName">Имя нового родителя.</param>
        public void LogMoving(Action<IDepartment> action, IDepartment department, string oldParentName, string newParentName)
        {
            // The parent names are supplied by the caller and logged as given.
            var departmentName = department.Name;
            try
            {
                action(department);

                _logger.AddEventRecord(
                    EventKind.DepartmentMoved,
                    [departmentName, oldParentName, newParentName],
                    department.ObjectId,
                    department.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorMovingDepartment,
                    [departmentName, oldParentName, newParentName, ex.Message],
                    department.ObjectId,
                    department.TypeId);
                throw;
            }
        }
    }
}
