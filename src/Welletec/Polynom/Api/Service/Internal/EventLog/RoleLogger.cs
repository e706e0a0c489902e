/*
 * Wraps creation, property edits and deletion of roles so that each leaves a record in the event
 * log through the shared EventLogger. Each method runs the caller's delegate and then writes a
 * success record keyed by the role's object id and type id, with Guid.Empty as the third id. If
 * the delegate throws, it writes an error record with the exception message and rethrows.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для ролей.
	/// </summary>
	public class RoleLogger
    { 
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="RoleLogger" />.
		/// </summary>
		public RoleLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// A failed creation has no role to take ids from, so its error record uses 0, 0 and
		/// Guid.Empty.
		/// </summary>
		public IRole LogCreating(Func<IRole> creatingFunc)
		{
			try
			{
				var role = creatingFunc.Invoke();

				_logger.AddEventRecord(EventKind.RoleCreated, new[] { role.Name },
					role.ObjectId, role.TypeId, Guid.Empty);

				return role;
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RoleCreationError, new[] { exception.Message }, 0, 0, Guid.Empty);
				throw;
			}
		}
		public void LogPropertyEditing<T>(Action<IRole, T, T> propertyEditingAction, IRole role, string displayPropertyName, T oldValue, T newValue)
		{
			string roleName = role.Name;

			try
			{
				propertyEditingAction.Invoke(role, oldValue, newValue);

				_logger.AddEventRecord(EventKind.RolePropertyChanged, new[] { displayPropertyName, roleName, oldValue?.ToString(), newValue?.ToString() },
					role.ObjectId, role.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RolePropertyChangingError, new[] { displayPropertyName, roleName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					role.ObjectId, role.TypeId, Guid.Empty);
				throw;
			}
		}
		public void LogDeleting(Action deletingAction, IRole role)
		{

			// The name is read before the delete runs, so the record carries the name as it stood
			// before the action.
			string roleName = role.Name;

			try
			{
				deletingAction.Invoke();

				_logger.AddEventRecord(EventKind.RoleDeleted, new[] { roleName },
					role.ObjectId, role.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RoleDeletionError, new[] { roleName, exception.Message },
					role.ObjectId, role.TypeId, Guid.Empty);
				throw;
			}
		}
	}
}
