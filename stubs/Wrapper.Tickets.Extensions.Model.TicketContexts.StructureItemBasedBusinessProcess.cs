// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess
{
    public interface IAccountableSecurityElementsContainer { }
    public interface IAccountableSecurityElementsContainerOwner { }
    public interface IApprovementStage { }
    public interface ITicketStructureItemContextStorage { }
}
