/*
 * Logs a change of the storage's Bk value through the shared EventLogger. It writes a success
 * record or, on an exception, an error record before rethrowing.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для хранилища.
	/// </summary>
	public class StorageLogger
	{
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="StorageLogger" />.
		/// </summary>
		public StorageLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Only newBk reaches the action, and oldBk is used only in the records. Both records carry
		/// 0, 0 and Guid.Empty as ids.
		/// </summary>
		public void LogBkChanged(Action<IStorage, string> action, IStorage storage, string oldBk, string newBk)
		{
			try
			{
				action.Invoke(storage, newBk);

				_logger.AddEventRecord(EventKind.StorageBkChanged, [oldBk, newBk],
					0, 0, Guid.Empty);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.StorageBkChangingError, [oldBk, newBk, exception.Message],
					0, 0, Guid.Empty);
				throw;
			}
		}
	}
}
