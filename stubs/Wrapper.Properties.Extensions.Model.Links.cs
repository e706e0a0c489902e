// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links
{
    public interface IJoinPointsCount : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        bool IsRange { get; set; }
        int Value { get; set; }
        bool IsValueInfinity { get; set; }
        int MinValue { get; set; }
        bool IsMinValueInfinity { get; set; }
        int MaxValue { get; set; }
        bool IsMaxValueInfinity { get; set; }
    }

    public interface ILink : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwnerScope, IAbleToHaveName
    {
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        IModelCollection<ILinkable> LinkedItems { get; }
        IModelCollection<ILinkInstance> LinkedInstances { get; }
        ILinkable SourceLinkedItem { get; }
    }

    public interface ILinkDefGroupOwner
    {
        IModelCollection<ILinkDefGroup> LinkDefGroups { get; }
        ILinkDefGroup CreateLinkDefinitionCatalogNode(string name);
        ILinkDefGroup CreateLinkDefinitionCatalogNode(Guid id, string name);
    }

    public interface ILinkDefCatalog : IModelObject, IIdentificable, IStoreable, IAbleToDie, ILinkDefGroupOwner, IBaseCatalog, IBaseGroupOwner,
        ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
    }

    public interface ILinkDefGroup : IModelObject, IIdentificable, IStoreable, IAbleToDie, ILinkDefGroupOwner, IBaseGroup, IBaseGroupOwner,
        ILocateableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        IModelCollection<ILinkDefinition> LinkDefinitions { get; }
        ILinkDefGroup ParentGroup { get; }
        ILinkDefCatalog DefinitionCatalog { get; }
        bool CanMoveTo(IBaseGroup destinationGroup);
        void MoveTo(IBaseGroup destinationGroup);
    }

    public interface ILinkDefinition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IBaseGroupMember,
        ICodeableApiObject, IAbsoluteCodeableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveDescription, IAbleToHaveName
    {
        ILinkDefinitionEnd Source { get; }
        ILinkDefinitionEnd Destination { get; }
        ILinkDefGroup OwnerGroup { get; set; }
        LinkDefDirection Direction { get; set; }
        CompatibilityDirection CompatibilityDirection { get; set; }
        bool UseForFiltering { get; set; }
        IModelCollection<IComparingConditionDefinition> ComparingConditionDefinitions { get; }
        IEnumerable<IStatisticItem> Statistic { get; }
        IComparingConditionDefinition CreateComparingConditionDefinition(string name, string code, bool isMandatory);
        bool CanMoveTo(ILinkDefGroup destinationGroup);
        void MoveTo(ILinkDefGroup destinationGroup);
    }

    public interface ILinkDefinitionEnd : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IAbsoluteCodeableApiObject,
        IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        string FullName { get; }
        string ShortName { get; }
        bool IsMultiple { get; }
        ILinkDefinition Definition { get; }
        ILinkDefinitionEnd OtherEnd { get; }
        IModelCollection<ILinkScope> Scopes { get; }
        IModelCollection<ILink> Links { get; }
        IModelCollection<ILinkable> LinkedItem { get; }
        bool Aggregate { get; set; }
        string RefersAs { get; set; }
        LinkDefinitionEndMultiplicity Multiplicity { get; set; }
        IJoinPointsCount JoinPointsCount { get; }
        IComplexCondition ComplexConditionForScopesRestriction { get; }
        IPropertyOwnerScope FinalScope { get; }
        bool Contains(IConcept concept);
        bool CanAddScope(ILinkScope scope);
        bool CanRemoveScope(ILinkScope scope);
        bool AddScope(ILinkScope scope);
        bool RemoveScope(ILinkScope scope);
        ILinkInstance LinkObjects(ILinkable otherEnd, ILinkable thisEnd, ScopeTemporaryCacheInformation cacheInformation, bool checkLinkScopes);
        void LinkObjects(IElement otherEnd, IEnumerable<IElement> thisEnds, bool checkLinkScopes);
        void UnLinkObjects(ILinkable otherEnd, ILinkable thisEnd);
        void UnLinkObjects(ILinkable otherEnd, IEnumerable<ILinkable> thisEnds);
        void SetLinkedPropertyElement(ILinkable thisEnd, ILinkable otherEnd, IContractPropertySource propertySource, bool checkLinkScopes);
    }

    public interface ILinkInstance : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwner, IPropertyValueOwner, IAbleToHaveId, IDeleteable
    {
        ILinkable SourceLinkableItem { get; }
        ILinkable DestinationLinkableItem { get; }
        ILink SourceLink { get; }
        ILink DestinationLink { get; }
    }

    public interface ILinkable : IIdentificable
    {
        IElement LinkedElement { get; }
        IGroup OwnerGroup { get; }
        IModelCollection<ILink> Links { get; }
        ILink GetLink(ILinkDefinitionEnd linkDefinitionEnd);
        ILink GetRoleLinkDefEnd(ILinkDefinitionEnd linkDefinitionEnd);
        ILinkInstance GetLinkInstance(ILink link);
    }
}
