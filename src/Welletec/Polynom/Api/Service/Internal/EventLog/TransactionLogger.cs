/*
 * Forwards transaction begin, commit and rollback to the shared EventLogger, and only the commit
 * call takes an action to run.
 */
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Логгер для транзакции.
    /// </summary>
    public class TransactionLogger(EventLogger eventLogger)
    {
        private readonly EventLogger _eventLogger = eventLogger;

        public void LogTransactionBeginning() => _eventLogger.LogTransactionBeginning();

        public void LogTransactionCommiting(Action action) => _eventLogger.LogTransactionCommiting(action);

        public void LogTransactionRollingBack() => _eventLogger.LogTransactionRollingBack();
    }
}
