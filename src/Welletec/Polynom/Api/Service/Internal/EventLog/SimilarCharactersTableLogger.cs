/*
 * Wraps property edits of a similar-characters table so that each leaves a record in the event
 * log. The caller's delegate runs, then a success record keyed by the table's object id and type
 * id is written. If the delegate throws, an error record with its message is written and the
 * exception is rethrown.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для таблиц похожих символов.
	/// </summary>
	public class SimilarCharactersTableLogger
    {
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="SimilarCharactersTableLogger" />.
		/// </summary>
		public SimilarCharactersTableLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// The record holds only the property name and the old and new values as text, and the
		/// table's name is not included.
		/// </summary>
		public void LogPropertyEditing<T>(Action<ISimilarCharactersTable, T, T> propertyEditingAction, ISimilarCharactersTable similarCharactersTable, string displayPropertyName, T oldValue, T newValue)
		{
			try
			{
				propertyEditingAction.Invoke(similarCharactersTable, oldValue, newValue);

				_logger.AddEventRecord(EventKind.SimilarCharactersTablePropertyChanged, new[] { displayPropertyName, oldValue?.ToString(), newValue?.ToString() },
					similarCharactersTable.ObjectId, similarCharactersTable.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.SimilarCharactersTablePropertyChangingError, new[] { displayPropertyName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					similarCharactersTable.ObjectId, similarCharactersTable.TypeId, Guid.Empty);
				throw;
			}
		}
	}
}
