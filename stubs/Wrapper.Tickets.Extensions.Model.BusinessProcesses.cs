// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses
{
    public interface IBusinessProcessDisplayItem : IModelObject, IDeleteable
    {
        IUser CurrentAccountableUser { get; set; }
        bool CanSetCurrentAccountableUser { get; }
        string NatureOfWork { get; }
        string TaskName { get; }
        bool IsCompleted { get; }
        DateTime DateOfCompletion { get; }
        bool CanDelete { get; }
        IModelCollection<IUser> AvailableAccountableUsers { get; }
    }
}
