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

    // A step the current user can take in a ticket's process; a command that needs a comment is refused without one.
    public class BusinessProcessCommand : ModelObject, IBusinessProcessCommand
    {
        private readonly Action<string> _execute;

        public BusinessProcessCommand(CommonModelRegistry registry, string name, int iconCode, bool isUserCommentNeeded, Action<string> execute)
            : base(registry, "BusinessProcessCommand")
        {
            Name = name;
            IconCode = iconCode;
            IsUserCommentNeeded = isUserCommentNeeded;
            _execute = execute;
        }

        public string Name { get; }
        public int IconCode { get; }
        public bool IsUserCommentNeeded { get; }

        public void Execute(string comment)
        {
            if (IsUserCommentNeeded && string.IsNullOrWhiteSpace(comment))
            {
                throw new WrappersException($"The command '{Name}' needs a comment.");
            }
            _execute(comment);
        }
    }
}
