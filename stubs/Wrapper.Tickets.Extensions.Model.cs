// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs;

namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model
{
    public interface ITicketMessagesOwner
    {
        IModelCollection<ITicketMessage> Messages { get; }
        ITicketMessage CreateComment(string body);
    }

    public interface ITicketMessage : IModelObject, ITicketMessagesOwner, IDeleteable
    {
        bool CanEdit { get; }
        bool CanComment { get; }
        ITicketMessagesOwner Owner { get; }
        string Header { get; }
        string Body { get; set; }
        bool IsEdited { get; }
        DateTime DateOfCreation { get; }
        IUser Author { get; }
        TicketMessageType MessageType { get; }
    }

    public interface ITicket : IModelObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IDeleteable,
        IPropertyOwner, IPropertyValueOwner, IFilesOwner, ITicketMessagesOwner
    {
        TicketStatus Status { get; }
        TicketPriority Priority { get; set; }
        TicketNature Nature { get; set; }
        IUser Creator { get; }
        IUser CurrentAccountableUser { get; }
        DateTime DateOfCreation { get; }
        DateTime DateOfCompletion { get; }
        DateTime DateOfStart { get; }
        DateTime PlannedDateOfCompletion { get; set; }
        string Number { get; set; }
        string StructureItemLocation { get; }
        string ObjectLocation { get; }
        IModelCollection<ITicketMessage> Comments { get; }
        IModelCollection<ITicketMessage> SystemEvents { get; }
        IModelCollection<IBusinessProcessDisplayItem> BusinessProcessDisplayItems { get; }
        IEnumerable<IBusinessProcessCommand> Commands { get; }
        bool CanComment { get; }
        bool CanDelete { get; }
        bool CanRevoke { get; }
        bool CanAddApprovementStage { get; }
        bool CanEditAdditionalProperties { get; }
        bool CanEditAttachments { get; }
        bool CanEditCurrentAccountableUser { get; }
        bool CanEditDescription { get; }
        bool CanEditName { get; }
        bool CanEditNature { get; }
        bool CanEditNumber { get; }
        bool CanEditObjectLocation { get; }
        bool CanEditPlannedDateOfCompletion { get; }
        bool CanEditPriority { get; }
        bool CanEditStructureItemLocation { get; }
        void SetCurrentAccountableUser(IUser user, string comment);
        void SetObjectLocation(string newObjectLocation, string comment);
        void SetStructureItemLocation(string newStructureItemLocation, string comment, bool isNeededToResetExecutors, bool isNeededToResetApprovers);
        void ReportToAdministrator(string reportMessage);
        void AddApprovementStage();
        void Revoke(string comment);
    }

    public interface ITicketConceptAppointer : IModelObject, IAbleToHaveId, IConceptAppointer
    {
    }

    public interface ITicketsManager : IModelObject, INumeratorOwner
    {
        IModelCollection<ITicket> AllTickets { get; }
        IModelCollection<ITicket> MyInactiveTickets { get; }
        IModelCollection<ITicket> MyOutgoingTickets { get; }
        IModelCollection<ITicket> MyFinishedTickets { get; }
        IModelCollection<ITicket> MyIncomingTickets { get; }
        IModelCollection<ITicket> MyProcessedTickets { get; }
        ITicketConceptAppointer ConceptAppointer { get; }
        INumerator Numerator { get; }
        ITicketStructureItemContextStorage GetAccountableUsersSettingsFor(IStructureItem structureItem);
        ITicket CreateTicket(string structureItemLocation);
        ITicketsLog GetTicketsLog(IClassificationItem classificationItem);
    }

    // The registry the host builds first; it reaches the properties registry and, through it,
    // the common, security, storage and measurements registries.
    public interface ITicketsModelRegistry : IModelRegistry
    {
        IPropertiesModelRegistry PropertiesModelRegistry { get; }
        ICommonModelRegistry CommonModelRegistry { get; }
        ITicketsManager TicketsManager { get; }
        IConcept TicketConcept { get; }
        IPropertyDefinition NumberPropertyDefinition { get; }
        IPropertyDefinition PlannedDateOfCompletionPropertyDefinition { get; }
        IPropertyDefinition TicketCurrentAccountableUserPropertyDefinition { get; }
        IPropertyDefinition TicketInitiatorPropertyDefinition { get; }
        IPropertyDefinition TicketNaturePropertyDefinition { get; }
        IPropertyDefinition TicketPriorityPropertyDefinition { get; }
        IPropertyDefinition TicketStatusPropertyDefinition { get; }
    }

    // The in-memory engine as a whole: its store and its properties registry, over one object space, with the
    // tickets manager, the ticket concept and the ticket property definitions in their own group.
    public class TicketsModelRegistry : ITicketsModelRegistry
    {
        private TicketsModelRegistry(IObjectSpace objectSpace, IObjectIdGenerator objectIdGenerator)
        {
            var common = new CommonModelRegistry(objectIdGenerator, objectSpace.SubscriptionsManager);
            CommonModelRegistry = common;
            common.FullMetaInformation = new FullMetaInformation(common);
            var properties = new PropertiesModelRegistry(common, objectSpace);
            PropertiesModelRegistry = properties;
            TicketConcept = new Concept((ConceptsPackageRegistry)PropertiesModelRegistry.ConceptsPackageRegistry, null, null, "Ticket", "Ticket", Engine.Core.Entity.CoreObjectStorageType.Permanent);
            var definitions = properties.PropertyDefinitionsPackageRegistry;
            var group = ((PropDefCatalog)definitions.AllPropDefsCatalog).CreatePropertyDefinitionCatalogNode("Tickets");
            NumberPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Number", "TicketNumber");
            PlannedDateOfCompletionPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.DateTime, "Planned date of completion", "TicketPlannedDateOfCompletion");
            TicketCurrentAccountableUserPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Current accountable user", "TicketCurrentAccountableUser");
            TicketInitiatorPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Initiator", "TicketInitiator");
            TicketNaturePropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Nature", "TicketNature");
            TicketPriorityPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Priority", "TicketPriority");
            TicketStatusPropertyDefinition = definitions.CreatePropertyDefinition(group, PropertyDefinitionType.String, "Status", "TicketStatus");
            TicketsManager = new TicketsManager(properties, TicketConcept);
        }

        public static ITicketsModelRegistry Create(IObjectSpace objectSpace, IObjectIdGenerator objectIdGenerator) => new TicketsModelRegistry(objectSpace, objectIdGenerator);

        public IPropertiesModelRegistry PropertiesModelRegistry { get; }
        public ICommonModelRegistry CommonModelRegistry { get; }
        public ITicketsManager TicketsManager { get; }
        public IConcept TicketConcept { get; }
        public IPropertyDefinition NumberPropertyDefinition { get; }
        public IPropertyDefinition PlannedDateOfCompletionPropertyDefinition { get; }
        public IPropertyDefinition TicketCurrentAccountableUserPropertyDefinition { get; }
        public IPropertyDefinition TicketInitiatorPropertyDefinition { get; }
        public IPropertyDefinition TicketNaturePropertyDefinition { get; }
        public IPropertyDefinition TicketPriorityPropertyDefinition { get; }
        public IPropertyDefinition TicketStatusPropertyDefinition { get; }
        public IModelObject GetObject(CoreObjectIdentifier identifier) => PropertiesModelRegistry.GetObject(identifier);
    }

    // The tickets: every ticket, the lists of the current user, the settings of the structure items, the numerator
    // that numbers new tickets, the appointer of the tickets' concepts and the logs of completed tickets.
    public class TicketsManager : ModelObject, ITicketsManager
    {
        private readonly List<Ticket> _tickets = new List<Ticket>();
        private readonly ModelCollection<ITicket> _all;
        private readonly ModelCollection<ITicket> _myInactive;
        private readonly ModelCollection<ITicket> _myOutgoing;
        private readonly ModelCollection<ITicket> _myFinished;
        private readonly ModelCollection<ITicket> _myIncoming;
        private readonly ModelCollection<ITicket> _myProcessed;
        private readonly Dictionary<IStructureItem, TicketStructureItemContextStorage> _settings = new Dictionary<IStructureItem, TicketStructureItemContextStorage>();
        private readonly Dictionary<IClassificationItem, TicketsLog> _logs = new Dictionary<IClassificationItem, TicketsLog>();
        private readonly Numerator _numerator;
        private readonly TicketConceptAppointer _appointer;

        public TicketsManager(PropertiesModelRegistry properties, IConcept ticketConcept) : base((CommonModelRegistry)properties.CommonModelRegistry, "TicketsManager")
        {
            Properties = properties;
            StorageType = Engine.Core.Entity.CoreObjectStorageType.Permanent;
            _all = new ModelCollection<ITicket>(SubscriptionsManager);
            _myInactive = new ModelCollection<ITicket>(SubscriptionsManager);
            _myOutgoing = new ModelCollection<ITicket>(SubscriptionsManager);
            _myFinished = new ModelCollection<ITicket>(SubscriptionsManager);
            _myIncoming = new ModelCollection<ITicket>(SubscriptionsManager);
            _myProcessed = new ModelCollection<ITicket>(SubscriptionsManager);
            _numerator = new Numerator(Registry, this);
            _appointer = new TicketConceptAppointer(Registry);
            _appointer.AddConcept(ticketConcept);
        }

        public PropertiesModelRegistry Properties { get; }
        public IUser CurrentUser => Properties.SecurityModelRegistry.SecurityManager.CurrentUser;
        public IModelCollection<ITicket> AllTickets => _all;
        public IModelCollection<ITicket> MyInactiveTickets => Refreshed(_myInactive);
        public IModelCollection<ITicket> MyOutgoingTickets => Refreshed(_myOutgoing);
        public IModelCollection<ITicket> MyFinishedTickets => Refreshed(_myFinished);
        public IModelCollection<ITicket> MyIncomingTickets => Refreshed(_myIncoming);
        public IModelCollection<ITicket> MyProcessedTickets => Refreshed(_myProcessed);
        public ITicketConceptAppointer ConceptAppointer => _appointer;
        public INumerator Numerator => _numerator;

        // The settings of the item, made the first time they are asked for.
        public ITicketStructureItemContextStorage GetAccountableUsersSettingsFor(IStructureItem structureItem) => Settings(structureItem);

        internal TicketStructureItemContextStorage Settings(IStructureItem structureItem)
        {
            if (structureItem == null)
            {
                throw new ArgumentNullException(nameof(structureItem));
            }
            if (!_settings.TryGetValue(structureItem, out var settings))
            {
                settings = new TicketStructureItemContextStorage(this, structureItem);
                _settings.Add(structureItem, settings);
            }
            return settings;
        }

        // The structure item (reference, catalog or group) at the location.
        internal IStructureItem ResolveStructureItem(string structureItemLocation) =>
            (string.IsNullOrEmpty(structureItemLocation) ? null : new Location(structureItemLocation, Registry).TargetObject as IStructureItem)
            ?? throw new WrappersException($"No structure item is at '{structureItemLocation}'.");

        public ITicket CreateTicket(string structureItemLocation)
        {
            var structureItem = ResolveStructureItem(structureItemLocation);
            var ticket = new Ticket(this, structureItem, structureItemLocation, _numerator.NextNumber());
            _tickets.Add(ticket);
            Refresh();
            return ticket;
        }

        public ITicketsLog GetTicketsLog(IClassificationItem classificationItem)
        {
            if (classificationItem == null)
            {
                throw new ArgumentNullException(nameof(classificationItem));
            }
            if (!_logs.TryGetValue(classificationItem, out var log))
            {
                log = new TicketsLog(Registry, classificationItem);
                _logs.Add(classificationItem, log);
            }
            return log;
        }

        // A completed ticket is written in the log of the object it is about.
        internal void Completed(Ticket ticket)
        {
            if (ticket.ObjectLocation != null && new Location(ticket.ObjectLocation, Registry).TargetObject is IClassificationItem item)
            {
                ((TicketsLog)GetTicketsLog(item)).Add(ticket);
            }
        }

        internal void Forget(Ticket ticket)
        {
            _tickets.Remove(ticket);
            Refresh();
        }

        private ModelCollection<ITicket> Refreshed(ModelCollection<ITicket> collection)
        {
            Refresh();
            return collection;
        }

        // The lists of the current user: drafts, what they started and is running, what is over, what waits for them,
        // and what they have worked on.
        internal void Refresh()
        {
            var me = CurrentUser;
            _all.Assign(_tickets);
            Assign(_myInactive, _tickets.Where(t => t.Creator == me && t.Status == TicketStatus.Inactive));
            Assign(_myOutgoing, _tickets.Where(t => t.Creator == me && t.IsRunning));
            Assign(_myFinished, _tickets.Where(t => t.Creator == me && t.IsOver));
            Assign(_myIncoming, _tickets.Where(t => t.IsRunning && t.CurrentAccountableUser == me));
            Assign(_myProcessed, _tickets.Where(t => t.HasBeenProcessedBy(me) && !(t.IsRunning && t.CurrentAccountableUser == me)));
        }

        private static void Assign(ModelCollection<ITicket> collection, IEnumerable<ITicket> tickets)
        {
            var items = tickets.ToList();
            if (!items.SequenceEqual(collection))
            {
                collection.Assign(items);
            }
        }
    }

    // The appointer of the concepts that every ticket has; the ticket concept is appointed from the start.
    public class TicketConceptAppointer : ModelObject, ITicketConceptAppointer
    {
        private readonly ConceptAppointing _appointing;

        public TicketConceptAppointer(CommonModelRegistry registry) : base(registry, "TicketConceptAppointer")
        {
            StorageType = Engine.Core.Entity.CoreObjectStorageType.Permanent;
            _appointing = new ConceptAppointing(this, () => null, Enumerable.Empty<IConceptAppointer>);
        }

        public IModelCollection<IConcept> Concepts => _appointing.Concepts;
        public IModelCollection<IAppointedConcept> AppointedConcepts => _appointing.AppointedConcepts;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => _appointing.AllAppointedConcepts;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => _appointing.EffectiveAppointedConcepts;
        public IConceptAppointer SuperAppointer => null;
        public IModelCollection<IConceptAppointer> SubAppointers => _subAppointers ??= new ModelCollection<IConceptAppointer>(SubscriptionsManager);
        private ModelCollection<IConceptAppointer> _subAppointers;
        public bool IsReverseOrder { get => _appointing.IsReverseOrder; set => _appointing.IsReverseOrder = value; }
        public IAppointedConcept AddConcept(IConcept concept) => _appointing.AddConcept(concept);
        public bool RemoveConcept(IConcept concept) => _appointing.RemoveConcept(concept);
        public IAppointedConcept GetAppointedConcept(IConcept concept) => _appointing.GetAppointedConcept(concept);
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => _appointing.GetOverlappedAppointedConcept(appointedConcept);
    }

    // A ticket about a structure item: it is drafted by its creator, sent to work to an executor, then approved
    // stage by stage until it is completed; it can be rejected, returned or revoked on the way. Its messages are
    // the comments of the users and the events of its process; it holds files and property values.
    public class Ticket : ModelObject, ITicket, IHoldsPropertyValues
    {
        private readonly TicketsManager _manager;
        private readonly ModelCollection<ITicketMessage> _messages;
        private readonly ModelCollection<ITicketMessage> _comments;
        private readonly ModelCollection<ITicketMessage> _systemEvents;
        private readonly ModelCollection<IBusinessProcessDisplayItem> _items;
        private readonly ModelCollection<IFile> _files;
        private readonly Dictionary<string, BusinessProcessCommand> _commands = new Dictionary<string, BusinessProcessCommand>();
        private readonly HashSet<IUser> _processedBy = new HashSet<IUser>();
        private string _name;
        private string _description;
        private string _number;
        private TicketStatus _status = TicketStatus.Inactive;
        private TicketPriority _priority = TicketPriority.Medium;
        private TicketNature _nature = TicketNature.None;
        private DateTime _plannedDateOfCompletion;
        private int _step;

        public Ticket(TicketsManager manager, IStructureItem structureItem, string structureItemLocation, string number) : base(manager.Registry, "Ticket")
        {
            _manager = manager;
            _number = number;
            StructureItem = structureItem;
            StructureItemLocation = structureItemLocation;
            Creator = manager.CurrentUser;
            DateOfCreation = DateTime.Now;
            _messages = new ModelCollection<ITicketMessage>(SubscriptionsManager);
            _comments = new ModelCollection<ITicketMessage>(SubscriptionsManager);
            _systemEvents = new ModelCollection<ITicketMessage>(SubscriptionsManager);
            _items = new ModelCollection<IBusinessProcessDisplayItem>(SubscriptionsManager);
            _files = new ModelCollection<IFile>(SubscriptionsManager);
            PropertyValues = new OwnerPropertyValues(manager.Properties, this);
            _allContracts = new ModelCollection<IContract>(SubscriptionsManager);
            _contractsSubscriber = new Subscriber(SubscriptionsManager) { EventProcessing = (_, _, _, _) => RefreshContracts() };
            _contractsSubscriber.SubscribeTo(InheritedConcepts);
            _contractsSubscriber.SubscribeTo(RealizedContracts);
            RefreshContracts();
            _items.Assign(new[] { new BusinessProcessDisplayItem(this, "Execution", "Execution of the ticket", () => ExecutorsOf(StructureItem)) });
            AddStagesOf(StructureItem);
            AddSystemEvent("Created", null);
        }

        public OwnerPropertyValues PropertyValues { get; }
        public IStructureItem StructureItem { get; private set; }
        public string Name { get => _name; set { CheckEdit(CanEditName, nameof(Name)); _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { CheckEdit(CanEditDescription, nameof(Description)); _description = value; Changed(nameof(Description)); } }
        public string Number { get => _number; set { CheckEdit(CanEditNumber, nameof(Number)); _number = value; Changed(nameof(Number)); } }
        public TicketPriority Priority { get => _priority; set { CheckEdit(CanEditPriority, nameof(Priority)); _priority = value; Changed(nameof(Priority)); } }
        public TicketNature Nature { get => _nature; set { CheckEdit(CanEditNature, nameof(Nature)); _nature = value; Changed(nameof(Nature)); } }

        public DateTime PlannedDateOfCompletion
        {
            get => _plannedDateOfCompletion;
            set { CheckEdit(CanEditPlannedDateOfCompletion, nameof(PlannedDateOfCompletion)); _plannedDateOfCompletion = value; Changed(nameof(PlannedDateOfCompletion)); }
        }

        public TicketStatus Status => _status;
        public IUser Creator { get; }
        public DateTime DateOfCreation { get; }
        public DateTime DateOfStart { get; private set; }
        public DateTime DateOfCompletion { get; private set; }
        public string StructureItemLocation { get; private set; }
        public string ObjectLocation { get; private set; }
        public IModelCollection<ITicketMessage> Messages => _messages;
        public IModelCollection<ITicketMessage> Comments => _comments;
        public IModelCollection<ITicketMessage> SystemEvents => _systemEvents;
        public IModelCollection<IBusinessProcessDisplayItem> BusinessProcessDisplayItems => _items;
        public IModelCollection<IFile> Files => _files;

        // The item of the step the ticket is at: the execution first, then each approval stage.
        internal BusinessProcessDisplayItem CurrentItem => IsRunning && _step < _items.Count ? (BusinessProcessDisplayItem)_items[_step] : null;
        public IUser CurrentAccountableUser => CurrentItem?.CurrentAccountableUser;
        internal IUser Me => _manager.CurrentUser;
        internal bool IsRunning => _status is TicketStatus.Active or TicketStatus.Returned;
        internal bool IsOver => _status is TicketStatus.Completed or TicketStatus.Canceled or TicketStatus.Rejected;
        private bool IsEditableByMe => Creator == Me && !IsOver;
        internal bool HasBeenProcessedBy(IUser user) => _processedBy.Contains(user);

        public bool CanComment => _status != TicketStatus.Canceled;
        public bool CanDelete => Creator == Me && _status == TicketStatus.Inactive;
        public bool CanRevoke => IsEditableByMe;
        public bool CanAddApprovementStage => IsEditableByMe && _manager.Settings(StructureItem).Effective().CanEditBusinessProcess;
        public bool CanEditAdditionalProperties => IsEditableByMe;
        public bool CanEditAttachments => IsEditableByMe;
        public bool CanEditCurrentAccountableUser => CurrentItem?.CanSetCurrentAccountableUser ?? false;
        public bool CanEditDescription => IsEditableByMe;
        public bool CanEditName => IsEditableByMe;
        public bool CanEditNature => IsEditableByMe;
        public bool CanEditNumber => IsEditableByMe;
        public bool CanEditObjectLocation => IsEditableByMe;
        public bool CanEditPlannedDateOfCompletion => IsEditableByMe;
        public bool CanEditPriority => IsEditableByMe;
        public bool CanEditStructureItemLocation => IsEditableByMe;

        private static void CheckEdit(bool allowed, string what)
        {
            if (!allowed)
            {
                throw new WrappersException($"The ticket's {what} cannot be changed now.");
            }
        }

        // The users that the security elements stand for: a role, a position or a department gives its users.
        internal static IEnumerable<IUser> UsersOf(IEnumerable<ISecurityElement> elements) => elements.SelectMany(element => element switch
        {
            IUser user => new[] { user },
            IRole role => role.AllUsers,
            IPosition position => position.Users,
            IDepartment department => department.Positions.SelectMany(p => p.Users).Concat(UsersOf(department.SubDepartments)),
            _ => Enumerable.Empty<IUser>()
        }).Distinct().ToList();

        private IEnumerable<IUser> ExecutorsOf(IStructureItem structureItem) =>
            UsersOf(((TicketStructureItemContextStorage)_manager.Settings(structureItem).Effective()).Container.SecurityElements);

        private void AddStagesOf(IStructureItem structureItem)
        {
            var stages = _manager.Settings(structureItem).Effective().ApprovementStages;
            _items.Assign(_items.Concat(stages.Select(stage => new BusinessProcessDisplayItem(this, stage.Name, "Approval",
                () => UsersOf(stage.Container.SecurityElements)))));
        }

        // The commands that the current user can give now.
        public IEnumerable<IBusinessProcessCommand> Commands
        {
            get
            {
                var me = Me;
                if (_status == TicketStatus.Inactive && Creator == me)
                {
                    yield return Command("Send to work", 1, false, SendToWork);
                }
                if (IsRunning && CurrentAccountableUser == me)
                {
                    if (_step == 0)
                    {
                        yield return Command("Complete", 2, false, Advance);
                        yield return Command("Reject", 3, true, Reject);
                    }
                    else
                    {
                        yield return Command("Approve", 4, false, Advance);
                        yield return Command("Return", 5, true, Return);
                    }
                }
            }
        }

        private BusinessProcessCommand Command(string name, int iconCode, bool isUserCommentNeeded, Action<string> execute)
        {
            if (!_commands.TryGetValue(name, out var command))
            {
                command = new BusinessProcessCommand(Registry, name, iconCode, isUserCommentNeeded, comment => Run(name, execute, comment));
                _commands.Add(name, command);
            }
            return command;
        }

        // A command runs only while it is among the current user's commands.
        private void Run(string name, Action<string> execute, string comment)
        {
            if (!Commands.Any(c => c.Name == name))
            {
                throw new WrappersException($"The command '{name}' cannot be executed now.");
            }
            if (IsRunning)
            {
                _processedBy.Add(Me);
            }
            execute(comment);
            AddSystemEvent(name, comment);
            _manager.Refresh();
        }

        private void SendToWork(string comment)
        {
            if (((BusinessProcessDisplayItem)_items[0]).CurrentAccountableUser == null)
            {
                throw new WrappersException("The ticket has no executor.");
            }
            _step = 0;
            DateOfStart = DateTime.Now;
            SetStatus(TicketStatus.Active);
        }

        private void Advance(string comment)
        {
            ((BusinessProcessDisplayItem)_items[_step]).Complete(true);
            _step++;
            if (_step < _items.Count)
            {
                SetStatus(TicketStatus.Active);
                Changed(nameof(CurrentAccountableUser));
                return;
            }
            Finish(TicketStatus.Completed);
            _manager.Completed(this);
        }

        private void Reject(string comment) => Finish(TicketStatus.Rejected);

        // Back to the executor; every stage is to be passed again.
        private void Return(string comment)
        {
            foreach (var item in _items.Cast<BusinessProcessDisplayItem>())
            {
                item.Complete(false);
            }
            _step = 0;
            SetStatus(TicketStatus.Returned);
            Changed(nameof(CurrentAccountableUser));
        }

        private void Finish(TicketStatus status)
        {
            DateOfCompletion = DateTime.Now;
            SetStatus(status);
            Changed(nameof(DateOfCompletion));
        }

        private void SetStatus(TicketStatus status)
        {
            _status = status;
            Changed(nameof(Status));
        }

        internal void AddSystemEvent(string header, string body)
        {
            var message = new TicketMessage(this, this, TicketMessageType.SystemEvent, header, body);
            _messages.Assign(_messages.Append(message));
            _systemEvents.Assign(_systemEvents.Append(message));
        }

        public ITicketMessage CreateComment(string body)
        {
            if (!CanComment)
            {
                throw new WrappersException("The ticket cannot be commented now.");
            }
            var message = new TicketMessage(this, this, TicketMessageType.Comment, "Comment", body);
            _messages.Assign(_messages.Append(message));
            _comments.Assign(_comments.Append(message));
            return message;
        }

        internal void RemoveMessage(ITicketMessage message)
        {
            _messages.Assign(_messages.Where(m => m != message));
            _comments.Assign(_comments.Where(m => m != message));
        }

        public void SetCurrentAccountableUser(IUser user, string comment)
        {
            var item = CurrentItem ?? throw new WrappersException("The ticket is not running.");
            item.CurrentAccountableUser = user;
            AddSystemEvent("Accountable user changed", comment);
            Changed(nameof(CurrentAccountableUser));
            _manager.Refresh();
        }

        public void SetObjectLocation(string newObjectLocation, string comment)
        {
            CheckEdit(CanEditObjectLocation, nameof(ObjectLocation));
            if (!string.IsNullOrEmpty(newObjectLocation) && new Location(newObjectLocation, Registry).TargetObject == null)
            {
                throw new WrappersException($"No object is at '{newObjectLocation}'.");
            }
            ObjectLocation = newObjectLocation;
            AddSystemEvent("Object location changed", comment);
            Changed(nameof(ObjectLocation));
        }

        // Moves the ticket to another structure item; the executors and the approval stages are taken from the
        // new item's settings when asked to.
        public void SetStructureItemLocation(string newStructureItemLocation, string comment, bool isNeededToResetExecutors, bool isNeededToResetApprovers)
        {
            CheckEdit(CanEditStructureItemLocation, nameof(StructureItemLocation));
            StructureItem = _manager.ResolveStructureItem(newStructureItemLocation);
            StructureItemLocation = newStructureItemLocation;
            if (isNeededToResetExecutors)
            {
                ((BusinessProcessDisplayItem)_items[0]).Reset(() => ExecutorsOf(StructureItem));
            }
            if (isNeededToResetApprovers)
            {
                foreach (var item in _items.Skip(1).Cast<BusinessProcessDisplayItem>().ToList())
                {
                    item.Delete(true);
                }
                AddStagesOf(StructureItem);
            }
            AddSystemEvent("Structure item location changed", comment);
            Changed(nameof(StructureItemLocation));
        }

        public void ReportToAdministrator(string reportMessage) => AddSystemEvent("Reported to the administrator", reportMessage);

        // One more approval stage at the end, where any user may approve.
        public void AddApprovementStage()
        {
            CheckEdit(CanAddApprovementStage, "approval stages");
            var security = _manager.Properties.SecurityModelRegistry;
            _items.Assign(_items.Append(new BusinessProcessDisplayItem(this, $"Approval {_items.Count}", "Approval", () => security.AllUsers)));
        }

        internal void RemoveItem(BusinessProcessDisplayItem item) => _items.Assign(_items.Where(i => i != item));

        public void Revoke(string comment)
        {
            CheckEdit(CanRevoke, nameof(Status));
            Finish(TicketStatus.Canceled);
            AddSystemEvent("Revoked", comment);
            _manager.Refresh();
        }

        public override void Delete()
        {
            if (!CanDelete)
            {
                throw new WrappersException("The ticket cannot be deleted now.");
            }
            base.Delete();
        }

        protected override void OnDeleted()
        {
            foreach (var file in _files.Cast<ModelObject>().ToList())
            {
                file.Delete();
            }
            PropertyValues.Clear();
            _manager.Forget(this);
        }

        public IFile AddFile(byte[] body, string name, Guid id)
        {
            CheckEdit(CanEditAttachments, "files");
            var file = new Properties.Extensions.Model.Documents.File(Registry, this, f => _files.Assign(_files.Where(item => item != f)), id, name, body);
            _files.Assign(_files.Append(file));
            return file;
        }

        // The ticket's concepts are those of the tickets' appointer; its contracts are those and the ones it realizes.
        public IModelCollection<IConcept> InheritedConcepts => _manager.ConceptAppointer.Concepts;
        public IModelCollection<IContract> RealizedContracts => PropertyValues.RealizedContracts;
        public IModelCollection<IContract> AllContracts => _allContracts;
        private readonly ModelCollection<IContract> _allContracts;
        private readonly Subscriber _contractsSubscriber;
        private void RefreshContracts() => Assigned(_allContracts, InheritedConcepts.Cast<IContract>().Concat(RealizedContracts).Distinct());
        public IModelCollection<IConcept> AutoAppointedConcepts => _autoAppointedConcepts ??= new ModelCollection<IConcept>(SubscriptionsManager);
        private ModelCollection<IConcept> _autoAppointedConcepts;
        public IModelCollection<IProperty> Properties => Assigned(_properties ??= new ModelCollection<IProperty>(SubscriptionsManager), PropertyValues.PropertiesWithValues);
        private ModelCollection<IProperty> _properties;
        public IProperty TileImage => null;
        public bool CanRealizeContract(IContract contract) => CanEditAdditionalProperties && PropertyValues.CanRealize(contract);
        public bool CanDerealizeContract(IContract contract) => CanEditAdditionalProperties && PropertyValues.CanDerealize(contract);
        public bool Realizes(IContract contract) => PropertyValues.Realizes(contract);
        public IContractRealization RealizeContract(IContract contract) => PropertyValues.Realize(contract);
        public bool DerealizeContract(IContract contract) => PropertyValues.Derealize(contract);
        public IContractRealization GetContractRealization(IContract contract) => PropertyValues.GetRealization(contract);
        public List<IProperty> GetProperties(OwnerPropertiesOptions options) => PropertyValues.PropertiesWithValues.ToList();
        public IProperty GetProperty(string propDefCode, IContract contract, bool ignoreEvents) => PropertyValues.GetProperty(propDefCode, contract);
        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents) => propertyQualifier == null ? null : PropertyValues.GetProperty(propertyQualifier);
        public IPropertyValue GetPropertyValue(string propDefCode) => PropertyValues.GetPropertyValue(propDefCode);
        public byte GetProtection() => 0;
        // The owners tables key their rows by it.
        public IPropertyValueOwnerData Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
        public IModelCollection<IOwnerFormula> OwnerFormulaData => OwnerFormula.Of(this);
        public IOwnerProperties GetOwnerProperties(bool ignoreEvents) => PropertyValues;
        public IOwnerProperties GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents) => PropertyValues;

        private static ModelCollection<T> Assigned<T>(ModelCollection<T> collection, IEnumerable<T> items)
        {
            var list = items.ToList();
            if (!list.SequenceEqual(collection))
            {
                collection.Assign(list);
            }
            return collection;
        }

        // Created while the transaction it was made in is open; the stand-in makes no owner scopes, so it has none.
        public Engine.Common.Interfaces.ObjectState ObjectState => PropertyValues.ObjectState;
        public IModelCollection<IOwnerScope> Scopes => _scopes ??= new ModelCollection<IOwnerScope>(SubscriptionsManager);
        private ModelCollection<IOwnerScope> _scopes;
        public void AddDynamicProperty(IContractPropertySource contractPropertySource) => PropertyValues.AddDynamic(contractPropertySource);
    }

    // A message of a ticket or an answer to another message: a user's comment or an event of the process.
    public class TicketMessage : ModelObject, ITicketMessage
    {
        private readonly Ticket _ticket;
        private readonly ModelCollection<ITicketMessage> _messages;
        private string _body;

        public TicketMessage(Ticket ticket, ITicketMessagesOwner owner, TicketMessageType messageType, string header, string body) : base(ticket.Registry, "TicketMessage")
        {
            _ticket = ticket;
            Owner = owner;
            MessageType = messageType;
            Header = header;
            _body = body;
            Author = ticket.Me;
            DateOfCreation = DateTime.Now;
            _messages = new ModelCollection<ITicketMessage>(SubscriptionsManager);
        }

        public ITicketMessagesOwner Owner { get; }
        public TicketMessageType MessageType { get; }
        public string Header { get; }
        public IUser Author { get; }
        public DateTime DateOfCreation { get; }
        public bool IsEdited { get; private set; }
        public IModelCollection<ITicketMessage> Messages => _messages;

        // Only the author edits or deletes a comment, while the ticket can be commented; events stay as they are.
        public bool CanEdit => MessageType == TicketMessageType.Comment && Author == _ticket.Me && _ticket.CanComment;
        public bool CanComment => _ticket.CanComment;

        public string Body
        {
            get => _body;
            set
            {
                if (!CanEdit)
                {
                    throw new WrappersException("The message cannot be edited.");
                }
                _body = value;
                IsEdited = true;
                Changed(nameof(Body));
                Changed(nameof(IsEdited));
            }
        }

        public ITicketMessage CreateComment(string body)
        {
            if (!CanComment)
            {
                throw new WrappersException("The message cannot be commented now.");
            }
            var message = new TicketMessage(_ticket, this, TicketMessageType.Comment, "Comment", body);
            _messages.Assign(_messages.Append(message));
            return message;
        }

        public override void Delete()
        {
            if (!CanEdit)
            {
                throw new WrappersException("The message cannot be deleted.");
            }
            base.Delete();
        }

        protected override void OnDeleted()
        {
            if (Owner is TicketMessage message)
            {
                message._messages.Assign(message._messages.Where(m => m != this));
            }
            else
            {
                _ticket.RemoveMessage(this);
            }
        }
    }
}
