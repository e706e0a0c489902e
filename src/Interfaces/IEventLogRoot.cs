using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents the root of event log (also referred to the root of system journal). May contain
    /// its records only.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEventLogRoot : IRecordsGroup
    {
        /// <summary>
        /// Sets to add a record to the specified session log without creating a api object.
        /// </summary>
        /// <remarks>
        /// This operation is dangerous.
        /// </remarks>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        ISessionRecordsGroup AddSessionRecordsGroupDirectly(String moduleName,
                                                            String machineName,
                                                            IUser user,
                                                            DateTime openingDateTime,
                                                            DateTime closingDateTime,
                                                            SessionRecordsGroupResult result);

        /// <summary>
        /// Groups transaction records according to return account.
        /// </summary>
        IModelCollection<ISessionRecordsGroup> SessionRecordsGroups { get; }

        /// <summary>
        /// Determines whether the logging is enabled.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsLoggingEnabled { get; set; }

        /// <summary>
        /// Determines whether the logging is uses global storage time.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsLoggingEnabledGlobal { get; set; }

        /// <summary>
        /// Determines whether the autoclear is enabled.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsAutoClearEnabled { get; set; }

        /// <summary>
        /// Date-time length to store the documents in the history.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int AutoClearHistoryStorageTimeInDays { get; set; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRoot WrapperEventLogRoot { get; }

        /// <summary>
        /// It is forbidden to call this methot outside special service which is created to register the reference records.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddRecord(string message, EventRecordType type);

        /// <summary>
        /// It is forbidden to call this methot outside special service which is created to register the reference records.
        /// The record type automatically changes to <see cref="EventRecordType.InformationModifyLocked"/>
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddRecord(string message, EventRecordType type, IApiObject apiObject);

        /// <summary>
        /// It is forbidden to call this methot outside special service (maintenance) which is created to delete unneccessary records.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void ClearLog();

        /// <summary>
        /// Returns a list of records, including some substring in the message (ignoring the case of letters).
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        IModelCollection<IEventRecord> FindEventRecordsContainsMessage(string message);

        /// <summary>
        /// Returns a list of records, including some substring in the message (ignoring the case of letters).
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        IModelCollection<IEventRecord> FindEventRecordsContainsMessage(string message, DateTime startDateTime, DateTime finishDateTime);
    }
}
