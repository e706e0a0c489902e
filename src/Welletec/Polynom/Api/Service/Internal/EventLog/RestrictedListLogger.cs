/*
 * Wraps operations on restricted lists so that each leaves a record in the event log: creation,
 * property edits, deletion, and changing a list's flag for a role or for a group property owner.
 * Each method invokes the caller's delegate and then writes a success record. If the delegate
 * throws, it writes an error record with the message and rethrows the exception. Records are keyed
 * by the list's object id and type id, and the third id is always Guid.Empty here, whereas
 * reference records carry the reference's own id.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для ограничивающих списков.
	/// </summary>
	public class RestrictedListLogger
	{
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="RestrictedListLogger" />.
		/// </summary>
		public RestrictedListLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// When creation throws, there is no list to describe, so the error record uses 0, 0 and
		/// Guid.Empty and holds only the exception message.
		/// </summary>
		public IRestrictedList LogCreating(Func<IRestrictedList> creatingFunc)
		{
			try
			{
				var restrictedList = creatingFunc.Invoke();

				_logger.AddEventRecord(EventKind.RestrictedListCreated, new[] { restrictedList.Name },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);

				return restrictedList;
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RestrictedListCreationError, new[] { exception.Message }, 0, 0, Guid.Empty);
				throw;
			}
		}
		/// <summary>
		/// Old and new values are written via ToString, and a null value becomes a null entry in
		/// the record arguments.
		/// </summary>
		public void LogPropertyEditing<T>(Action<IRestrictedList, T, T> propertyEditingAction, IRestrictedList restrictedList, string displayPropertyName, T oldValue, T newValue)
		{
			// The name is captured before the edit, so a rename is logged under the name the list
			// had before the change.
			string restrictedListName = restrictedList.Name;

			try
			{
				propertyEditingAction.Invoke(restrictedList, oldValue, newValue);

				_logger.AddEventRecord(EventKind.RestrictedListPropertyChanged, new[] { displayPropertyName, restrictedListName, oldValue?.ToString(), newValue?.ToString() },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RestrictedListPropertyChangingError, new[] { displayPropertyName, restrictedListName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
				throw;
			}
		}
		/// <summary>
		/// Follows the same flow as LogPropertyEditing, but the values reach only the delegate. The
		/// record holds just the property name and the list name.
		/// </summary>
		public void LogPropertyEditingWithoutValues<T>(Action<IRestrictedList, T, T> propertyEditingAction, IRestrictedList restrictedList, string displayPropertyName, T oldValue, T newValue)
		{
			string restrictedListName = restrictedList.Name;

			try
			{
				propertyEditingAction.Invoke(restrictedList, oldValue, newValue);

				_logger.AddEventRecord(EventKind.RestrictedListPropertyChangedWithoutValues, new[] { displayPropertyName, restrictedListName },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RestrictedListPropertyChangingWithoutValuesError, new[] { displayPropertyName, restrictedListName, exception.Message },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
				throw;
			}
		}

		public void LogDeleting(Action deletingAction, IRestrictedList restrictedList)
		{

			string restrictedListName = restrictedList.Name;

			try
			{
				deletingAction.Invoke();

				_logger.AddEventRecord(EventKind.RestrictedListDeleted, new[] { restrictedListName },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RestrictedListDeletionError, new[] { restrictedListName, exception.Message },
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// The old and new booleans are logged as their ToString text, for example False and True
		/// when a flag is switched on for the role.
		/// </summary>
		public void LogRestrictedListForRoleChanging(Action changingAction, IRestrictedList restrictedList, IRole role, bool oldValue, bool newValue)
		{
			var restrictedListName = restrictedList.Name;
			var roleName = role.Name;

			try
			{
				changingAction.Invoke();

				_logger.AddEventRecord(EventKind.RestrictedListForRoleValueChanged, [restrictedListName, roleName, oldValue.ToString(), newValue.ToString()],
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.RestrictedListForRoleValueChangingError,
					[restrictedListName, roleName, oldValue.ToString(), newValue.ToString(), exception.Message],
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
				throw;
			}
		}

		/// <summary>
		/// The event kinds depend on the owner's runtime type: an owner that is an IElement gets
		/// the reference kinds, and any other owner gets the metadata kinds. In both records the
		/// ids still come from the restricted list, not from the owner.
		/// </summary>
		public void LogRestrictedListForGroupPropertyOwnerChanging(Action changingAction, IRestrictedList restrictedList, IGroupPropertyOwner groupPropertyOwner, bool oldValue, bool newValue)
		{
			var restrictedListName = restrictedList.Name;
			var groupPropertyOwnerName = groupPropertyOwner.Name;
			var isReference = groupPropertyOwner is IElement;
			var eventKind = groupPropertyOwner is IElement ? EventKind.RestrictedListForReferenceValueChanged : EventKind.RestrictedListForMetadataValueChanged;
			var eventErrorKind = isReference ? EventKind.RestrictedListForReferenceValueChangingError : EventKind.RestrictedListForMetadataValueChangingError;

			try
			{
				changingAction.Invoke();

				_logger.AddEventRecord(eventKind, [restrictedListName, groupPropertyOwnerName, oldValue.ToString(), newValue.ToString()],
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(eventErrorKind,
					[restrictedListName, groupPropertyOwnerName, oldValue.ToString(), newValue.ToString(), exception.Message],
					restrictedList.ObjectId, restrictedList.TypeId, Guid.Empty);
				throw;
			}
		}
	}
}
