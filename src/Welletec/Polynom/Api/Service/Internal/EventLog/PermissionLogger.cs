/*
 * Wraps permission operations that the caller passes in as delegates, so that each one leaves an
 * entry in the event log through the shared EventLogger. Every method first reads the names it
 * needs and then runs the delegate inside try. On success it writes an event record carrying the
 * permission's ObjectId and TypeId. If anything in the try block throws, it writes the matching
 * error record with the exception message and rethrows the same exception, so callers see the same
 * failures they would see without the wrapper.
 */
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    using System;
    using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;

    /// <summary>
    /// Логгер прав доступа.
    /// </summary>
    public class PermissionLogger
    {
        /// <summary>
        /// Supplied once by the constructor; every method writes its records through it.
        /// </summary>
        private readonly EventLogger _logger;

        public PermissionLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Обертка с логгированием для создания права доступа.
        /// </summary>
        /// <param name="creatingFunc">Функция создания права доступа.</param>
        public IPermission LogCreating(Func<IPermission> creatingFunc)
        {
            try
            {
                // The permission exists only after this call, so the success record takes its name
                // and identifiers from the result; a null result makes result.Name throw, which
                // lands in the catch below.
                var result = creatingFunc();

                _logger.AddEventRecord(
                    EventKind.PermissionCreated,
                    [result.Name],
                    result.ObjectId,
                    result.TypeId);

                return result;
            }
            catch (Exception ex)
            {
                // No ObjectId or TypeId is passed because creation failed and there is no object
                // to attach the record to; only the message is kept.
                _logger.AddErrorRecord(EventKind.ErrorCreatingPermission, [ex.Message]);
                // A bare throw rethrows the original exception with its stack trace, so logging
                // does not change what the caller catches.
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для изменения значения свойства права доступа.
        /// </summary>
        /// <typeparam name="T">Тип значения свойства.</typeparam>
        /// <param name="propertyEditingAction">Функция изменения значения свойства права доступа.</param>
        /// <param name="permission">Право доступа.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
        /// <param name="oldValue">Старое значение свойства.</param>
        /// <param name="newValue">Новое значение свойства.</param>
        public void LogPropertyEditing<T>(Action<IPermission, T, T> propertyEditingAction, IPermission permission, string displayPropertyName, T oldValue, T newValue)
        {
            // Read before the try block: a null permission throws here and escapes with no error
            // record, and the name captured now is what both records show even if the action
            // renames the permission.
            var permissionName = permission.Name;
            try
            {
                propertyEditingAction(permission, oldValue, newValue);

                // Values are written as their ToString text, and a null value becomes a null entry
                // rather than an exception; nothing compares old and new, so equal values are
                // still logged as a change.
                _logger.AddEventRecord(
                    EventKind.ValueChangedInPermission,
                    [displayPropertyName, permissionName, oldValue?.ToString(), newValue?.ToString()],
                    permission.ObjectId,
                    permission.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingValueInPermission,
                    [displayPropertyName, permissionName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    permission.ObjectId,
                    permission.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Same flow as LogPropertyEditing, but the values only reach the action and are left out
        /// of both records, which carry just the property and permission names.
        /// </summary>
        public void LogPropertyEditingWithoutValues<T>(Action<IPermission, T, T> propertyEditingAction, IPermission permission, string displayPropertyName, T oldValue, T newValue)
        {
            var permissionName = permission.Name;
            try
            {
                propertyEditingAction(permission, oldValue, newValue);

                _logger.AddEventRecord(
                    EventKind.ValueChangedInPermissionWithoutValues,
                    [displayPropertyName, permissionName],
                    permission.ObjectId,
                    permission.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingValueInPermissionWithoutValues,
                    [displayPropertyName, permissionName, ex.Message],
                    permission.ObjectId,
                    permission.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления права доступа.
        /// </summary>
        /// <param name="deletingAction">Функция удаления права доступа.</param>
        /// <param name="permission">Право доступа.</param>
        public void LogDeleting(Action deletingAction, IPermission permission)
        {
            // Captured before deletion so both records can still name the permission after
            // deletingAction has run.
            var permissionName = permission.Name;
            try
            {
                deletingAction();

                _logger.AddEventRecord(EventKind.PermissionDeleted, [permissionName], permission.ObjectId, permission.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorDeletingPermission,
                    [permissionName, ex.Message],
                    permission.ObjectId,
                    permission.TypeId);
                throw;
            }
        }

        /// <summary>
        /// The action takes no arguments, so oldValue and newValue serve only the log, written by
        /// bool.ToString as "True" or "False"; both records are attached to the permission, not the
        /// role.
        /// </summary>
        public void LogPermissionForRoleChanging(Action changingAction, IPermission permission, IRole role, bool oldValue, bool newValue)
        {
            var permissionName = permission.Name;
            var roleName = role.Name;
            try
            {
                changingAction();
                _logger.AddEventRecord(
                    EventKind.PermissionForRoleChanged,
                    [permissionName, roleName, oldValue.ToString(), newValue.ToString()],
                    permission.ObjectId,
                    permission.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingPermissionForRole,
                    [permissionName, roleName, oldValue.ToString(), newValue.ToString(), ex.Message],
                    permission.ObjectId,
                    permission.TypeId);
                throw;
            }
        }
    }
}
