// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.

namespace Welletec.Polynom.Wrapper.EventLogRecords
{
    public enum EventRecordTypes { Error, Event }
    public enum SessionResultTypes { Closed, Failed, Opened }
    public enum TransactionResultTypes { Commited, RolledBack, Undefined }
}
