// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses
{
    public interface IBusinessProcessDisplayItem { }
}
