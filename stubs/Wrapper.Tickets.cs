// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.

using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Tickets
{
    public enum TicketMessageType { Comment, None, SystemEvent }
    public enum TicketNature { Addition, Changing, Deletion, None }
    public enum TicketPriority { High, Low, Maximum, Medium, None }
    public enum TicketStatus { Active, Canceled, Completed, Inactive, None, Rejected, Returned }

    // The runtime class of each model object kind; the class of a kind is named like the kind.
    public static class TicketData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Ticket");
    }

    public static class TicketConceptAppointerData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TicketConceptAppointer");
    }

    public static class TicketMessageData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TicketMessage");
    }

    public static class TicketsLogRecordData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TicketsLogRecord");
    }

    public static class TicketsManagerData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("TicketsManager");
    }
}
