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
}
