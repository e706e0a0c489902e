// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Tickets.Extensions.Model.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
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

    // The in-memory engine as a whole: its store and its properties registry, over one object space.
    public class TicketsModelRegistry : ITicketsModelRegistry
    {
        private TicketsModelRegistry(IObjectSpace objectSpace, IObjectIdGenerator objectIdGenerator)
        {
            var common = new CommonModelRegistry(objectIdGenerator, objectSpace.SubscriptionsManager);
            CommonModelRegistry = common;
            PropertiesModelRegistry = new PropertiesModelRegistry(common, objectSpace);
            TicketConcept = new Concept((ConceptsPackageRegistry)PropertiesModelRegistry.ConceptsPackageRegistry, null, null, "Ticket", "Ticket", Engine.Core.Entity.CoreObjectStorageType.Permanent);
            var definitions = (PropertyDefinitionsPackageRegistry)PropertiesModelRegistry.PropertyDefinitionsPackageRegistry;
            NumberPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Integer, "TicketNumber");
            TicketNaturePropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String, "TicketNature");
            TicketInitiatorPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String, "TicketInitiator");
            TicketCurrentAccountableUserPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String, "TicketCurrentAccountableUser");
            TicketStatusPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String, "TicketStatus");
            TicketPriorityPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String, "TicketPriority");
            PlannedDateOfCompletionPropertyDefinition = definitions.CreateKnown(Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.DateTime, "PlannedDateOfCompletion");
        }

        public static ITicketsModelRegistry Create(IObjectSpace objectSpace, IObjectIdGenerator objectIdGenerator) => new TicketsModelRegistry(objectSpace, objectIdGenerator);

        public IPropertiesModelRegistry PropertiesModelRegistry { get; }
        public ICommonModelRegistry CommonModelRegistry { get; }
        public ITicketsManager TicketsManager => throw new NotSupportedException(nameof(TicketsManager));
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
}
