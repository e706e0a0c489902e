using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для пользователей. Users belong to no reference, so every record carries an empty
	/// Guid; a user is named by its display name.
	/// </summary>
	public class UserLogger
	{
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="UserLogger" />.
		/// </summary>
		public UserLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// A failed creation has no user yet, so its error record carries zero ids.
		/// </summary>
		public IUser LogCreating(Func<IUser> creatingFunc)
		{
			try
			{
				var user = creatingFunc.Invoke();

				_logger.AddEventRecord(EventKind.UserCreated, new[] { user.DisplayName },
					user.ObjectId, user.TypeId, Guid.Empty);

				return user;
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.UserCreationError, new[] { exception.Message }, 0, 0, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// The name is taken before the edit so a change of the name itself is journaled under the
		/// earlier name.
		/// </summary>
		public void LogPropertyEditing<T>(Action<IUser, T, T> propertyEditingAction, IUser user, string displayPropertyName, T oldValue, T newValue)
		{
			string userName = user.DisplayName;

			try
			{
				propertyEditingAction.Invoke(user, oldValue, newValue);

				_logger.AddEventRecord(EventKind.UserPropertyChanged, new[] { displayPropertyName, userName, oldValue?.ToString(), newValue?.ToString() },
					user.ObjectId, user.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.UserPropertyChangingError, new[] { displayPropertyName, userName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					user.ObjectId, user.TypeId, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// Same as LogPropertyEditing, but the values (such as a photo) are passed only to the
		/// action and never written to the journal.
		/// </summary>
		public void LogPropertyEditingWithoutValues<T>(Action<IUser, T, T> propertyEditingAction, IUser user, string displayPropertyName, T oldValue, T newValue)
		{
			string userName = user.DisplayName;

			try
			{
				propertyEditingAction.Invoke(user, oldValue, newValue);

				_logger.AddEventRecord(EventKind.UserPropertyChangedWithoutValues, new[] { displayPropertyName, userName },
					user.ObjectId, user.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.UserPropertyChangingWithoutValuesError, new[] { displayPropertyName, userName, exception.Message },
					user.ObjectId, user.TypeId, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// The user may be null (the action then decides what happens); the record is then keyed to
		/// zero ids and names the user "&lt;Null&gt;".
		/// </summary>
		public void LogRoleAdding(Action<IUser, IRole> action, IUser user, IRole role)
		{
			LogRoleChanging(action, user, role, EventKind.UserAddedToRole, EventKind.UserAddingToRoleError);
		}

		/// <summary>
		/// Same rules as LogRoleAdding. Whether the user was a member is decided by the action, so
		/// a completed action is always journaled.
		/// </summary>
		public void LogRoleRemoving(Action<IUser, IRole> action, IUser user, IRole role)
		{
			LogRoleChanging(action, user, role, EventKind.UserRemovedFromRole, EventKind.UserRemovingFromRoleError);
		}

		private void LogRoleChanging(Action<IUser, IRole> action, IUser user, IRole role, EventKind eventKind, EventKind errorEventKind)
		{
			string userName = user?.DisplayName ?? "<Null>";
			string roleName = role.Name;

			try
			{
				action.Invoke(user, role);

				_logger.AddEventRecord(eventKind, new[] { userName, roleName },
					user?.ObjectId ?? 0, user?.TypeId ?? 0, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(errorEventKind, new[] { userName, roleName, exception.Message },
					user?.ObjectId ?? 0, user?.TypeId ?? 0, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// The password itself never reaches the journal, only the fact of the change.
		/// </summary>
		public void LogPasswordChanging(Action<IUser> action, IUser user)
		{
			string userName = user.DisplayName;

			try
			{
				action.Invoke(user);

				_logger.AddEventRecord(EventKind.UserPasswordChanged, new[] { userName },
					user.ObjectId, user.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.UserPasswordChangingError, new[] { userName, exception.Message },
					user.ObjectId, user.TypeId, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// Only the name is captured before deletion; the ids come from the user afterwards.
		/// </summary>
		public void LogDeleting(Action deletingAction, IUser user)
		{
			string userName = user.DisplayName;

			try
			{
				deletingAction.Invoke();

				_logger.AddEventRecord(EventKind.UserDeleted, new[] { userName },
					user.ObjectId, user.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.UserDeletionError, new[] { userName, exception.Message },
					user.ObjectId, user.TypeId, Guid.Empty);
				throw;
			}
		}
	}
}
