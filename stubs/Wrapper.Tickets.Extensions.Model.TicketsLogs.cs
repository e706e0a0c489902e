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

    // The completed tickets about one object, newest last.
    public class TicketsLog : ModelObject, ITicketsLog
    {
        private readonly ModelCollection<ITicketsLogRecord> _records;

        public TicketsLog(CommonModelRegistry registry, IModelObject owner) : base(registry, "TicketsLog")
        {
            Owner = owner;
            _records = new ModelCollection<ITicketsLogRecord>(SubscriptionsManager);
        }

        public IModelObject Owner { get; }
        public IModelCollection<ITicketsLogRecord> CompletedTicketRecords => _records;

        internal void Add(ITicket ticket) => _records.Assign(_records.Append(new TicketsLogRecord(this, ticket)));
    }

    // What the log keeps of a completed ticket: its name, number and date of completion at that time.
    public class TicketsLogRecord : ModelObject, ITicketsLogRecord
    {
        public TicketsLogRecord(TicketsLog log, ITicket ticket) : base(log.Registry, "TicketsLogRecord")
        {
            Log = log;
            Ticket = ticket;
            TicketName = ticket.Name;
            TicketNumber = ticket.Number;
            TicketDateOfCompletion = ticket.DateOfCompletion;
        }

        public ITicket Ticket { get; }
        public ITicketsLog Log { get; }
        public string TicketName { get; }
        public string TicketNumber { get; }
        public DateTime TicketDateOfCompletion { get; }
    }
}
