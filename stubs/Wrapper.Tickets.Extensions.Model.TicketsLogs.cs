// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs
{
    public interface ITicketsLog { }
    public interface ITicketsLogRecord { }
}
