/*
 * Wraps operations on references (creation, property edits, deletion, copying) so that each one
 * leaves a record in the event log through the shared EventLogger. Every method first runs the
 * caller's delegate. It then writes a success record tagged with the affected reference's object
 * id, type id and id. If the delegate throws, it writes an error record carrying the exception
 * message and rethrows the same exception, so callers still see the original failure.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для справочников.
	/// </summary>
	public class ReferenceLogger
	{
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="ReferenceLogger" />.
		/// </summary>
		public ReferenceLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// When creation throws, there is no reference to take ids from, so the error record uses
		/// 0, 0 and Guid.Empty and carries only the exception message.
		/// </summary>
		public IReference LogCreating(Func<IReference> creatingFunc)
		{
			try
			{
				var reference = creatingFunc.Invoke();

				_logger.AddEventRecord(EventKind.ReferenceCreated, new[] { reference.Name },
					reference.ObjectId, reference.TypeId, reference.Id);

				return reference;
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferenceCreationError, new[] { exception.Message }, 0, 0, Guid.Empty);
				throw;
			}
		}
		/// <summary>
		/// The delegate receives the old and new values, and both are written into the record
		/// through ToString. A null value becomes a null entry in the argument array rather than an
		/// exception.
		/// </summary>
		public void LogPropertyEditing<T>(Action<IReference, T, T> propertyEditingAction, IReference reference, string displayPropertyName, T oldValue, T newValue)
		{
			// The name is read before the delegate runs, so an edit of the name itself is logged
			// under the name the reference had before the change.
			string referenceName = reference.Name;

			try
			{
				propertyEditingAction.Invoke(reference, oldValue, newValue);

				_logger.AddEventRecord(EventKind.ReferencePropertyChanged, new[] { displayPropertyName, referenceName, oldValue?.ToString(), newValue?.ToString() },
					reference.ObjectId, reference.TypeId, reference.Id);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferencePropertyChangingError, new[] { displayPropertyName, referenceName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}
		/// <summary>
		/// Follows the same flow as LogPropertyEditing, but the old and new values go only to the
		/// delegate and never into the log record.
		/// </summary>
		public void LogPropertyEditingWithoutValues<T>(Action<IReference, T, T> propertyEditingAction, IReference reference, string displayPropertyName, T oldValue, T newValue)
		{
			string referenceName = reference.Name;

			try
			{
				propertyEditingAction.Invoke(reference, oldValue, newValue);

				_logger.AddEventRecord(EventKind.ReferencePropertyChangedWithoutValues, new[] { displayPropertyName, referenceName },
					reference.ObjectId, reference.TypeId, reference.Id);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferencePropertyChangingWithoutValuesError, new[] { displayPropertyName, referenceName, exception.Message },
					reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}

		public void LogDeleting(Action deletingAction, IReference reference)
        {
			string referenceName = reference.Name;

			try
			{
                deletingAction.Invoke();

				_logger.AddEventRecord(EventKind.ReferenceDeleted, new[] { referenceName },
					reference.ObjectId, reference.TypeId, reference.Id);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferenceDeletionError, new[] { referenceName, exception.Message },
					reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}

		/// <summary>
		/// The success record names both the source and the copy and takes its ids from the copy.
		/// The error record takes its ids from the source, since no copy was returned.
		/// </summary>
		public IReference LogCopying(Func<IReference, IReference> copyingFunc, IReference reference)
		{
			try
			{
				var copy = copyingFunc.Invoke(reference);

				_logger.AddEventRecord(EventKind.ReferenceCopied, new[] {
					reference.Name,
					copy.Name
				}, copy.ObjectId, copy.TypeId, copy.Id);

				return copy;
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferenceCopyingError, new[] {
					reference.Name,
					exception.Message
				}, reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}
	}
}
