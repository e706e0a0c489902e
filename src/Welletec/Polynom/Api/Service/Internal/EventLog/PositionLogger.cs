/*
 * Wraps position operations passed in as delegates so each leaves a success or error entry in the
 * event log kept by the shared EventLogger. Every method follows one order: capture names, run the
 * delegate inside try, then write an event record on success. On any exception it instead writes
 * the matching error record with ex.Message and rethrows the exception unchanged. Records about
 * adding or removing users and roles are attached to the user's or role's ObjectId and TypeId,
 * while creation, editing, deletion and moving attach to the position itself. GetUserName decides
 * the text that names a user in these records.
 */
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    using System;
    using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model;

    /// <summary>
    /// Логгер позиций.
    /// </summary>
    public class PositionLogger
    {
        /// <summary>
        /// Set once in the constructor; all methods write through it.
        /// </summary>
        private readonly EventLogger _logger;

        public PositionLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Обертка с логгированием для создания позиции.
        /// </summary>
        /// <param name="creatingFunc">Функция создания позиции.</param>
        public IPosition LogCreating(Func<IPosition> creatingFunc)
        {
            try
            {
                // The success record is built from the created object, so its name and identifiers
                // come from the result; a null result throws on result.Name and is logged as an
                // error.
                var result = creatingFunc();

                _logger.AddEventRecord(
                    EventKind.PositionCreated,
                    [result.Name],
                    result.ObjectId,
                    result.TypeId);

                return result;
            }
            catch (Exception ex)
            {
                // A failed creation has no object, so the error record carries only the exception
                // message.
                _logger.AddErrorRecord(EventKind.ErrorCreatingPosition, [ex.Message]);
                // Rethrows the original exception with its stack trace after the error is logged.
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для изменения значения свойства позиции.
        /// </summary>
        /// <typeparam name="T">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Функция изменения значения свойства позиции.</param>
        /// <param name="position">Позиция.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
        /// <param name="oldValue">Старое значение свойства.</param>
        /// <param name="newValue">Новое значение свойства.</param>
        public void LogPropertyEditing<T>(Action<IPosition, T, T> propertyEditingAction, IPosition position, string displayPropertyName, T oldValue, T newValue)
        {
            // Read before try: a null position fails here without an error record, and the
            // captured name is what both records show even if the action changes it.
            var positionName = position.Name;
            try
            {
                propertyEditingAction(position, oldValue, newValue);

                // The ToString text of each value is logged and null values stay null entries; the
                // action gets both values as given and nothing checks that they differ.
                _logger.AddEventRecord(
                    EventKind.ValueChangedInPosition,
                    [displayPropertyName, positionName, oldValue?.ToString(), newValue?.ToString()],
                    position.ObjectId,
                    position.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingValueInPosition,
                    [displayPropertyName, positionName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    position.ObjectId,
                    position.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления позиции.
        /// </summary>
        /// <param name="deletingAction">Функция удаления позиции.</param>
        /// <param name="position">Позиция.</param>
        public void LogDeleting(Action deletingAction, IPosition position)
        {
            // The name is taken before deletion so the success record can still show it once the
            // position is gone.
            var positionName = position.Name;
            try
            {
                deletingAction();

                _logger.AddEventRecord(EventKind.PositionDeleted, [positionName], position.ObjectId, position.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorDeletingPosition,
                    [positionName, ex.Message],
                    position.ObjectId,
                    position.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для перемещения позиции.
        /// </summary>
        /// <param name="action">Функция перемещения позиции.</param>
        /// <param name="position">Позиция.</param>
        /// <param name="oldParentName">Старое имя родителя.</param>
        /// <param name="newParentName">Новое имя родителя.</param>
        public void LogMoving(Action<IPosition> action, IPosition position, string oldParentName, string newParentName)
        {
            // Parent names are not read from the position but logged exactly as the caller passes
            // them, in both the success and the error record.
            var positionName = position.Name;
            try
            {
                action(position);

                _logger.AddEventRecord(
                    EventKind.PositionMoved,
                    [positionName, oldParentName, newParentName],
                    position.ObjectId,
                    position.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorMovingPosition,
                    [positionName, oldParentName, newParentName, ex.Message],
                    position.ObjectId,
                    position.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для добавления пользователя в позицию.
        /// </summary>
        public void LogUserAdding(Action<IPosition, IUser> action, IPosition position, IUser user)
        {
            var positionName = position.Name;
            // The user's DisplayName, obtained through GetUserName, is captured before the action
            // so both records name the user the same way.
            var userName = GetUserName(user);
            try
            {
                action(position, user);

                // Attached to the user's ObjectId and TypeId, so this entry belongs to the user
                // rather than to the position.
                _logger.AddEventRecord(
                    EventKind.UserInPositionAdded,
                    [userName, positionName],
                    user.ObjectId,
                    user.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorAddingUserInPosition,
                    [userName, positionName, ex.Message],
                    user.ObjectId,
                    user.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления пользователя из позиции.
        /// </summary>
        public void LogUserRemoving(Action<IPosition, IUser> action, IPosition position, IUser user)
        {
            var positionName = position.Name;
            // Removal follows the same steps as LogUserAdding: names first, then a record attached
            // to the user.
            var userName = GetUserName(user);
            try
            {
                action(position, user);

                _logger.AddEventRecord(
                    EventKind.UserInPositionDeleted,
                    [userName, positionName],
                    user.ObjectId,
                    user.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorDeletingUserInPosition,
                    [userName, positionName, ex.Message],
                    user.ObjectId,
                    user.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для добавления группы в позицию.
        /// </summary>
        public void LogRoleAdding(Action<IPosition, IRole> action, IPosition position, IRole role)
        {
            var positionName = position.Name;
            var roleName = role.Name;
            try
            {
                action(position, role);

                // Attached to the role's ObjectId and TypeId, not the position's.
                _logger.AddEventRecord(
                    EventKind.RoleInPositionAdded,
                    [positionName, roleName],
                    role.ObjectId,
                    role.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorAddingRoleInPosition,
                    [roleName, positionName, ex.Message],
                    role.ObjectId,
                    role.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления группы из позиции.
        /// </summary>
        public void LogRoleRemoving(Action<IPosition, IRole> action, IPosition position, IRole role)
        {
            var positionName = position.Name;
            var roleName = role.Name;
            try
            {
                action(position, role);

                // As with adding, the entry is attached to the role rather than the position.
                _logger.AddEventRecord(
                    EventKind.RoleInPositionDeleted,
                    [positionName, roleName],
                    role.ObjectId,
                    role.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorDeletingRoleInPosition,
                    [positionName, roleName, ex.Message],
                    role.ObjectId,
                    role.TypeId);
                throw;
            }
        }

        /// <summary>
        /// The one place that decides how a user is named in records; LogUserAdding and
        /// LogUserRemoving both call it before running their action.
        /// </summary>
        private string GetUserName(IUser user) => user.DisplayName;
    }
}
