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

    // One step of a ticket's process (its execution or an approval stage): the users who may take it, the one who
    // has it, and whether it is done. The first available user has it at first.
    public class BusinessProcessDisplayItem : ModelObject, IBusinessProcessDisplayItem
    {
        private readonly Ticket _ticket;
        private readonly ModelCollection<IUser> _availableUsers;
        private IUser _currentAccountableUser;

        public BusinessProcessDisplayItem(Ticket ticket, string taskName, string natureOfWork, Func<IEnumerable<IUser>> users) : base(ticket.Registry, "BusinessProcessDisplayItem")
        {
            _ticket = ticket;
            TaskName = taskName;
            NatureOfWork = natureOfWork;
            _availableUsers = new ModelCollection<IUser>(SubscriptionsManager);
            Reset(users);
        }

        public string TaskName { get; }
        public string NatureOfWork { get; }
        public bool IsCompleted { get; private set; }
        public DateTime DateOfCompletion { get; private set; }
        public IModelCollection<IUser> AvailableAccountableUsers => _availableUsers;

        // The creator or the user who has the step hands it on while it is not done.
        public bool CanSetCurrentAccountableUser => !IsCompleted && !_ticket.IsOver && (_ticket.Me == _ticket.Creator || _ticket.Me == _currentAccountableUser);

        // The execution stays; an approval stage not passed yet can be dropped by the creator.
        public bool CanDelete => !IsCompleted && _ticket.BusinessProcessDisplayItems.FirstOrDefault() != this && _ticket.Me == _ticket.Creator && !_ticket.IsOver
            && _ticket.CurrentItem != this;

        public IUser CurrentAccountableUser
        {
            get => _currentAccountableUser;
            set
            {
                if (!CanSetCurrentAccountableUser)
                {
                    throw new WrappersException("The accountable user of this step cannot be changed now.");
                }
                if (value == null || !_availableUsers.Contains(value))
                {
                    throw new WrappersException("The user is not among the available accountable users of this step.");
                }
                _currentAccountableUser = value;
                Changed(nameof(CurrentAccountableUser));
            }
        }

        internal void Reset(Func<IEnumerable<IUser>> users)
        {
            _availableUsers.Assign(users());
            _currentAccountableUser = _availableUsers.FirstOrDefault();
            Changed(nameof(CurrentAccountableUser));
        }

        internal void Complete(bool completed)
        {
            IsCompleted = completed;
            DateOfCompletion = completed ? DateTime.Now : default;
            Changed(nameof(IsCompleted));
        }

        public override void Delete() => Delete(false);

        internal void Delete(bool force)
        {
            if (!force && !CanDelete)
            {
                throw new WrappersException("This step cannot be deleted.");
            }
            base.Delete();
        }

        protected override void OnDeleted() => _ticket.RemoveItem(this);
    }
}
