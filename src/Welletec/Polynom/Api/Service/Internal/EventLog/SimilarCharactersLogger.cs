/*
 * Wraps property edits of a similar-characters set so that each leaves a record in the event log.
 * The caller's delegate runs and a success record is written; if the delegate throws, an error
 * record with the exception message is written and the exception is rethrown.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для наборов похожих символов.
	/// </summary>
	public class SimilarCharactersLogger
    {
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="SimilarCharactersLogger" />.
		/// </summary>
		public SimilarCharactersLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// No name of the set is logged. The record holds the property name and the old and new
		/// values as text, with null values passed as null entries.
		/// </summary>
		public void LogPropertyEditing<T>(Action<ISimilarCharacters, T, T> propertyEditingAction, ISimilarCharacters similarCharacters, string displayPropertyName, T oldValue, T newValue)
		{
			try
			{
				propertyEditingAction.Invoke(similarCharacters, oldValue, newValue);

				_logger.AddEventRecord(EventKind.SimilarCharactersPropertyChanged, new[] { displayPropertyName, oldValue?.ToString(), newValue?.ToString() },
					similarCharacters.ObjectId, similarCharacters.TypeId, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.SimilarCharactersPropertyChangingError, new[] { displayPropertyName, oldValue?.ToString(), newValue?.ToString(), exception.Message },
					similarCharacters.ObjectId, similarCharacters.TypeId, Guid.Empty);
				throw;
			}
		}
	}
}
