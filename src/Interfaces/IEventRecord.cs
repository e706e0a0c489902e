using System;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents a record of event log.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEventRecord : IApiObject
    {
        /// <summary>
        /// Text of a event message.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Message { get; }

        /// <summary>
        /// Type of event.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        EventRecordType Type { get; }

        /// <summary>
        /// Date-time when the record was created.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        DateTime DateTime { get; }

        /// <summary>
        /// An object to which the log entry belongs (can be null).
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IApiObject LoggedObject { get; }

        /// <summary>
        /// ID of an object to which the log entry belongs (can be empty).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        ApiObjectIdentifier LoggedObjectId { get; }

        /// <summary>
        /// The reference that triggered the entry creation (may be null, if the role <see cref="LoggedObject"/> is filled).
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IReference Reference { get; }

        /// <summary>
        /// The user who performed the important event, or <see cref="IUser"/> that designates the created API-service.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IUser User { get; }

        /// <summary>
        /// The result of the operation: if not value, then a single log record (not session), if <see cref="TransactionRecordsGroupResult.Success"/>, then session successfully committed, otherwise - session was aborted.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        TransactionRecordsGroupResult Result { get; }

        /// <summary>
        /// Wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord WrapperEventRecord { get; }
    }
}
