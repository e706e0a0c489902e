// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess
{
    public interface IAccountableSecurityElementsContainerOwner
    {
        IAccountableSecurityElementsContainer Container { get; }
    }

    public interface IAccountableSecurityElementsContainer : IModelObject
    {
        IAccountableSecurityElementsContainerOwner AccountableSecurityElementsContainerOwner { get; }
        IModelCollection<ISecurityElement> SecurityElements { get; }
        bool IsReadOnly { get; }
        bool AddSecurityElement(ISecurityElement securityElement);
        bool RemoveSecurityElement(ISecurityElement securityElement);
        bool CanAddSecurityElement(ISecurityElement securityElement);
        bool CanRemoveSecurityElement(ISecurityElement securityElement);
    }

    public interface IApprovementStage : IModelObject, IAccountableSecurityElementsContainerOwner, IAbleToHaveChangeableName, IAbleToHaveName, IDeleteable
    {
        bool IsReadOnly { get; }
    }

    public interface ITicketStructureItemContextStorage : IModelObject, IAccountableSecurityElementsContainerOwner
    {
        IStructureItem StructureItem { get; }
        IStructureItem InheritedFrom { get; }
        bool IsRoot { get; }
        bool IsOverriden { get; set; }
        IModelCollection<IApprovementStage> ApprovementStages { get; }
        bool CanEditBusinessProcess { get; set; }
        IApprovementStage CreateApprovementStage(string name);
    }

    // The ticket settings of one structure item: who executes its tickets and which approval stages they pass. An
    // item takes them from the nearest item above it that overrides them; a reference is the root and always has its own.
    public class TicketStructureItemContextStorage : ModelObject, ITicketStructureItemContextStorage
    {
        private readonly TicketsManager _manager;
        private readonly ModelCollection<IApprovementStage> _stages;
        private bool _isOverriden;
        private bool _canEditBusinessProcess = true;

        public TicketStructureItemContextStorage(TicketsManager manager, IStructureItem structureItem) : base(manager.Registry, "TicketStructureItemContextStorage")
        {
            _manager = manager;
            StructureItem = structureItem;
            _stages = new ModelCollection<IApprovementStage>(SubscriptionsManager);
            Container = new AccountableSecurityElementsContainer(Registry, this, () => IsReadOnly);
        }

        public IStructureItem StructureItem { get; }
        public IAccountableSecurityElementsContainer Container { get; }
        public IModelCollection<IApprovementStage> ApprovementStages => _stages;
        public bool IsRoot => StructureItem is IReference;
        internal bool IsReadOnly => !IsRoot && !_isOverriden;

        // The item above: the parent group, else the catalog, else the reference.
        private IStructureItem Parent => StructureItem switch
        {
            IGroup group => (IStructureItem)group.ParentGroup ?? group.ParentCatalog,
            ICatalog catalog => catalog.Reference,
            _ => null
        };

        public IStructureItem InheritedFrom => Effective().StructureItem;

        internal ITicketStructureItemContextStorage Effective()
        {
            var parent = Parent;
            return !IsReadOnly || parent == null ? this : _manager.Settings(parent).Effective();
        }

        public bool IsOverriden
        {
            get => IsRoot || _isOverriden;
            set
            {
                if (IsRoot)
                {
                    throw new WrappersException("The settings of a reference are its own.");
                }
                _isOverriden = value;
                Changed(nameof(IsOverriden));
            }
        }

        public bool CanEditBusinessProcess
        {
            get => _canEditBusinessProcess;
            set { _canEditBusinessProcess = value; Changed(nameof(CanEditBusinessProcess)); }
        }

        public IApprovementStage CreateApprovementStage(string name)
        {
            if (IsReadOnly)
            {
                throw new WrappersException("The settings are inherited; override them first.");
            }
            var stage = new ApprovementStage(this, name);
            _stages.Assign(_stages.Append(stage));
            return stage;
        }

        internal void RemoveStage(IApprovementStage stage) => _stages.Assign(_stages.Where(s => s != stage));
    }

    // The users, roles, positions and departments that are accountable for a step; read-only while its settings are inherited.
    public class AccountableSecurityElementsContainer : ModelObject, IAccountableSecurityElementsContainer
    {
        private readonly ModelCollection<ISecurityElement> _elements;
        private readonly Func<bool> _isReadOnly;

        public AccountableSecurityElementsContainer(CommonModelRegistry registry, IAccountableSecurityElementsContainerOwner owner, Func<bool> isReadOnly)
            : base(registry, "AccountableSecurityElementsContainer")
        {
            AccountableSecurityElementsContainerOwner = owner;
            _isReadOnly = isReadOnly;
            _elements = new ModelCollection<ISecurityElement>(SubscriptionsManager);
        }

        public IAccountableSecurityElementsContainerOwner AccountableSecurityElementsContainerOwner { get; }
        public IModelCollection<ISecurityElement> SecurityElements => _elements;
        public bool IsReadOnly => _isReadOnly();

        public bool CanAddSecurityElement(ISecurityElement securityElement) =>
            !IsReadOnly && securityElement != null && securityElement.IsAlive && !_elements.Contains(securityElement)
            && securityElement is IUser or IRole or IPosition or IDepartment;

        public bool CanRemoveSecurityElement(ISecurityElement securityElement) => !IsReadOnly && _elements.Contains(securityElement);

        public bool AddSecurityElement(ISecurityElement securityElement)
        {
            if (!CanAddSecurityElement(securityElement))
            {
                return false;
            }
            _elements.Assign(_elements.Append(securityElement));
            return true;
        }

        public bool RemoveSecurityElement(ISecurityElement securityElement)
        {
            if (!CanRemoveSecurityElement(securityElement))
            {
                return false;
            }
            _elements.Assign(_elements.Where(e => e != securityElement));
            return true;
        }
    }

    // An approval stage of a structure item's tickets, with the users who approve there.
    public class ApprovementStage : ModelObject, IApprovementStage
    {
        private readonly TicketStructureItemContextStorage _storage;
        private string _name;

        public ApprovementStage(TicketStructureItemContextStorage storage, string name) : base(storage.Registry, "ApprovementStage")
        {
            _storage = storage;
            _name = name;
            Container = new AccountableSecurityElementsContainer(Registry, this, () => IsReadOnly);
        }

        public IAccountableSecurityElementsContainer Container { get; }
        public bool IsReadOnly => _storage.IsReadOnly;

        public string Name
        {
            get => _name;
            set
            {
                if (IsReadOnly)
                {
                    throw new WrappersException("The stage is inherited.");
                }
                _name = value;
                Changed(nameof(Name));
            }
        }

        public override void Delete()
        {
            if (IsReadOnly)
            {
                throw new WrappersException("The stage is inherited.");
            }
            base.Delete();
        }

        protected override void OnDeleted() => _storage.RemoveStage(this);
    }
}
