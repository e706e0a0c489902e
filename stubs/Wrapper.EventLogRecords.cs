// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.

using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.EventLogRecords
{
    public enum EventRecordTypes { Error, Event }
    public enum SessionResultTypes { Closed, Failed, Opened }
    public enum TransactionResultTypes { Commited, RolledBack, Undefined }

    // The runtime class of each model object kind; the class of a kind is named like the kind.
    public static class EventLogRootData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("EventLogRoot");
    }

    public static class EventRecordData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("EventRecord");
    }

    public static class RecordsGroupData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("RecordsGroup");
    }

    public static class SessionRecordsGroupData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("SessionRecordsGroup");
    }

    public static class TimedRecordsGroupData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TimedRecordsGroup");
    }

    public static class TransactionRecordsGroupData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TransactionRecordsGroup");
    }
}
