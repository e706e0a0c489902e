using Welletec.Polynom.Api.Service.Internal.EventLog.Exceptions;
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// The one writer of the event log. Every logger is built over one instance, so all of them
    /// share the enabled flag and the place records go to: the innermost open transaction group,
    /// or the session group when no transaction is open. While logging is off nothing new is
    /// written.
    /// </summary>
    public class EventLogger
    {
        private readonly IEventLogRecordsModelRegistry _eventLogRecordsModelRegistry;

        private readonly IPropertiesModelRegistry _propertiesModelRegistry;

        private readonly object _syncObj = new();

        /// <summary>
        /// One entry per open transaction, innermost on top. A transaction begun while logging was
        /// off has a null entry, so the count always equals the number of open transactions.
        /// </summary>
        private readonly Stack<ITransactionRecordsGroup> _transactionGroups = new();

        private ISessionRecordsGroup _sessionGroup;

        private string _moduleName;

        private string _machineName;

        private bool _isLoggingEnabled = true;

        public EventLogger(IEventLogRecordsModelRegistry eventLogRecordsModelRegistry, IPropertiesModelRegistry propertiesModelRegistry)
        {
            _eventLogRecordsModelRegistry = eventLogRecordsModelRegistry;
            _propertiesModelRegistry = propertiesModelRegistry;
        }

        /// <summary>
        /// Can be switched only while no transaction is open; otherwise a transaction group could
        /// be left without its closing. Assigning the current value is always allowed.
        /// </summary>
        public bool IsLoggingEnabled
        {
            get
            {
                lock (_syncObj)
                {
                    return _isLoggingEnabled;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    if (_isLoggingEnabled == value)
                    {
                        return;
                    }

                    if (_transactionGroups.Count > 0)
                    {
                        throw new CannotChangeIsLoggingEnabledException();
                    }

                    _isLoggingEnabled = value;
                }
            }
        }

        /// <summary>
        /// Writes one record. The message is built from the kind and its parameters; a null
        /// parameter is written as "&lt;Null&gt;". Nothing is written while logging is off.
        /// </summary>
        public void AddRecord(EventKind eventKind, string[] parameters, int objectId, short typeId, EventRecordTypes type, Guid referenceId)
        {
            lock (_syncObj)
            {
                if (!_isLoggingEnabled)
                {
                    return;
                }

                _eventLogRecordsModelRegistry.CreateEventRecord(GetCurrentGroup(), FormatMessage(eventKind, parameters), DateTime.Now,
                    objectId, typeId, type, referenceId);
            }
        }

        /// <summary>
        /// A record of a change that succeeded. Records not tied to an object keep the zero ids
        /// and the empty Guid.
        /// </summary>
        public void AddEventRecord(EventKind eventKind, string[] parameters, int objectId = 0, short typeId = 0, Guid referenceId = default)
        {
            AddRecord(eventKind, parameters, objectId, typeId, EventRecordTypes.Event, referenceId);
        }

        /// <summary>
        /// A record of a change that failed; by convention the exception message is the last
        /// parameter.
        /// </summary>
        public void AddErrorRecord(EventKind eventKind, string[] parameters, int objectId = 0, short typeId = 0, Guid referenceId = default)
        {
            AddRecord(eventKind, parameters, objectId, typeId, EventRecordTypes.Error, referenceId);
        }

        /// <summary>
        /// Opens a session group for the current user. A session still open is closed first. The
        /// module and machine names are kept, so a group opened later on demand carries them too.
        /// </summary>
        public void LogSessionBeginning(string moduleName, string machineName)
        {
            lock (_syncObj)
            {
                CloseSessionGroup(SessionResultTypes.Closed);

                _moduleName = moduleName;
                _machineName = machineName;

                if (_isLoggingEnabled)
                {
                    OpenSessionGroup();
                }
            }
        }

        /// <summary>
        /// Closes the open session group. The group was written while logging was on, so it is
        /// completed even if logging has been turned off since.
        /// </summary>
        public void LogSessionClosing()
        {
            lock (_syncObj)
            {
                CloseSessionGroup(SessionResultTypes.Closed);
            }
        }

        public void LogSetExclusiveStateTrue(Action action, string userName)
        {
            LogSetExclusiveState(action, userName, EventKind.ExclusiveStateSet, EventKind.ExclusiveStateSettingError);
        }

        public void LogSetExclusiveStateFalse(Action action, string userName)
        {
            LogSetExclusiveState(action, userName, EventKind.ExclusiveStateReset, EventKind.ExclusiveStateResettingError);
        }

        private void LogSetExclusiveState(Action action, string userName, EventKind eventKind, EventKind errorEventKind)
        {
            try
            {
                action();
                AddEventRecord(eventKind, [userName]);
            }
            catch (Exception ex)
            {
                AddErrorRecord(errorEventKind, [userName, ex.Message]);
                throw;
            }
        }

        /// <summary>
        /// Opens a transaction group inside the innermost open group. While logging is off the
        /// transaction is still counted, so that the flag cannot change before it ends.
        /// </summary>
        public void LogTransactionBeginning()
        {
            lock (_syncObj)
            {
                ITransactionRecordsGroup transactionGroup = null;
                if (_isLoggingEnabled)
                {
                    var now = DateTime.Now;
                    transactionGroup = _eventLogRecordsModelRegistry.CreateTransactionRecordsGroup(GetCurrentGroup(), now, now,
                        TransactionResultTypes.Undefined);
                }

                _transactionGroups.Push(transactionGroup);
            }
        }

        /// <summary>
        /// Runs the commit; the group is closed as committed only when it returns. If the commit
        /// throws, the transaction stays open (a rollback is expected to follow) and the exception
        /// reaches the caller unchanged.
        /// </summary>
        public void LogTransactionCommiting(Action action)
        {
            action();

            lock (_syncObj)
            {
                CloseTransactionGroup(TransactionResultTypes.Commited);
            }
        }

        public void LogTransactionRollingBack()
        {
            lock (_syncObj)
            {
                CloseTransactionGroup(TransactionResultTypes.RolledBack);
            }
        }

        /// <summary>
        /// The innermost group written while logging was on; records outside any session open a
        /// session group on demand. Groups deleted since (the log was cleared) are passed over.
        /// </summary>
        private ITimedRecordsGroup GetCurrentGroup()
        {
            var transactionGroup = _transactionGroups.FirstOrDefault(group => group is { IsAlive: true });
            if (transactionGroup != null)
            {
                return transactionGroup;
            }

            return _sessionGroup is { IsAlive: true } ? _sessionGroup : OpenSessionGroup();
        }

        private ISessionRecordsGroup OpenSessionGroup()
        {
            var now = DateTime.Now;
            // The fifth argument is passed as 0, as for session groups added directly to the log.
            _sessionGroup = _eventLogRecordsModelRegistry.CreateSessionRecordsGroup(_eventLogRecordsModelRegistry.EventLogRoot,
                _moduleName ?? AppDomain.CurrentDomain.FriendlyName, _machineName ?? Environment.MachineName,
                GetCurrentUserId(), 0, now, now, SessionResultTypes.Opened);
            return _sessionGroup;
        }

        private void CloseSessionGroup(SessionResultTypes result)
        {
            if (_sessionGroup == null)
            {
                return;
            }

            _sessionGroup.ClosingDateTime = DateTime.Now;
            _sessionGroup.SessionResult = result;
            _sessionGroup = null;
        }

        /// <summary>
        /// A commit or rollback with no open transaction has nothing to close.
        /// </summary>
        private void CloseTransactionGroup(TransactionResultTypes result)
        {
            if (_transactionGroups.Count == 0)
            {
                return;
            }

            var transactionGroup = _transactionGroups.Pop();
            if (transactionGroup == null)
            {
                return;
            }

            transactionGroup.ClosingDateTime = DateTime.Now;
            transactionGroup.TransactionResult = result;
        }

        /// <summary>
        /// A session opened before anyone has logged in is recorded with user id 0.
        /// </summary>
        private int GetCurrentUserId()
        {
            return _propertiesModelRegistry.SecurityModelRegistry?.SecurityManager?.CurrentUser?.ObjectId ?? 0;
        }

        /// <summary>
        /// A general message is written as given; any other kind is written as its name followed by
        /// its parameters in order.
        /// </summary>
        private static string FormatMessage(EventKind eventKind, string[] parameters)
        {
            var values = (parameters ?? []).Select(parameter => parameter ?? "<Null>").ToArray();
            if (eventKind == EventKind.General)
            {
                return string.Join(" ", values);
            }

            return values.Length == 0
                ? eventKind.ToString()
                : $"{eventKind}: {string.Join("; ", values)}";
        }
    }
}
