// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.

namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model
{
    public interface IEventLogRecordsModelRegistry { }
    public interface IEventLogRoot { }
    public interface IEventRecord { }
    public interface IRecordsGroup { }
    public interface ISessionRecordsGroup { }
    public interface ITimedRecordsGroup { }
    public interface ITransactionRecordsGroup { }
}
