// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands
{
    public interface IBusinessProcessCommand : IModelObject, IAbleToHaveName
    {
        int IconCode { get; }
        bool IsUserCommentNeeded { get; }
        void Execute(string comment);
    }
}
