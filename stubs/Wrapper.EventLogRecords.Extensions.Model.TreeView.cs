// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.

namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView
{
    public class EventLogTree { }
}
