// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model
{
    public interface ITicket { }
    public interface ITicketConceptAppointer { }
    public interface ITicketMessage { }
    public interface ITicketMessagesOwner { }
    public interface ITicketsManager { }
    public interface ITicketsModelRegistry { }
}
