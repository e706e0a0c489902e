// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs
{
    public interface ITicketsLog : IModelObject
    {
        IModelObject Owner { get; }
        IModelCollection<ITicketsLogRecord> CompletedTicketRecords { get; }
    }

    public interface ITicketsLogRecord : IModelObject
    {
        ITicket Ticket { get; }
        ITicketsLog Log { get; }
        string TicketName { get; }
        string TicketNumber { get; }
        DateTime TicketDateOfCompletion { get; }
    }
}
