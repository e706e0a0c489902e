// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts
{
    public interface IConcept : IContract, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveId, ICodeableApiObject, IAbsoluteCodeableApiObject,
        IDeleteable, ILinkScope, IPropertyOwnerScope
    {
        IConcept SuperConcept { get; }
        IModelCollection<IConcept> SubConcepts { get; }
        IModelCollection<IConcept> AllSuperConcepts { get; }
        IModelCollection<IConcept> AllSubConcepts { get; }
        IModelCollection<IConceptAppointer> Appointers { get; }
        IModelCollection<IConceptPropertySource> ConceptPropertySources { get; }
        IConcept CreateSubConcept(string name, string code = null);
        IConcept CreateSubConcept(Guid id, string name, string code = null);
        bool IsKindOf(IConcept otherConcept);
        IAppointedConcept GetAppointedConcept(IGroup group);
        IConceptPropertySource GetConceptPropertySource(IPropertySource propertySource);
        IConceptPropertySource GetConceptPropertySource(string propDefCode);
        IEnumerable<IConceptPropertySource> GetConceptPropertySources(IPropertyDefinition propertyDefinition);
        object GetStatistic(StatisticOptions options, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry);
    }

    public interface IConceptManager
    {
        IModelCollection<IConcept> RootConcepts { get; }
    }

    public interface IConceptsPackageRegistry
    {
        IConceptManager ConceptManager { get; }
        IModelCollection<IConcept> AllConcepts { get; }
        IConcept CreateRootConcept(string name);
        IConcept CreateRootConcept(Guid id, string name);
        IConcept GetConceptByCode(string code);
        IConcept GetConceptByAbsoluteCode(string absoluteCode);
        IConceptPropertySource GetConceptPropertySourceByAbsoluteCode(string absoluteCode);
        IConcept OwnConcept { get; }
        IConcept CodeConcept { get; }
        IConcept ApplicabilityConcept { get; }
        IConcept NameAndDescriptionConcept { get; }
        IConcept ElementConcept { get; }
        IConcept DocumentConcept { get; }
        IConcept GroupConcept { get; }
        IConcept ViewpointConcept { get; }
        IConcept FileConcept { get; }
        IConcept ExternalObjectsConcept { get; }
        IConcept IntegrationConcept { get; }
        IConcept LinkTo1CConcept { get; }
        IConcept LoodsmanConcept { get; }
        IConcept ManufacturerConcept { get; }
        IConcept ManufacturersSuppliersConcept { get; }
        IConcept ProductManufacturerSupplierConcept { get; }
        IConcept MaterialsConcept { get; }
        IConcept SortamentExemplarsConcept { get; }
        IConcept StandardPartClassesConcept { get; }
        IConcept PartLibConcept { get; }
        IConcept PartLibCoatingConcept { get; }
        IConcept PartLibComponentConcept { get; }
        IConcept PartLibComponentLibConcept { get; }
        IConcept PartLibComponentPresentationConcept { get; }
        IConcept PartLibElementConcept { get; }
        IConcept PartLibHotSpot1Concept { get; }
        IConcept PartLibHotSpot2Concept { get; }
        IConcept PartLibHotSpot3Concept { get; }
        IConcept PartLibHotSpotsConcept { get; }
        IConcept PartLibMassConcept { get; }
        IConcept PartLibMaterialConcept { get; }
        IConcept PartLibMethodConcept { get; }
        IConcept PartLibPartConcept { get; }
        IConcept PartLibPresentationConcept { get; }
        IConcept PartLibSpcSectionConcept { get; }
    }
}
