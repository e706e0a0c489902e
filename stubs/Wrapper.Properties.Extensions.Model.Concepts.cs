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

    // The in-memory concepts package: its members are filled with the concept jobs.
    public class ConceptsPackageRegistry : IConceptsPackageRegistry
    {
        private readonly CommonModelRegistry _common;

        public ConceptsPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
        }

        public IConceptManager ConceptManager => throw new NotSupportedException(nameof(ConceptManager));
        public IModelCollection<IConcept> AllConcepts => throw new NotSupportedException(nameof(AllConcepts));
        public IConcept CreateRootConcept(string name) => throw new NotSupportedException(nameof(CreateRootConcept));
        public IConcept CreateRootConcept(Guid id, string name) => throw new NotSupportedException(nameof(CreateRootConcept));
        public IConcept GetConceptByCode(string code) => throw new NotSupportedException(nameof(GetConceptByCode));
        public IConcept GetConceptByAbsoluteCode(string absoluteCode) => throw new NotSupportedException(nameof(GetConceptByAbsoluteCode));
        public IConceptPropertySource GetConceptPropertySourceByAbsoluteCode(string absoluteCode) => throw new NotSupportedException(nameof(GetConceptPropertySourceByAbsoluteCode));
        public IConcept OwnConcept { get; }
        public IConcept CodeConcept => throw new NotSupportedException(nameof(CodeConcept));
        public IConcept ApplicabilityConcept => throw new NotSupportedException(nameof(ApplicabilityConcept));
        public IConcept NameAndDescriptionConcept => throw new NotSupportedException(nameof(NameAndDescriptionConcept));
        public IConcept ElementConcept => throw new NotSupportedException(nameof(ElementConcept));
        public IConcept DocumentConcept => throw new NotSupportedException(nameof(DocumentConcept));
        public IConcept GroupConcept => throw new NotSupportedException(nameof(GroupConcept));
        public IConcept ViewpointConcept => throw new NotSupportedException(nameof(ViewpointConcept));
        public IConcept FileConcept => throw new NotSupportedException(nameof(FileConcept));
        public IConcept ExternalObjectsConcept => throw new NotSupportedException(nameof(ExternalObjectsConcept));
        public IConcept IntegrationConcept => throw new NotSupportedException(nameof(IntegrationConcept));
        public IConcept LinkTo1CConcept => throw new NotSupportedException(nameof(LinkTo1CConcept));
        public IConcept LoodsmanConcept => throw new NotSupportedException(nameof(LoodsmanConcept));
        public IConcept ManufacturerConcept => throw new NotSupportedException(nameof(ManufacturerConcept));
        public IConcept ManufacturersSuppliersConcept => throw new NotSupportedException(nameof(ManufacturersSuppliersConcept));
        public IConcept ProductManufacturerSupplierConcept => throw new NotSupportedException(nameof(ProductManufacturerSupplierConcept));
        public IConcept MaterialsConcept => throw new NotSupportedException(nameof(MaterialsConcept));
        public IConcept SortamentExemplarsConcept => throw new NotSupportedException(nameof(SortamentExemplarsConcept));
        public IConcept StandardPartClassesConcept => throw new NotSupportedException(nameof(StandardPartClassesConcept));
        public IConcept PartLibConcept => throw new NotSupportedException(nameof(PartLibConcept));
        public IConcept PartLibCoatingConcept => throw new NotSupportedException(nameof(PartLibCoatingConcept));
        public IConcept PartLibComponentConcept => throw new NotSupportedException(nameof(PartLibComponentConcept));
        public IConcept PartLibComponentLibConcept => throw new NotSupportedException(nameof(PartLibComponentLibConcept));
        public IConcept PartLibComponentPresentationConcept => throw new NotSupportedException(nameof(PartLibComponentPresentationConcept));
        public IConcept PartLibElementConcept => throw new NotSupportedException(nameof(PartLibElementConcept));
        public IConcept PartLibHotSpot1Concept => throw new NotSupportedException(nameof(PartLibHotSpot1Concept));
        public IConcept PartLibHotSpot2Concept => throw new NotSupportedException(nameof(PartLibHotSpot2Concept));
        public IConcept PartLibHotSpot3Concept => throw new NotSupportedException(nameof(PartLibHotSpot3Concept));
        public IConcept PartLibHotSpotsConcept => throw new NotSupportedException(nameof(PartLibHotSpotsConcept));
        public IConcept PartLibMassConcept => throw new NotSupportedException(nameof(PartLibMassConcept));
        public IConcept PartLibMaterialConcept => throw new NotSupportedException(nameof(PartLibMaterialConcept));
        public IConcept PartLibMethodConcept => throw new NotSupportedException(nameof(PartLibMethodConcept));
        public IConcept PartLibPartConcept => throw new NotSupportedException(nameof(PartLibPartConcept));
        public IConcept PartLibPresentationConcept => throw new NotSupportedException(nameof(PartLibPresentationConcept));
        public IConcept PartLibSpcSectionConcept => throw new NotSupportedException(nameof(PartLibSpcSectionConcept));
    }
}
