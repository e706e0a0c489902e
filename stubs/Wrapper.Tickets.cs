// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.

namespace Welletec.Polynom.Wrapper.Tickets
{
    public enum TicketMessageType { Comment, None, SystemEvent }
    public enum TicketNature { Addition, Changing, Deletion, None }
    public enum TicketPriority { High, Low, Maximum, Medium, None }
    public enum TicketStatus { Active, Canceled, Completed, Inactive, None, Rejected, Returned }
}
