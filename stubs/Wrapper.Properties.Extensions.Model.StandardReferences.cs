// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences
{
    [Flags]
    public enum ClassificationItemCopyingOptions { None = 0, Documents = 1, ElementViewpoints = 2, ElementViewpointsAsCopies = 4, Files = 8, Links = 16, PropertyValues = 32, RealizedContracts = 64, RestrictedLists = 128, UniqueName = 256, ViewpointElements = 512 }

    // The scope of every reference, catalog, group and element.
    public interface IAllStandardReferences : IPropertyOwnerScope
    {
        IModelCollection<IReference> AllStandardReferencesOrderedCollection { get; }
    }

    public interface IStructureItem : IModelObject
    {
        IPublisher Data { get; }
        IReference StructureItemReference { get; }
    }

    public interface IReferenceEntry : IModelObject
    {
        bool IsEntry { get; set; }
        IReference DerivedReference { get; }
    }

    public interface IGroupOwner : IModelObject
    {
        IModelCollection<IGroup> Groups { get; }
    }

    public interface IReference : IStructureItem, IPropertyOwnerScope, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IModelCollection<ICatalog> Catalogs { get; }
        IModelCollection<IReferenceEntry> Entries { get; }
        IDocumentCatalog DocumentCatalog { get; }
        IViewpointCatalog ViewpointCatalog { get; }
        IReferenceSecurity Security { get; }
        ICatalog CreateCatalog(Guid id, string name);
        IDocumentCatalog CreateDocumentCatalog(Guid id);
        IViewpointCatalog CreateViewpointCatalog(Guid id);
        void EnsureRoleEntry(IReferenceEntry entry);
        void DeleteReferenceEntry(IReferenceEntry entry);
        IReference Copy(string nameOfTheCopy, ClassificationCopyingOptions options);
    }

    public interface ICatalog : IMultiCatalog, IGroupOwner, IStructureItem, IPropertyOwnerScope, ILinkScope, IBaseGroupOwner, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IGroup CreateGroup(Guid id, string name);
        ICatalog CopyTo(IReference destinationReference, string nameOfTheCopy, ClassificationCopyingOptions options, ICheckProtectionCallback checkProtectionCallback);
    }

    public interface IGroup : IMultiGroup, IGroupOwner, IStructureItem, IPropertyOwner, IDocumentOwner, IPropertyOwnerScope, ILinkScope,
        IBaseGroupOwner, IApplicableApiObject, ILocateableApiObject
    {
        ICatalog ParentCatalog { get; }
        IGroup ParentGroup { get; }
        IModelCollection<IElement> Elements { get; }
        IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }
        IElementFactory ElementFactory { get; }
        bool HasElementFactory { get; set; }
        IElement CreateElement(string name, byte protection);
        IElement CreateElement(Guid id, string name, byte protection);
        IMultiCatalogedItem AddElement(IElement element);
        IMultiCatalogedItem AddElement(IElement element, Guid multiCatalogedItemId);
        bool CanMoveTo(IBaseGroup group);
        bool CanMoveTo(ICatalog catalog);
        bool MoveTo(IBaseGroup group);
        bool MoveTo(ICatalog catalog);
        IGroup CopyTo(IGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options);
        CustomStatistic GetStatistic(StatisticOptions options, Statistic.GroupDeleteStatisticOptions deleteOptions, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry);
    }

    public interface IElement : IGroupPropertyOwner, IClassificationItem, ISerialNumberOwner, IDocumentOwner, ILinkable, IAbleToBeFavorite, IAbleToBeRecent,
        IAbleToHaveUniqueId, IApplicableApiObject, IBaseGroupMember, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IModelCollection<IViewpoint> Viewpoints { get; }
        IModelCollection<IStringAttribute> ExtraLocations { get; }
        IModelCollection<ILinkDefinitionEnd> AvailableLinkDefinitionEndsForCompatibilitySearch { get; }
        IStringAttribute AddExtraLocation(string extraLocation);
    }

    // The in-memory standard references package: references hold catalogs, catalogs and groups hold groups,
    // groups hold elements (an element may sit in more groups through multi-cataloged items).
    public class StandardReferencesPackageRegistry : IStandardReferencesPackageRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly AllStandardReferences _allStandardReferences;

        public StandardReferencesPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
            _allStandardReferences = new AllStandardReferences(common);
        }

        public IAllStandardReferences AllStandardReferences => _allStandardReferences;
        public IModelCollection<IReference> AllStandardReferencesCollection => _allStandardReferences.AllStandardReferencesOrderedCollection;

        public IReference CreateReference(Guid id, string name)
        {
            var reference = new Reference(_common, _allStandardReferences, id, name);
            _allStandardReferences.Add(reference);
            return reference;
        }

        public IGroup CreateGroup(Guid id, IGroup parentGroup, string name) => ((Group)parentGroup).CreateGroup(id, name);
        public IGroup CreateGroup(Guid id, ICatalog catalog, string name) => catalog.CreateGroup(id, name);

        public IElement GetClassificationItemByUniqueId(string uniqueId) =>
            uniqueId == null ? null : _common.GetObjects<Element>().FirstOrDefault(e => e.UniqueId == uniqueId);

        public IElement GetClassificationItemByExtraLocation(string location) =>
            location == null ? null : _common.GetObjects<Element>().FirstOrDefault(e => e.ExtraLocations.Any(l => l.Value == location));
    }

    public class AllStandardReferences : ModelObject, IAllStandardReferences
    {
        private readonly ModelCollection<IReference> _references;

        public AllStandardReferences(CommonModelRegistry registry) : base(registry, "AllStandardReferences")
        {
            _references = new ModelCollection<IReference>(registry.SubscriptionsManager);
        }

        public IModelCollection<IReference> AllStandardReferencesOrderedCollection => _references;

        internal void Add(IReference reference) => _references.Assign(_references.Append(reference));
        internal void Remove(IReference reference) => _references.Assign(_references.Where(r => r != reference));

        public bool Contains(IPropertyOwner propertyOwner) => _references.Any(r => r.Contains(propertyOwner));

        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        IEnumerable<IPropertyOwnerScopeItem> IPropertyOwnerScope.GetPropertyOwnerScopeItems<T>(bool simplify) => ScopeOperations.StoreItems<T>(Registry, this);
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> IPropertyOwnerScope.GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation) => ScopeOperations.Batches<T>(this, cacheInformation);
    }

    // What catalogs and groups share: name, description, icon, entry flag and their place in a reference.
    public abstract class StructureNode : ClassificationNode
    {
        private string _name;
        private string _description;
        private int _iconCode;

        protected StructureNode(CommonModelRegistry registry, string kind, Guid id, string name) : base(registry, kind, id)
        {
            _name = name;
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public int IconCode { get => _iconCode; set { _iconCode = value; Changed(nameof(IconCode)); } }

        public bool IsEntry
        {
            get => StructureItemReference.Entries.Contains((IReferenceEntry)this);
            set
            {
                if (value)
                {
                    StructureItemReference.EnsureRoleEntry((IReferenceEntry)this);
                }
                else
                {
                    StructureItemReference.DeleteReferenceEntry((IReferenceEntry)this);
                }
                Changed(nameof(IsEntry));
            }
        }

        public abstract IReference StructureItemReference { get; }
        public IReference DerivedReference => StructureItemReference;
        public abstract IModelCollection<IGroup> Groups { get; }

        // The item publishes the changes of its own data.
        public IPublisher Data => this;

        // A catalog or a group is the item of its own location.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location((ILocateableApiObject)this, null));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();

        // Every element in the node and below it, each once.
        public IEnumerable<IElement> AllElements => OwnElements.Concat(Groups.OfType<StructureNode>().SelectMany(g => g.AllElements)).Distinct();
        protected virtual IEnumerable<IElement> OwnElements => Enumerable.Empty<IElement>();

        public override bool Contains(IPropertyOwner propertyOwner) => propertyOwner is IElement element && AllElements.Contains(element);
        protected internal override IEnumerable<IAbleToHaveUniqueId> ClassifiedItems => AllElements;

        internal Group NewGroup(Guid id, string name, Catalog catalog, Group parentGroup)
        {
            var group = new Group(Registry, catalog, parentGroup, id, name);
            ((ModelCollection<IGroup>)Groups).Assign(Groups.Append(group));
            return group;
        }

        internal void RemoveGroup(IGroup group) => ((ModelCollection<IGroup>)Groups).Assign(Groups.Where(g => g != group));
        internal void AddGroup(IGroup group) => ((ModelCollection<IGroup>)Groups).Assign(Groups.Append(group));

        protected override void OnDeleted()
        {
            foreach (var group in Groups.ToList())
            {
                group.Delete();
            }
            if (StructureItemReference.IsAlive && IsEntry)
            {
                StructureItemReference.DeleteReferenceEntry((IReferenceEntry)this);
            }
        }
    }

    public class Reference : ModelObject, IReference, IOwnerScope
    {
        private readonly AllStandardReferences _all;
        private readonly ModelCollection<ICatalog> _catalogs;
        private readonly ModelCollection<IReferenceEntry> _entries;
        private string _name;
        private string _description;
        private int _iconCode;

        public Reference(CommonModelRegistry registry, AllStandardReferences all, Guid id, string name) : base(registry, "Reference", id)
        {
            _all = all;
            _name = name;
            _catalogs = new ModelCollection<ICatalog>(registry.SubscriptionsManager);
            _entries = new ModelCollection<IReferenceEntry>(registry.SubscriptionsManager);
            _documentCatalog = new DocumentCatalog(registry, this, Guid.NewGuid());
            _viewpointCatalog = new ViewpointCatalog(registry, this, Guid.NewGuid());
        }

        // The reference comes with its own document and viewpoint catalogs; a deleted one may be made anew.
        private IDocumentCatalog _documentCatalog;
        private IViewpointCatalog _viewpointCatalog;
        public IDocumentCatalog DocumentCatalog => _documentCatalog;
        public IViewpointCatalog ViewpointCatalog => _viewpointCatalog;
        public IDocumentCatalog CreateDocumentCatalog(Guid id)
        {
            if (_documentCatalog != null)
            {
                throw new WrappersException("The reference has a document catalog already.");
            }
            return _documentCatalog = new DocumentCatalog(Registry, this, id);
        }

        public IViewpointCatalog CreateViewpointCatalog(Guid id)
        {
            if (_viewpointCatalog != null)
            {
                throw new WrappersException("The reference has a viewpoint catalog already.");
            }
            return _viewpointCatalog = new ViewpointCatalog(Registry, this, id);
        }

        // A deleted catalog leaves the reference without one.
        internal void ForgetCatalog(IModelObject catalog)
        {
            if (catalog == _documentCatalog)
            {
                _documentCatalog = null;
            }
            if (catalog == _viewpointCatalog)
            {
                _viewpointCatalog = null;
            }
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public int IconCode { get => _iconCode; set { _iconCode = value; Changed(nameof(IconCode)); } }
        public IModelCollection<ICatalog> Catalogs => _catalogs;
        public IModelCollection<IReferenceEntry> Entries => _entries;
        public IReference StructureItemReference => this;
        public IPublisher Data => this;
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location(this, null));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();

        public ICatalog CreateCatalog(Guid id, string name)
        {
            var catalog = new Catalog(Registry, this, id, name);
            _catalogs.Assign(_catalogs.Append(catalog));
            return catalog;
        }

        public void EnsureRoleEntry(IReferenceEntry entry)
        {
            if (!_entries.Contains(entry))
            {
                _entries.Assign(_entries.Append(entry));
            }
        }

        public void DeleteReferenceEntry(IReferenceEntry entry) => _entries.Assign(_entries.Where(e => e != entry));

        public IReference Copy(string nameOfTheCopy, ClassificationCopyingOptions options)
        {
            var copy = new Reference(Registry, _all, Guid.NewGuid(), nameOfTheCopy) { Description = Description, IconCode = IconCode };
            _all.Add(copy);
            foreach (var catalog in _catalogs.ToList())
            {
                catalog.CopyTo(copy, catalog.Name, options, null);
            }
            // The document and viewpoint catalogs are copied with all their groups when asked for.
            if (options.HasFlag(ClassificationCopyingOptions.DocumentCatalog) && _documentCatalog is DocumentCatalog documentCatalog)
            {
                documentCatalog.CopySettingsTo((ClassificationNode)copy.DocumentCatalog, options);
                foreach (var group in documentCatalog.DocumentGroups.ToList())
                {
                    group.CopyTo(copy.DocumentCatalog, group.Name, options | ClassificationCopyingOptions.Structure);
                }
            }
            if (options.HasFlag(ClassificationCopyingOptions.ViewpointCatalog) && _viewpointCatalog is ViewpointCatalog viewpointCatalog)
            {
                viewpointCatalog.CopySettingsTo((ClassificationNode)copy.ViewpointCatalog, options);
                foreach (var group in viewpointCatalog.ViewpointGroups.ToList())
                {
                    group.CopyTo(copy.ViewpointCatalog, group.Name, options | ClassificationCopyingOptions.Structure);
                }
            }
            return copy;
        }

        public bool Contains(IPropertyOwner propertyOwner) => _catalogs.OfType<Catalog>().Any(c => c.Contains(propertyOwner));

        internal void RemoveCatalog(ICatalog catalog) => _catalogs.Assign(_catalogs.Where(c => c != catalog));

        protected override void OnDeleted()
        {
            foreach (var catalog in _catalogs.ToList())
            {
                catalog.Delete();
            }
            _security?.Delete();
            _documentCatalog?.Delete();
            _viewpointCatalog?.Delete();
            _all.Remove(this);
        }

        public IReferenceSecurity Security => Registry.MadeOnRead(this, ref _security, () => new ReferenceSecurity(Registry, this));
        private ReferenceSecurity _security;

        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        IEnumerable<IPropertyOwnerScopeItem> IPropertyOwnerScope.GetPropertyOwnerScopeItems<T>(bool simplify) => ScopeOperations.StoreItems<T>(Registry, this);
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> IPropertyOwnerScope.GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation) => ScopeOperations.Batches<T>(this, cacheInformation);
    }

    public class Catalog : StructureNode, ICatalog, IOwnerScope
    {
        private readonly Reference _reference;
        private readonly ModelCollection<IGroup> _groups;

        public Catalog(CommonModelRegistry registry, Reference reference, Guid id, string name) : base(registry, "Catalog", id, name)
        {
            _reference = reference;
            _groups = new ModelCollection<IGroup>(registry.SubscriptionsManager);
        }

        public IReference Reference => _reference;
        public override IReference StructureItemReference => _reference;
        public override IModelCollection<IGroup> Groups => _groups;

        public IGroup CreateGroup(Guid id, string name) => NewGroup(id, name, this, null);
        protected internal override ClassificationNode ClassIdParent => null;

        public ICatalog CopyTo(IReference destinationReference, string nameOfTheCopy, ClassificationCopyingOptions options, ICheckProtectionCallback checkProtectionCallback)
        {
            var copy = (Catalog)destinationReference.CreateCatalog(Guid.NewGuid(), nameOfTheCopy);
            copy.Description = Description;
            copy.IconCode = IconCode;
            CopySettingsTo(copy, options);
            if (options.HasFlag(ClassificationCopyingOptions.Structure))
            {
                foreach (var group in _groups.ToList())
                {
                    group.CopyTo(copy, group.Name, options);
                }
            }
            return copy;
        }

        protected override void OnDeleted()
        {
            base.OnDeleted();
            _appointing?.RemoveAll();
            CreatedFormulaAppointing?.RemoveAll();
            _security?.Delete();
            _reference.RemoveCatalog(this);
        }

        public ICatalogSecurity Security => Registry.MadeOnRead(this, ref _security, () => new CatalogSecurity(Registry, this));
        private CatalogSecurity _security;
        IStructureSecurity IStructureItemWithSecurity.Security => Security;
        public IModelCollection<IStructureItemWithSecurity> ChildrenSecuritableStructureItems => new ModelCollection<IStructureItemWithSecurity>(SubscriptionsManager, Groups);
        private ConceptAppointing Appointing => _appointing ??= new ConceptAppointing(this, () => null, () => Groups);
        private ConceptAppointing _appointing;
        public IModelCollection<IConcept> Concepts => Appointing.Concepts;
        public IModelCollection<IAppointedConcept> AppointedConcepts => Appointing.AppointedConcepts;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => Appointing.AllAppointedConcepts;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => Appointing.EffectiveAppointedConcepts;
        public IConceptAppointer SuperAppointer => null;
        public IModelCollection<IConceptAppointer> SubAppointers => new ModelCollection<IConceptAppointer>(SubscriptionsManager, Groups);
        public bool IsReverseOrder { get => Appointing.IsReverseOrder; set => Appointing.IsReverseOrder = value; }
        public IAppointedConcept AddConcept(IConcept concept) => Appointing.AddConcept(concept);
        public bool RemoveConcept(IConcept concept) => Appointing.RemoveConcept(concept);
        public IAppointedConcept GetAppointedConcept(IConcept concept) => Appointing.GetAppointedConcept(concept);
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => Appointing.GetOverlappedAppointedConcept(appointedConcept);

        IHierarchicalTableSettings IStructureItemWithTableSettings.TableSettings => HierarchicalTableSettings.Of(this);
        bool IStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser { get => UsersTableSettings.Of(this).IsOverriddenForCurrentUser; set => UsersTableSettings.Of(this).IsOverriddenForCurrentUser = value; }
        IUserTableSettings IStructureItemWithTableSettings.TableSettingsForCurrentUser => UsersTableSettings.Of(this).ForCurrentUser;
        IModelCollection<IUser> IStructureItemWithTableSettings.UsersWithOwnTableSettings => UsersTableSettings.Of(this).Users;
        IUserTableSettings IStructureItemWithTableSettings.GetRoleUser(IUser user) => UsersTableSettings.Of(this).Get(user);
        IUserTableSettings IStructureItemWithTableSettings.EnsureRoleUser(IUser user) => UsersTableSettings.Of(this).Ensure(user);
        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => null, () => Groups, Enumerable.Empty<IPropertyOwner>);
        IModelCollection<ILinkDefinitionEnd> ILinkScope.LinkDefinitionEnds { get => LinkScopeEnds.Of(this); }
    }

    public class Group : StructureNode, IGroup, IPropertyOwnerWithValues, IOwnerScope
    {
        private readonly ModelCollection<IGroup> _groups;
        private readonly ModelCollection<IElement> _elements;
        private readonly ModelCollection<IMultiCatalogedItem> _multiCatalogedItems;
        private Catalog _catalog;
        private Group _parentGroup;
        private ApplicabilityKind _applicability;
        private bool _hasElementFactory;

        public Group(CommonModelRegistry registry, Catalog catalog, Group parentGroup, Guid id, string name) : base(registry, "Group", id, name)
        {
            _catalog = catalog;
            _parentGroup = parentGroup;
            _groups = new ModelCollection<IGroup>(registry.SubscriptionsManager);
            _elements = new ModelCollection<IElement>(registry.SubscriptionsManager);
            _multiCatalogedItems = new ModelCollection<IMultiCatalogedItem>(registry.SubscriptionsManager);
            PropertyValues = new OwnerPropertyValues(registry, this, c => c.GroupConcept);
        }

        public OwnerPropertyValues PropertyValues { get; }
        public ICatalog ParentCatalog => _catalog;
        public IGroup ParentGroup => _parentGroup;
        public IBaseCatalog BaseCatalog => _catalog;
        public IBaseGroup BaseParentGroup => _parentGroup;
        public IEnumerable<IBaseGroup> AllParentNodes => _parentGroup == null ? Enumerable.Empty<IBaseGroup>() : _parentGroup.AllParentNodes.Prepend(_parentGroup).ToList();
        public override IReference StructureItemReference => _catalog.Reference;
        public override IModelCollection<IGroup> Groups => _groups;

        // The elements of the group: those it owns and those added to it as multi-cataloged items.
        public IModelCollection<IElement> Elements => _elements;
        protected override IEnumerable<IElement> OwnElements => _elements;
        public IModelCollection<IMultiCatalogedItem> MultiCatalogedItems => _multiCatalogedItems;
        public IModelCollection<IModelObject> ApplicableChildItemsOrdered =>
            new ModelCollection<IModelObject>(SubscriptionsManager, _groups.Cast<IModelObject>().Concat(_elements.Where(e => e.Applicability != ApplicabilityKind.Forbidden)));

        public ApplicabilityKind Applicability { get => _applicability; set { _applicability = value; Changed(nameof(Applicability)); } }
        public bool HasElementFactory { get => _hasElementFactory; set { _hasElementFactory = value; SetElementFactory(value); Changed(nameof(HasElementFactory)); } }

        // A group that has an element factory holds one; taking the flag away deletes it.
        private ElementFactory _elementFactory;
        public IElementFactory ElementFactory => _elementFactory;

        private void SetElementFactory(bool has)
        {
            if (has && _elementFactory == null)
            {
                _elementFactory = new ElementFactory(Registry, this);
            }
            else if (!has)
            {
                _elementFactory?.Delete();
            }
        }

        internal void ForgetElementFactory(ElementFactory factory)
        {
            if (_elementFactory == factory)
            {
                _elementFactory = null;
                _hasElementFactory = false;
            }
        }

        public IGroup CreateGroup(Guid id, string name) => NewGroup(id, name, _catalog, this);
        protected internal override ClassificationNode ClassIdParent => (ClassificationNode)_parentGroup ?? _catalog;

        public IElement CreateElement(string name, byte protection) => CreateElement(Guid.NewGuid(), name, protection);

        public IElement CreateElement(Guid id, string name, byte protection)
        {
            var element = new Element(Registry, this, id, name, protection);
            AddOwnElement(element);
            return element;
        }

        public IMultiCatalogedItem AddElement(IElement element) => AddElement(element, Guid.NewGuid());

        public IMultiCatalogedItem AddElement(IElement element, Guid multiCatalogedItemId)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (_elements.Contains(element))
            {
                throw new WrappersException($"The element '{element.Name}' is in the group '{Name}' already.");
            }
            var item = new MultiCatalogedItem(Registry, (Element)element, this, multiCatalogedItemId);
            _multiCatalogedItems.Assign(_multiCatalogedItems.Append(item));
            AddOwnElement(element);
            return item;
        }

        public bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem)
        {
            if (!_multiCatalogedItems.Contains(multiCatalogedItem))
            {
                return false;
            }
            ((ModelObject)multiCatalogedItem).Delete();
            return true;
        }

        // Takes the element out of this group; when this is its last group it is deleted only if asked to.
        public bool ExcludeMultiCatalogedElement(IGroupPropertyOwner groupPropertyOwner, bool deleteLastItem)
        {
            if (groupPropertyOwner is not Element element || !_elements.Contains(element))
            {
                return false;
            }
            if (element.ParentGroups.Count == 1)
            {
                if (!deleteLastItem)
                {
                    return false;
                }
                element.Delete();
                return true;
            }
            element.LeaveGroup(this);
            return true;
        }

        public bool CanMoveTo(IBaseGroup group) => group is Group target && target != this && !target.AllParentNodes.Contains(this) && target.StructureItemReference == StructureItemReference;
        public bool CanMoveTo(ICatalog catalog) => catalog is Catalog target && target.Reference == StructureItemReference;

        public bool MoveTo(IBaseGroup group)
        {
            if (!CanMoveTo(group))
            {
                return false;
            }
            var target = (Group)group;
            Detach();
            _parentGroup = target;
            SetCatalog(target._catalog);
            target.AddGroup(this);
            Changed(nameof(ParentGroup));
            _appointing?.Refresh();
            CreatedFormulaAppointing?.Refresh();
            return true;
        }

        public bool MoveTo(ICatalog catalog)
        {
            if (!CanMoveTo(catalog))
            {
                return false;
            }
            var target = (Catalog)catalog;
            Detach();
            _parentGroup = null;
            SetCatalog(target);
            target.AddGroup(this);
            Changed(nameof(ParentCatalog));
            _appointing?.Refresh();
            CreatedFormulaAppointing?.Refresh();
            return true;
        }

        public IGroup CopyTo(IGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options)
        {
            var copy = groupOwner switch
            {
                Group group => (Group)group.CreateGroup(Guid.NewGuid(), nameOfTheCopy),
                Catalog catalog => (Group)catalog.CreateGroup(Guid.NewGuid(), nameOfTheCopy),
                _ => throw new ArgumentException("A group is copied into a catalog or a group.", nameof(groupOwner))
            };
            copy.Description = Description;
            copy.IconCode = IconCode;
            copy.Applicability = Applicability;
            CopySettingsTo(copy, options);
            if (options.HasFlag(ClassificationCopyingOptions.OwnProperties))
            {
                PropertyValues.CopyTo(copy.PropertyValues, true, true);
            }
            if (options.HasFlag(ClassificationCopyingOptions.GroupDocuments))
            {
                foreach (var document in DocumentOwnerLinks.Of(this).Documents.ToList())
                {
                    document.LinkDocumentToOwner(copy);
                }
            }
            if (options.HasFlag(ClassificationCopyingOptions.Elements))
            {
                foreach (var element in _elements.ToList())
                {
                    element.CopyTo(copy, element.Name, options.HasFlag(ClassificationCopyingOptions.Documents) ? ClassificationItemCopyingOptions.Documents : ClassificationItemCopyingOptions.None, null, false);
                }
            }
            if (options.HasFlag(ClassificationCopyingOptions.Structure))
            {
                foreach (var group in _groups.ToList())
                {
                    group.CopyTo(copy, group.Name, options);
                }
            }
            return copy;
        }

        internal void AddOwnElement(IElement element)
        {
            _elements.Assign(_elements.Append(element));
            ((Element)element).JoinGroup(this);
        }

        // Takes the element and its multi-cataloged item out of the group.
        internal void RemoveElementOnly(IElement element)
        {
            _elements.Assign(_elements.Where(e => e != element));
            var items = _multiCatalogedItems.Where(i => i.GroupPropertyOwner == element).ToList();
            _multiCatalogedItems.Assign(_multiCatalogedItems.Except(items));
            foreach (var item in items)
            {
                ((ModelObject)item).Delete();
            }
        }

        internal void RemoveItemOnly(IMultiCatalogedItem item) => _multiCatalogedItems.Assign(_multiCatalogedItems.Where(i => i != item));

        private void Detach()
        {
            if (_parentGroup != null)
            {
                _parentGroup.RemoveGroup(this);
            }
            else
            {
                _catalog.RemoveGroup(this);
            }
        }

        private void SetCatalog(Catalog catalog)
        {
            _catalog = catalog;
            foreach (var group in _groups.OfType<Group>())
            {
                group.SetCatalog(catalog);
            }
        }

        protected override void OnDeleted()
        {
            base.OnDeleted();
            PropertyValues.Clear();
            foreach (var element in _elements.OfType<Element>().ToList())
            {
                if (element.ParentGroups.Count == 1)
                {
                    element.Delete();
                }
                else
                {
                    element.LeaveGroup(this);
                }
            }
            _appointing?.RemoveAll();
            CreatedFormulaAppointing?.RemoveAll();
            _security?.Delete();
            Detach();
        }

        public IGroupSecurity Security => Registry.MadeOnRead(this, ref _security, () => new GroupSecurity(Registry, this, () => (IStructureItemWithSecurity)_parentGroup ?? _catalog));
        private GroupSecurity _security;
        IStructureSecurity IStructureItemWithSecurity.Security => Security;
        public IModelCollection<IStructureItemWithSecurity> ChildrenSecuritableStructureItems => new ModelCollection<IStructureItemWithSecurity>(SubscriptionsManager, Groups);
        private ConceptAppointing Appointing => _appointing ??= new ConceptAppointing(this, () => (IConceptAppointer)_parentGroup ?? _catalog, () => Groups);
        private ConceptAppointing _appointing;
        public IModelCollection<IConcept> Concepts => Appointing.Concepts;
        public IModelCollection<IAppointedConcept> AppointedConcepts => Appointing.AppointedConcepts;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => Appointing.AllAppointedConcepts;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => Appointing.EffectiveAppointedConcepts;
        public IConceptAppointer SuperAppointer => (IConceptAppointer)_parentGroup ?? _catalog;
        public IModelCollection<IConceptAppointer> SubAppointers => new ModelCollection<IConceptAppointer>(SubscriptionsManager, Groups);
        public bool IsReverseOrder { get => Appointing.IsReverseOrder; set => Appointing.IsReverseOrder = value; }
        public IAppointedConcept AddConcept(IConcept concept) => Appointing.AddConcept(concept);
        public bool RemoveConcept(IConcept concept) => Appointing.RemoveConcept(concept);
        public IAppointedConcept GetAppointedConcept(IConcept concept) => Appointing.GetAppointedConcept(concept);
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => Appointing.GetOverlappedAppointedConcept(appointedConcept);

        IModelCollection<ILinkDefinitionEnd> IGroup.LinkDefinitionEnds { get => LinkScopeEnds.Of(this); }
        // How many groups and elements the group holds, itself and below it.
        CustomStatistic IGroup.GetStatistic(StatisticOptions options, GroupDeleteStatisticOptions deleteOptions, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry) =>
            StructureStatisticItem.Statistic(Registry, ("Group", AllGroups.Count()), ("Element", AllElements.Count()));
        private IEnumerable<Group> AllGroups => _groups.OfType<Group>().SelectMany(g => g.AllGroups.Prepend(g));
        IHierarchicalTableSettings IStructureItemWithTableSettings.TableSettings => HierarchicalTableSettings.Of(this);
        bool IStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser { get => UsersTableSettings.Of(this).IsOverriddenForCurrentUser; set => UsersTableSettings.Of(this).IsOverriddenForCurrentUser = value; }
        IUserTableSettings IStructureItemWithTableSettings.TableSettingsForCurrentUser => UsersTableSettings.Of(this).ForCurrentUser;
        IModelCollection<IUser> IStructureItemWithTableSettings.UsersWithOwnTableSettings => UsersTableSettings.Of(this).Users;
        IUserTableSettings IStructureItemWithTableSettings.GetRoleUser(IUser user) => UsersTableSettings.Of(this).Get(user);
        IUserTableSettings IStructureItemWithTableSettings.EnsureRoleUser(IUser user) => UsersTableSettings.Of(this).Ensure(user);
        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => (IFormulaAppointer)_parentGroup ?? _catalog, () => Groups, () => Elements);
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => ScopesHoldingOwner.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        // A group is made without a protection.
        byte IPropertyOwner.GetProtection() => 0;
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
        IModelCollection<IDocument> IDocumentOwner.Documents => DocumentOwnerLinks.Of(this).Documents;
        IModelCollection<IOwnedDocument> IDocumentOwner.AllDocuments => DocumentOwnerLinks.Of(this).AllDocuments;
        IModelCollection<ILinkDefinitionEnd> ILinkScope.LinkDefinitionEnds { get => LinkScopeEnds.Of(this); }
    }

    public class Element : ModelObject, IElement, IPropertyOwnerWithValues
    {
        private readonly ModelCollection<IMultiGroup> _parentGroups;
        private readonly ModelCollection<IStringAttribute> _extraLocations;
        private readonly byte _protection;
        private Group _ownerGroup;
        private string _description;
        private string _uniqueId;
        private ApplicabilityKind _applicability;

        public Element(CommonModelRegistry registry, Group ownerGroup, Guid id, string name, byte protection) : base(registry, "Element", id)
        {
            _ownerGroup = ownerGroup;
            _protection = protection;
            _parentGroups = new ModelCollection<IMultiGroup>(registry.SubscriptionsManager);
            _extraLocations = new ModelCollection<IStringAttribute>(registry.SubscriptionsManager);
            PropertyValues = new OwnerPropertyValues(registry, this, c => c.ElementConcept, () => _parentGroups.SelectMany(g => g.Concepts));
            PropertyValues.SetOwnText("Name", name);
        }

        // The element's values; its name is the value of the name property of the element concept.
        public OwnerPropertyValues PropertyValues { get; }
        public string Name { get => PropertyValues.GetOwnText("Name"); set { PropertyValues.SetOwnText("Name", value); Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string UniqueId { get => _uniqueId; set { _uniqueId = value; Changed(nameof(UniqueId)); } }
        public ApplicabilityKind Applicability { get => _applicability; set { _applicability = value; Changed(nameof(Applicability)); } }
        public IModelCollection<IMultiGroup> ParentGroups => _parentGroups;
        public IGroup OwnerGroup => _ownerGroup;
        public IElement LinkedElement => this;
        public IModelCollection<IStringAttribute> ExtraLocations => _extraLocations;

        // An element is located in its owner group.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location(_ownerGroup, this));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();

        public IBaseGroup OwnerBaseGroup
        {
            get => _ownerGroup;
            set => MoveTo((IMultiGroup)value);
        }

        public byte GetProtection() => _protection;

        public IStringAttribute AddExtraLocation(string extraLocation)
        {
            if (string.IsNullOrEmpty(extraLocation))
            {
                throw new ArgumentException("An extra location may not be empty.", nameof(extraLocation));
            }
            var attribute = new StringAttribute(Registry, this, extraLocation, a => _extraLocations.Assign(_extraLocations.Where(l => l != a)));
            _extraLocations.Assign(_extraLocations.Append(attribute));
            return attribute;
        }

        // Moves the element out of its owner group into the target; a group it sits in already by a
        // multi-cataloged item becomes its owner group.
        public void MoveTo(IMultiGroup group)
        {
            if (group is not Group target)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (target == _ownerGroup)
            {
                return;
            }
            var oldGroup = _ownerGroup;
            var item = target.MultiCatalogedItems.FirstOrDefault(i => i.GroupPropertyOwner == this);
            if (item != null)
            {
                target.RemoveItemOnly(item);
                ((ModelObject)item).Delete();
            }
            else
            {
                target.AddOwnElement(this);
            }
            _ownerGroup = target;
            LeaveGroup(oldGroup);
            Changed(nameof(OwnerGroup));
        }

        public IGroupPropertyOwner CopyTo(IMultiGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options,
            ICheckProtectionCallback checkProtectionCallback, bool checkLinkScopes)
        {
            if (destinationGroup is not Group target)
            {
                throw new ArgumentNullException(nameof(destinationGroup));
            }
            // When a unique name is asked for, a name that another element has already gets the first free number in brackets.
            var name = nameOfTheCopy;
            for (var number = 2; options.HasFlag(ClassificationItemCopyingOptions.UniqueName) && Registry.GetObjects<Element>().Any(e => e.IsAlive && e.Name == name); number++)
            {
                name = $"{nameOfTheCopy} ({number})";
            }
            var copy = (Element)target.CreateElement(name, _protection);
            copy.Description = Description;
            copy.Applicability = Applicability;
            PropertyValues.CopyTo(copy.PropertyValues, options.HasFlag(ClassificationItemCopyingOptions.RealizedContracts), options.HasFlag(ClassificationItemCopyingOptions.PropertyValues));
            if (options.HasFlag(ClassificationItemCopyingOptions.Documents))
            {
                foreach (var document in DocumentOwnerLinks.Of(this).Documents.ToList())
                {
                    document.LinkDocumentToOwner(copy);
                }
            }
            // The copy is linked to the element's viewpoints, or to copies of them made beside them.
            foreach (var viewpoint in ElementViewpoints.Of(this).ToList())
            {
                if (options.HasFlag(ClassificationItemCopyingOptions.ElementViewpointsAsCopies))
                {
                    viewpoint.CopyTo(viewpoint.OwnerGroup, viewpoint.Name, ClassificationItemCopyingOptions.None, checkProtectionCallback).LinkViewpointToClassificationItem(copy);
                }
                else if (options.HasFlag(ClassificationItemCopyingOptions.ElementViewpoints))
                {
                    viewpoint.LinkViewpointToClassificationItem(copy);
                }
            }
            // An item that takes one partner only through the link stays with the element.
            if (options.HasFlag(ClassificationItemCopyingOptions.Links))
            {
                foreach (var link in Linkables.LinksOf(this).Where(l => l.LinkDefinitionEnd.OtherEnd.IsMultiple).ToList())
                {
                    foreach (var item in link.LinkedItems.ToList())
                    {
                        link.LinkDefinitionEnd.LinkObjects(copy, item, null, checkLinkScopes);
                    }
                }
            }
            if (options.HasFlag(ClassificationItemCopyingOptions.RestrictedLists))
            {
                foreach (var item in Model.RestrictedLists.RestrictedListItems.Of(this).Where(i => i.Value).ToList())
                {
                    item.RestrictedList.AddOwner(copy);
                }
            }
            return copy;
        }

        public bool Contains(IPropertyOwner propertyOwner) => propertyOwner == this;

        internal void JoinGroup(Group group)
        {
            if (!_parentGroups.Contains(group))
            {
                _parentGroups.Assign(_parentGroups.Append(group));
            }
        }

        // Leaves one group; when it was the owner group, the next group it sits in becomes the owner.
        internal void LeaveGroup(Group group)
        {
            group.RemoveElementOnly(this);
            _parentGroups.Assign(_parentGroups.Where(g => g != group));
            if (_ownerGroup == group)
            {
                var next = (Group)_parentGroups.FirstOrDefault();
                if (next != null)
                {
                    var item = next.MultiCatalogedItems.FirstOrDefault(i => i.GroupPropertyOwner == this);
                    if (item != null)
                    {
                        next.RemoveItemOnly(item);
                        ((ModelObject)item).Delete();
                    }
                }
                _ownerGroup = next;
                Changed(nameof(OwnerGroup));
            }
        }

        protected override void OnDeleted()
        {
            foreach (var group in _parentGroups.OfType<Group>().ToList())
            {
                group.RemoveElementOnly(this);
            }
            _parentGroups.Assign(Enumerable.Empty<IMultiGroup>());
            foreach (var location in _extraLocations.ToList())
            {
                location.Delete();
            }
            Linkables.Unlink(this);
            foreach (var link in DocumentOwnerLinks.Of(this).AllDocuments.ToList())
            {
                ((ModelObject)link).Delete();
            }
            PropertyValues.Clear();
        }

        IModelCollection<IViewpoint> IElement.Viewpoints => ElementViewpoints.Of(this);
        // The ends whose scopes hold the element and that have comparing conditions.
        IModelCollection<ILinkDefinitionEnd> IElement.AvailableLinkDefinitionEndsForCompatibilitySearch => new ModelCollection<ILinkDefinitionEnd>(SubscriptionsManager,
            Registry.GetObjects<ILinkDefinitionEnd>().Where(end => end.IsAlive && end.Definition.ComparingConditionDefinitions.Count > 0 && end.Scopes.Any(scope => scope.Contains(this))));
        IModelCollection<IRestrictedListGroupPropertyOwnerItem> IGroupPropertyOwner.RestrictedListItems => Model.RestrictedLists.RestrictedListItems.Of(this);
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => ScopesHoldingOwner.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
        private OwnerSerialNumbers Numbers => OwnerSerialNumbers.Of(this, () => (_ownerGroup?.StructureItemReference, _ownerGroup?.ParentCatalog, _ownerGroup));
        ISerialNumbers ISerialNumberOwner.SerialNumbers => Numbers;
        void ISerialNumberOwner.SetSerialNumber(SerialNumberFlags flag, int value) => Numbers.Set(flag, value);
        void ISerialNumberOwner.SetSerialNumbers(SerialNumberFlags flags) => Numbers.SetNext(flags);
        void ISerialNumberOwner.DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber) => Numbers.SetAll(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        IModelCollection<IDocument> IDocumentOwner.Documents => DocumentOwnerLinks.Of(this).Documents;
        IModelCollection<IOwnedDocument> IDocumentOwner.AllDocuments => DocumentOwnerLinks.Of(this).AllDocuments;
        IModelCollection<ILink> ILinkable.Links => Linkables.LinksOf(this);
        ILink ILinkable.GetLink(ILinkDefinitionEnd linkDefinitionEnd) => Linkables.GetLink(this, linkDefinitionEnd);
        ILink ILinkable.GetRoleLinkDefEnd(ILinkDefinitionEnd linkDefinitionEnd) => Linkables.EnsureLink(this, linkDefinitionEnd);
        ILinkInstance ILinkable.GetLinkInstance(ILink link) => Linkables.GetLinkInstance(this, link);
        bool IAbleToBeFavorite.IsInFavorites => Favorite.IsInFavorites(this, Registry);
        bool IAbleToBeFavorite.CanMoveTo(IFavoritesStructureItem target) => Favorite.CanMoveTo(this, target);
        void IAbleToBeFavorite.MoveTo(IFavoritesStructureItem target) => Favorite.MoveTo(this, target);
    }

    // One more group that an element sits in, besides its owner group.
    public class MultiCatalogedItem : MultiCatalogedItemBase, IMultiCatalogedItem
    {
        private readonly Element _element;
        private readonly Group _group;

        public MultiCatalogedItem(CommonModelRegistry registry, Element element, Group group, Guid id) : base(registry, id)
        {
            _element = element;
            _group = group;
        }

        public IGroupPropertyOwner GroupPropertyOwner => _element;
        public IMultiGroup MultiGroup => _group;
        public string Name => _element.Name;

        // The item is located in the group it adds the element to.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location(_group, this));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();

        // Deleting the item takes the element out of the group.
        protected override void OnDeleted()
        {
            if (_group.MultiCatalogedItems.Contains(this))
            {
                _group.RemoveItemOnly(this);
                _element.LeaveGroup(_group);
            }
        }
    }
}
