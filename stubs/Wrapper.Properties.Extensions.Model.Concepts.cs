// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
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

    // A concept: a contract in a hierarchy. Its sources are its own and those of every super-concept.
    public class Concept : Contract, IConcept
    {
        private readonly ConceptsPackageRegistry _package;
        private readonly ModelCollection<IConcept> _subConcepts;
        private readonly ModelCollection<IConcept> _allSuperConcepts;
        private readonly ModelCollection<IConcept> _allSubConcepts;
        private readonly ModelCollection<IConceptAppointer> _appointers;
        private readonly ModelCollection<IConceptPropertySource> _conceptPropertySources;
        private string _name;
        private string _code;
        private string _description;

        public Concept(ConceptsPackageRegistry package, Concept superConcept, Guid? id, string name, string code = null,
            CoreObjectStorageType storageType = CoreObjectStorageType.Persistent)
            : base(package.Common, "Concept", id)
        {
            _package = package;
            StorageType = storageType;
            _name = name;
            _code = code;
            SuperConcept = superConcept;
            _subConcepts = new ModelCollection<IConcept>(SubscriptionsManager);
            _allSuperConcepts = new ModelCollection<IConcept>(SubscriptionsManager, superConcept == null
                ? Enumerable.Empty<IConcept>() : superConcept.AllSuperConcepts.Prepend(superConcept));
            _allSubConcepts = new ModelCollection<IConcept>(SubscriptionsManager);
            _appointers = new ModelCollection<IConceptAppointer>(SubscriptionsManager);
            _conceptPropertySources = new ModelCollection<IConceptPropertySource>(SubscriptionsManager);
            LinkDefinitionEnds = new ModelCollection<ILinkDefinitionEnd>(SubscriptionsManager);
            superConcept?.SubConceptAdded(this);
            RefreshSources();
            package.ConceptsChanged();
        }

        public override string Name
        {
            get => _name;
            set { _name = value; Changed(nameof(Name)); }
        }

        public string Code
        {
            get => _code;
            set { _code = value; Changed(nameof(Code)); }
        }

        public string Description
        {
            get => _description;
            set { _description = value; Changed(nameof(Description)); }
        }

        // The codes from the root concept down to this one, joined by dots.
        public override string AbsoluteCode => SuperConcept == null ? Code : SuperConcept.AbsoluteCode + "." + Code;

        public IConcept SuperConcept { get; private set; }
        public IModelCollection<IConcept> SubConcepts => _subConcepts;
        public IModelCollection<IConcept> AllSuperConcepts => _allSuperConcepts;
        public IModelCollection<IConcept> AllSubConcepts => _allSubConcepts;
        public IModelCollection<IConceptAppointer> Appointers => _appointers;
        public IModelCollection<IConceptPropertySource> ConceptPropertySources => _conceptPropertySources;
        // Kept by the link definition ends that take this concept as a scope.
        public IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }

        public IConcept CreateSubConcept(string name, string code = null) => new Concept(_package, this, null, name, code);

        public IConcept CreateSubConcept(Guid id, string name, string code = null) => new Concept(_package, this, id, name, code);

        public bool IsKindOf(IConcept otherConcept) => otherConcept != null && (otherConcept == this || _allSuperConcepts.Contains(otherConcept));

        public IAppointedConcept GetAppointedConcept(IGroup group) => group?.GetAppointedConcept(this);

        public IConceptPropertySource GetConceptPropertySource(IPropertySource propertySource) =>
            _conceptPropertySources.FirstOrDefault(source => source.PropertySource == propertySource);

        public IConceptPropertySource GetConceptPropertySource(string propDefCode) =>
            _conceptPropertySources.FirstOrDefault(source => !source.IsLinked && source.GetPropertyDefinition()?.Code == propDefCode);

        public IEnumerable<IConceptPropertySource> GetConceptPropertySources(IPropertyDefinition propertyDefinition) =>
            _conceptPropertySources.Where(source => source.GetPropertyDefinition() == propertyDefinition).ToList();

        // What the concept has and what uses it: its sub-concepts, own property sources, appointers and the owners that realize it.
        public object GetStatistic(StatisticOptions options, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry) =>
            new CustomStatistic(CountStatisticItem.Lines(Registry, (_allSubConcepts.Count, "Sub-concepts"), (PropertySources.Count, "Property sources"),
                (_appointers.Count, "Appointers"), (OwnerPropertyValues.Holders(Registry).Count(h => h.Owner is IPropertyOwner && h.AllContracts.OfType<IConcept>().Any(concept => concept.IsKindOf(this))), "Owners")));

        // An owner is in the concept when one of its contracts is this concept or a sub-concept of it.
        public bool Contains(IPropertyOwner propertyOwner) =>
            propertyOwner != null && propertyOwner.AllContracts.OfType<IConcept>().Any(concept => concept.IsKindOf(this));

        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class => ScopeOperations.StoreItems<T>(Registry, this);
        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            ScopeOperations.Batches<T>(this, cacheInformation);

        protected override IEnumerable<Contract> SuperContracts => _allSuperConcepts.Cast<Contract>().Reverse();
        protected override IEnumerable<Contract> SubContracts => _subConcepts.Cast<Contract>();

        protected override ContractPropertySource CreateContractPropertySource(IPropertySource propertySource) => new ConceptPropertySource(this, propertySource);

        protected override void ContractPropertySourcesChanged() => _conceptPropertySources.Assign(ContractPropertySources.Cast<IConceptPropertySource>());

        internal void AppointerChanged(IConceptAppointer appointer, bool appointed) =>
            _appointers.Assign(appointed ? _appointers.Append(appointer).Distinct() : _appointers.Where(item => item != appointer));

        private void SubConceptAdded(Concept subConcept)
        {
            _subConcepts.Assign(_subConcepts.Append(subConcept));
            foreach (var concept in _allSuperConcepts.Cast<Concept>().Prepend(this))
            {
                concept._allSubConcepts.Assign(concept._allSubConcepts.Append(subConcept));
            }
        }

        private void SubConceptRemoved(Concept subConcept)
        {
            _subConcepts.Assign(_subConcepts.Where(item => item != subConcept));
            foreach (var concept in _allSuperConcepts.Cast<Concept>().Prepend(this))
            {
                concept._allSubConcepts.Assign(concept._allSubConcepts.Where(item => item != subConcept));
            }
        }

        public override void Delete()
        {
            if (StorageType == CoreObjectStorageType.Permanent)
            {
                throw new ChangePermanentObjectException();
            }
            base.Delete();
            _package.ConceptsChanged();
        }

        // The sub-concepts go first, then the appointments of this concept and its own sources.
        protected override void OnDeleted()
        {
            foreach (var subConcept in _subConcepts.Cast<Concept>().ToList())
            {
                subConcept.Delete();
            }
            foreach (var appointer in _appointers.ToList())
            {
                appointer.RemoveConcept(this);
            }
            base.OnDeleted();
            (SuperConcept as Concept)?.SubConceptRemoved(this);
        }
    }

    public class ConceptManager : IConceptManager
    {
        public ConceptManager(IModelCollection<IConcept> rootConcepts)
        {
            RootConcepts = rootConcepts;
        }

        public IModelCollection<IConcept> RootConcepts { get; }
    }

    // The in-memory concepts package: every live concept, the roots, and the known concepts made at the start.
    public class ConceptsPackageRegistry : IConceptsPackageRegistry
    {
        private readonly ModelCollection<IConcept> _allConcepts;
        private readonly ModelCollection<IConcept> _rootConcepts;

        public ConceptsPackageRegistry(CommonModelRegistry common, PropertyDefinitionsPackageRegistry definitions = null)
        {
            Common = common;
            _allConcepts = new ModelCollection<IConcept>(common.SubscriptionsManager);
            _rootConcepts = new ModelCollection<IConcept>(common.SubscriptionsManager);
            ConceptManager = new ConceptManager(_rootConcepts);
            NameAndDescriptionConcept = Known(null, "Name and description", "NameAndDescription");
            OwnConcept = Known(null, "Own", "Own");
            CodeConcept = Known(null, "Code", "Code");
            ApplicabilityConcept = Known(null, "Applicability", "Applicability");
            ElementConcept = Known(null, "Element", "Element");
            GroupConcept = Known(null, "Group", "Group");
            DocumentConcept = Known(null, "Document", "Document");
            FileConcept = Known(null, "File", "File");
            ViewpointConcept = Known(null, "Viewpoint", "Viewpoint");
            MaterialsConcept = Known(null, "Materials", "Materials");
            SortamentExemplarsConcept = Known(null, "Sortament exemplars", "SortamentExemplars");
            StandardPartClassesConcept = Known(null, "Standard part classes", "StandardPartClasses");
            ManufacturersSuppliersConcept = Known(null, "Manufacturers and suppliers", "ManufacturersSuppliers");
            ManufacturerConcept = Known(ManufacturersSuppliersConcept, "Manufacturer", "Manufacturer");
            ProductManufacturerSupplierConcept = Known(ManufacturersSuppliersConcept, "Product manufacturer or supplier", "ProductManufacturerSupplier");
            IntegrationConcept = Known(null, "Integration", "Integration");
            LinkTo1CConcept = Known(IntegrationConcept, "Link to 1C", "LinkTo1C");
            LoodsmanConcept = Known(IntegrationConcept, "Loodsman", "Loodsman");
            ExternalObjectsConcept = Known(IntegrationConcept, "External objects", "ExternalObjects");
            PartLibConcept = Known(null, "Part library", "PartLib");
            PartLibComponentLibConcept = Known(PartLibConcept, "Component library", "PartLibComponentLib");
            PartLibComponentConcept = Known(PartLibConcept, "Component", "PartLibComponent");
            PartLibPartConcept = Known(PartLibConcept, "Part", "PartLibPart");
            PartLibElementConcept = Known(PartLibConcept, "Element", "PartLibElement");
            PartLibMassConcept = Known(PartLibConcept, "Mass", "PartLibMass");
            PartLibMaterialConcept = Known(PartLibConcept, "Material", "PartLibMaterial");
            PartLibMethodConcept = Known(PartLibConcept, "Method", "PartLibMethod");
            PartLibPresentationConcept = Known(PartLibConcept, "Presentation", "PartLibPresentation");
            PartLibCoatingConcept = Known(PartLibConcept, "Coating", "PartLibCoating");
            PartLibComponentPresentationConcept = Known(PartLibConcept, "Component presentation", "PartLibComponentPresentation");
            PartLibSpcSectionConcept = Known(PartLibConcept, "Specification section", "PartLibSpcSection");
            PartLibHotSpotsConcept = Known(PartLibConcept, "Hot spots", "PartLibHotSpots");
            PartLibHotSpot1Concept = Known(PartLibHotSpotsConcept, "Hot spot 1", "PartLibHotSpot1");
            PartLibHotSpot2Concept = Known(PartLibHotSpotsConcept, "Hot spot 2", "PartLibHotSpot2");
            PartLibHotSpot3Concept = Known(PartLibHotSpotsConcept, "Hot spot 3", "PartLibHotSpot3");
            if (definitions != null)
            {
                // The own concepts of elements, groups, documents and viewpoints hold their names and who made and changed them when.
                var audit = new IPropertyDefinition[] { definitions.NamePropDef, definitions.Creator, definitions.DateOfCreationPropDef, definitions.Editor, definitions.DateOfLastChangePropDef };
                foreach (var concept in new[] { ElementConcept, GroupConcept, DocumentConcept, ViewpointConcept })
                {
                    foreach (var definition in audit)
                    {
                        concept.CreatePropertySource(definition, CoreObjectStorageType.Permanent);
                    }
                }
                NameAndDescriptionConcept.CreatePropertySource(definitions.NamePropDef, CoreObjectStorageType.Permanent);
                NameAndDescriptionConcept.CreatePropertySource(definitions.DescriptionPropDef, CoreObjectStorageType.Permanent);
                // A component library element keeps its location in the part library.
                PartLibComponentLibConcept.CreatePropertySource(definitions.PartLibLocationPropDef, CoreObjectStorageType.Permanent);
            }
        }

        public CommonModelRegistry Common { get; }
        public IConceptManager ConceptManager { get; }
        public IModelCollection<IConcept> AllConcepts => _allConcepts;

        public IConcept CreateRootConcept(string name) => new Concept(this, null, null, name);
        public IConcept CreateRootConcept(Guid id, string name) => new Concept(this, null, id, name);

        public IConcept GetConceptByCode(string code) => _allConcepts.FirstOrDefault(concept => concept.Code == code);
        public IConcept GetConceptByAbsoluteCode(string absoluteCode) => _allConcepts.FirstOrDefault(concept => concept.AbsoluteCode == absoluteCode);

        public IConceptPropertySource GetConceptPropertySourceByAbsoluteCode(string absoluteCode) =>
            _allConcepts.SelectMany(concept => concept.ConceptPropertySources).FirstOrDefault(source => source.AbsoluteCode == absoluteCode);

        internal void ConceptsChanged()
        {
            var concepts = Common.GetObjects<Concept>().Where(concept => concept.IsAlive).OrderBy(concept => concept.ObjectId).ToList();
            _allConcepts.Assign(concepts);
            _rootConcepts.Assign(concepts.Where(concept => concept.SuperConcept == null));
        }

        private IConcept Known(IConcept superConcept, string name, string code) =>
            new Concept(this, (Concept)superConcept, null, name, code, CoreObjectStorageType.Permanent);

        public IConcept OwnConcept { get; }
        public IConcept CodeConcept { get; }
        public IConcept ApplicabilityConcept { get; }
        public IConcept NameAndDescriptionConcept { get; }
        public IConcept ElementConcept { get; }
        public IConcept DocumentConcept { get; }
        public IConcept GroupConcept { get; }
        public IConcept ViewpointConcept { get; }
        public IConcept FileConcept { get; }
        public IConcept ExternalObjectsConcept { get; }
        public IConcept IntegrationConcept { get; }
        public IConcept LinkTo1CConcept { get; }
        public IConcept LoodsmanConcept { get; }
        public IConcept ManufacturerConcept { get; }
        public IConcept ManufacturersSuppliersConcept { get; }
        public IConcept ProductManufacturerSupplierConcept { get; }
        public IConcept MaterialsConcept { get; }
        public IConcept SortamentExemplarsConcept { get; }
        public IConcept StandardPartClassesConcept { get; }
        public IConcept PartLibConcept { get; }
        public IConcept PartLibCoatingConcept { get; }
        public IConcept PartLibComponentConcept { get; }
        public IConcept PartLibComponentLibConcept { get; }
        public IConcept PartLibComponentPresentationConcept { get; }
        public IConcept PartLibElementConcept { get; }
        public IConcept PartLibHotSpot1Concept { get; }
        public IConcept PartLibHotSpot2Concept { get; }
        public IConcept PartLibHotSpot3Concept { get; }
        public IConcept PartLibHotSpotsConcept { get; }
        public IConcept PartLibMassConcept { get; }
        public IConcept PartLibMaterialConcept { get; }
        public IConcept PartLibMethodConcept { get; }
        public IConcept PartLibPartConcept { get; }
        public IConcept PartLibPresentationConcept { get; }
        public IConcept PartLibSpcSectionConcept { get; }
    }
}
