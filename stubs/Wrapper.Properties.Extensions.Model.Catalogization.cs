// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization
{
    // A catalog whose groups may hold the same item more than once (elements, documents).
    public interface IMultiCatalog : IBaseCatalog, ICatalogWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IReferenceEntry, ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        IReference Reference { get; }
    }

    public interface IMultiGroup : IBaseGroup, IGroupWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IReferenceEntry, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IModelCollection<IMultiCatalogedItem> MultiCatalogedItems { get; }
        IModelCollection<IModelObject> ApplicableChildItemsOrdered { get; }
        bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem);
        bool ExcludeMultiCatalogedElement(IGroupPropertyOwner groupPropertyOwner, bool deleteLastItem);
    }

    // An item (element, document) that sits in one or more multi-groups.
    // An item classified in the catalogs, which tickets can be logged against.
    public interface IClassificationItem : IModelObject { }

    public interface IGroupPropertyOwner : IPropertyOwner, IAbleToHaveName
    {
        IModelCollection<IMultiGroup> ParentGroups { get; }
        IModelCollection<IRestrictedListGroupPropertyOwnerItem> RestrictedListItems { get; }
        void MoveTo(IMultiGroup group);
        IGroupPropertyOwner CopyTo(IMultiGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options,
            ICheckProtectionCallback checkProtectionCallback, bool checkLinkScopes);
    }

    // One membership of a group property owner in a multi-group.
    public interface IMultiCatalogedItem : IPropertyOwner, ILinkable, IAbleToBeFavorite, IAbleToBeRecent, ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        IGroupPropertyOwner GroupPropertyOwner { get; }
        IMultiGroup MultiGroup { get; }
    }

    // What the catalogs and groups of a reference share: the formulas appointed to them, the scope algebra and a class id.
    public abstract class ClassificationNode : ModelObject, IFormulaAppointer, IAbleToHaveClassId, IPropertyOwnerScope
    {
        private FormulaAppointing _formulaAppointing;
        private string _classId;

        protected ClassificationNode(CommonModelRegistry registry, string kind, Guid id) : base(registry, kind, id) { }

        public abstract bool Contains(IPropertyOwner propertyOwner);

        // The node's formula appointing once a formula call made it; null before.
        protected FormulaAppointing CreatedFormulaAppointing => _formulaAppointing;
        protected abstract FormulaAppointing NewFormulaAppointing();
        private FormulaAppointing FormulaAppointing => _formulaAppointing ??= NewFormulaAppointing();

        IModelCollection<IAppointedFormula> IFormulaAppointer.AppointedFormulas => FormulaAppointing.AppointedFormulas;
        IModelCollection<IAppointedFormula> IFormulaAppointer.AllAppointedFormulas => FormulaAppointing.AllAppointedFormulas;
        IAppointedFormula IFormulaAppointer.AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula) => FormulaAppointing.AddAppointedFormula(formulaTargetQualifier, formula);
        bool IFormulaAppointer.CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula) => FormulaAppointing.CanAddAppointedFormula(formulaTargetQualifier, formula);
        IEnumerable<IFormulaAppointer> IFormulaAppointer.SubFormulaAppointers => FormulaAppointing.SubFormulaAppointers;
        IEnumerable<IPropertyOwner> IFormulaAppointer.GetFormulaAppointedOwners() => FormulaAppointing.GetFormulaAppointedOwners();
        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        IEnumerable<IPropertyOwnerScopeItem> IPropertyOwnerScope.GetPropertyOwnerScopeItems<T>(bool simplify) => ScopeOperations.StoreItems<T>(Registry, this);
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> IPropertyOwnerScope.GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation) => ScopeOperations.Batches<T>(this, cacheInformation);

        // The node above (null for a catalog) and the items (elements, documents, viewpoints) in the node and below it.
        protected internal abstract ClassificationNode ClassIdParent { get; }
        protected internal abstract IEnumerable<IAbleToHaveUniqueId> ClassifiedItems { get; }

        // The stand-in knows no placeholders: a node without its own class id takes that of the node above.
        string IAbleToHaveClassId.ClassId { get => _classId; set { _classId = value; Changed("ClassId"); } }
        string IAbleToHaveClassId.GetEffectiveClassId() => string.IsNullOrEmpty(_classId) ? ((IAbleToHaveClassId)ClassIdParent)?.GetEffectiveClassId() : _classId;

        // What a copy of the node takes over when the options ask for it: its appointed concepts and its class id.
        protected internal void CopySettingsTo(ClassificationNode copy, ClassificationCopyingOptions options)
        {
            if (options.HasFlag(ClassificationCopyingOptions.AppointedConcepts))
            {
                ConceptAppointing.CopyAppointments((IConceptAppointer)this, (IConceptAppointer)copy);
            }
            if (options.HasFlag(ClassificationCopyingOptions.ClassId))
            {
                ((IAbleToHaveClassId)copy).ClassId = _classId;
            }
        }

        // The stand-in's own rule: an item below gets the unique id "<effective class id of its owner group>.<item id>".
        void IAbleToHaveClassId.RecalculateUniqueIdForInheritors()
        {
            foreach (var item in ClassifiedItems.ToList())
            {
                var classId = ((item as IBaseGroupMember)?.OwnerBaseGroup as IAbleToHaveClassId)?.GetEffectiveClassId();
                if (!string.IsNullOrEmpty(classId))
                {
                    item.UniqueId = classId + "." + ((IAbleToHaveId)item).Id;
                }
            }
        }
    }

    // A catalog or group (documents, viewpoints): its security, table settings, concepts and location work as on a
    // standard catalog or group, with the parent catalog or group above it and its sub-groups below.
    public abstract class PlainClassificationNode : ClassificationNode, IStructureItemWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, ILocateableApiObject, IOwnerScope
    {
        protected PlainClassificationNode(CommonModelRegistry registry, string kind, Guid id) : base(registry, kind, id) { }

        public abstract IReference StructureItemReference { get; }
        public IPublisher Data => this;

        // The catalog or group above (none for a catalog) and the groups right below.
        protected abstract PlainClassificationNode SuperNode { get; }
        protected abstract IEnumerable<PlainClassificationNode> SubNodes { get; }
        protected internal override ClassificationNode ClassIdParent => SuperNode;
        protected internal override IEnumerable<IAbleToHaveUniqueId> ClassifiedItems => OwnItems.Concat(SubNodes.SelectMany(n => n.ClassifiedItems));
        protected virtual IEnumerable<IAbleToHaveUniqueId> OwnItems => Enumerable.Empty<IAbleToHaveUniqueId>();

        // A catalog's security has no parent; a group's rights follow those of the node above.
        private StructureSecurity _security;
        protected StructureSecurity NodeSecurity => Registry.MadeOnRead(this, ref _security, () => SuperNode == null
            ? new CatalogSecurity(Registry, (ICatalogWithSecurity)this)
            : new GroupSecurity(Registry, (IGroupWithSecurity)this, () => SuperNode));
        protected StructureSecurity CreatedSecurity => _security;

        // The node's concept appointing once a concept call made it; null before.
        private ConceptAppointing _appointing;
        private ConceptAppointing Appointing => _appointing ??= new ConceptAppointing(this, () => SuperNode, () => SubNodes);
        protected ConceptAppointing CreatedConceptAppointing => _appointing;

        IStructureSecurity IStructureItemWithSecurity.Security => NodeSecurity;
        IModelCollection<IStructureItemWithSecurity> IStructureItemWithSecurity.ChildrenSecuritableStructureItems => new ModelCollection<IStructureItemWithSecurity>(SubscriptionsManager, SubNodes);
        IHierarchicalTableSettings IStructureItemWithTableSettings.TableSettings => HierarchicalTableSettings.Of(this);
        bool IStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser { get => UsersTableSettings.Of(this).IsOverriddenForCurrentUser; set => UsersTableSettings.Of(this).IsOverriddenForCurrentUser = value; }
        IUserTableSettings IStructureItemWithTableSettings.TableSettingsForCurrentUser => UsersTableSettings.Of(this).ForCurrentUser;
        IModelCollection<IUser> IStructureItemWithTableSettings.UsersWithOwnTableSettings => UsersTableSettings.Of(this).Users;
        IUserTableSettings IStructureItemWithTableSettings.GetRoleUser(IUser user) => UsersTableSettings.Of(this).Get(user);
        IUserTableSettings IStructureItemWithTableSettings.EnsureRoleUser(IUser user) => UsersTableSettings.Of(this).Ensure(user);
        IModelCollection<IConcept> IConceptAppointer.Concepts => Appointing.Concepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.AppointedConcepts => Appointing.AppointedConcepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.AllAppointedConcepts => Appointing.AllAppointedConcepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.EffectiveAppointedConcepts => Appointing.EffectiveAppointedConcepts;
        IConceptAppointer IConceptAppointer.SuperAppointer => SuperNode;
        IModelCollection<IConceptAppointer> IConceptAppointer.SubAppointers => new ModelCollection<IConceptAppointer>(SubscriptionsManager, SubNodes);
        bool IConceptAppointer.IsReverseOrder { get => Appointing.IsReverseOrder; set => Appointing.IsReverseOrder = value; }
        IAppointedConcept IConceptAppointer.AddConcept(IConcept concept) => Appointing.AddConcept(concept);
        bool IConceptAppointer.RemoveConcept(IConcept concept) => Appointing.RemoveConcept(concept);
        IAppointedConcept IConceptAppointer.GetAppointedConcept(IConcept concept) => Appointing.GetAppointedConcept(concept);
        IOverlappedAppointedConcept IConceptAppointer.GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => Appointing.GetOverlappedAppointedConcept(appointedConcept);
        // A catalog or a group is the item of its own location.
        LocationableObjectInfo ILocateableApiObject.LocationableObjectInfo => new LocationableObjectInfo(new Location(this, null));
        string ILocateableApiObject.GetDefaultLocation() => ((ILocateableApiObject)this).LocationableObjectInfo.DefaultLocation.ToString();
    }

    // An item that adds a group property owner to one more group: it stands for the owner, so its properties are the owner's
    // and its links those of a linkable owner (an element), kept for the item itself otherwise; it is a favorite of its own.
    public abstract class MultiCatalogedItemBase : ModelObject, IPropertyOwner, ILinkable, IAbleToBeFavorite
    {
        protected MultiCatalogedItemBase(CommonModelRegistry registry, Guid id) : base(registry, "MultiCatalogedItem", id) { }

        private IPropertyOwner ItemOwner => ((IMultiCatalogedItem)this).GroupPropertyOwner;
        Engine.Common.Interfaces.ObjectState IPropertyOwner.ObjectState => ItemOwner.ObjectState;
        IModelCollection<Contracts.IContract> IPropertyOwner.RealizedContracts => ItemOwner.RealizedContracts;
        IModelCollection<Contracts.IContract> IPropertyOwner.AllContracts => ItemOwner.AllContracts;
        IModelCollection<IConcept> IPropertyOwner.InheritedConcepts => ItemOwner.InheritedConcepts;
        IModelCollection<IConcept> IPropertyOwner.AutoAppointedConcepts => ItemOwner.AutoAppointedConcepts;
        IModelCollection<Ownership.OwnerProperties.IProperty> IPropertyOwner.Properties => ItemOwner.Properties;
        Ownership.OwnerProperties.IProperty IPropertyOwner.TileImage => ItemOwner.TileImage;
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => ItemOwner.Scopes;
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => ItemOwner.OwnerFormulaData;
        bool IPropertyOwner.CanRealizeContract(Contracts.IContract contract) => ItemOwner.CanRealizeContract(contract);
        bool IPropertyOwner.CanDerealizeContract(Contracts.IContract contract) => ItemOwner.CanDerealizeContract(contract);
        bool IPropertyOwner.Realizes(Contracts.IContract contract) => ItemOwner.Realizes(contract);
        Contracts.IContractRealization IPropertyOwner.RealizeContract(Contracts.IContract contract) => ItemOwner.RealizeContract(contract);
        bool IPropertyOwner.DerealizeContract(Contracts.IContract contract) => ItemOwner.DerealizeContract(contract);
        Contracts.IContractRealization IPropertyOwner.GetContractRealization(Contracts.IContract contract) => ItemOwner.GetContractRealization(contract);
        Ownership.OwnerProperties.IOwnerProperties IPropertyOwner.GetOwnerProperties(bool ignoreEvents) => ItemOwner.GetOwnerProperties(ignoreEvents);
        Ownership.OwnerProperties.IOwnerProperties IPropertyOwner.GetOwnerProperties(Ownership.OwnerProperties.OwnerPropertiesOptions options, bool ignoreEvents) =>
            ItemOwner.GetOwnerProperties(options, ignoreEvents);
        List<Ownership.OwnerProperties.IProperty> IPropertyOwner.GetProperties(Ownership.OwnerProperties.OwnerPropertiesOptions options) => ItemOwner.GetProperties(options);
        Ownership.OwnerProperties.IProperty IPropertyOwner.GetProperty(string propDefCode, Contracts.IContract contract, bool ignoreEvents) => ItemOwner.GetProperty(propDefCode, contract, ignoreEvents);
        Ownership.OwnerProperties.IProperty IPropertyOwner.GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents) => ItemOwner.GetProperty(propertyQualifier, ignoreEvents);
        IPropertyValue IPropertyOwner.GetPropertyValue(string propDefCode) => ItemOwner.GetPropertyValue(propDefCode);
        void IPropertyOwner.AddDynamicProperty(Contracts.IContractPropertySource contractPropertySource) => ItemOwner.AddDynamicProperty(contractPropertySource);
        byte IPropertyOwner.GetProtection() => ItemOwner.GetProtection();
        IPropertyValueOwnerData IPropertyValueOwner.Data => ItemOwner.Data;

        private ILinkable Linkable => ((IMultiCatalogedItem)this).GroupPropertyOwner as ILinkable ?? this;

        IElement ILinkable.LinkedElement => ((IMultiCatalogedItem)this).GroupPropertyOwner as IElement;
        IGroup ILinkable.OwnerGroup => ((IMultiCatalogedItem)this).MultiGroup as IGroup;
        IModelCollection<ILink> ILinkable.Links => Linkable == this ? Linkables.LinksOf(this) : Linkable.Links;
        ILink ILinkable.GetLink(ILinkDefinitionEnd linkDefinitionEnd) => Linkable == this ? Linkables.GetLink(this, linkDefinitionEnd) : Linkable.GetLink(linkDefinitionEnd);
        ILink ILinkable.GetRoleLinkDefEnd(ILinkDefinitionEnd linkDefinitionEnd) => Linkable == this ? Linkables.EnsureLink(this, linkDefinitionEnd) : Linkable.GetRoleLinkDefEnd(linkDefinitionEnd);
        ILinkInstance ILinkable.GetLinkInstance(ILink link) => Linkable == this ? Linkables.GetLinkInstance(this, link) : Linkable.GetLinkInstance(link);
        bool IAbleToBeFavorite.IsInFavorites => Favorite.IsInFavorites(this, Registry);
        bool IAbleToBeFavorite.CanMoveTo(IFavoritesStructureItem target) => Favorite.CanMoveTo(this, target);
        void IAbleToBeFavorite.MoveTo(IFavoritesStructureItem target) => Favorite.MoveTo(this, target);
    }

    // A catalog of a reference that holds the top groups of one kind (document or viewpoint groups).
    public abstract class PlainCatalog<TGroup> : PlainClassificationNode where TGroup : class, IDeleteable
    {
        private readonly Reference _reference;
        private string _name;

        protected PlainCatalog(CommonModelRegistry registry, string kind, Reference reference, Guid id, string name) : base(registry, kind, id)
        {
            _reference = reference;
            _name = name;
            TopGroups = new ModelCollection<TGroup>(registry.SubscriptionsManager);
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public IReference Reference => _reference;
        public override IReference StructureItemReference => _reference;
        protected ModelCollection<TGroup> TopGroups { get; }

        public override bool Contains(IPropertyOwner propertyOwner) => TopGroups.OfType<ClassificationNode>().Any(g => g.Contains(propertyOwner));
        protected override PlainClassificationNode SuperNode => null;
        protected override IEnumerable<PlainClassificationNode> SubNodes => TopGroups.OfType<PlainClassificationNode>();

        internal void AddGroup(TGroup group) => TopGroups.Assign(TopGroups.Append(group));
        internal void RemoveGroup(TGroup group) => TopGroups.Assign(TopGroups.Where(g => g != group));

        protected override void OnDeleted()
        {
            CreatedFormulaAppointing?.RemoveAll();
            foreach (var group in TopGroups.ToList())
            {
                group.Delete();
            }
            OnGroupsDeleted();
            CreatedConceptAppointing?.RemoveAll();
            CreatedSecurity?.Delete();
            _reference.ForgetCatalog(this);
        }

        // What the catalog still does once its groups are gone, before its reference forgets it.
        protected virtual void OnGroupsDeleted() { }
    }

    // A group of a plain catalog: its name, description and icon, and its place under the catalog or under another group of it.
    public abstract class PlainGroup<TCatalog, TGroup, TIGroup> : PlainClassificationNode
        where TCatalog : PlainCatalog<TIGroup>, IBaseCatalog
        where TGroup : PlainGroup<TCatalog, TGroup, TIGroup>, TIGroup
        where TIGroup : class, IBaseGroup, IDeleteable
    {
        private readonly TCatalog _catalog;
        private TGroup _parentGroup;
        private string _name;
        private string _description;
        private int _iconCode;

        protected PlainGroup(CommonModelRegistry registry, string kind, TCatalog catalog, TGroup parentGroup, Guid id, string name) : base(registry, kind, id)
        {
            _catalog = catalog;
            _parentGroup = parentGroup;
            _name = name;
            SubGroups = new ModelCollection<TIGroup>(registry.SubscriptionsManager);
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public int IconCode { get => _iconCode; set { _iconCode = value; Changed(nameof(IconCode)); } }
        public IBaseCatalog BaseCatalog => _catalog;
        public IBaseGroup BaseParentGroup => _parentGroup;
        public IEnumerable<IBaseGroup> AllParentNodes => _parentGroup == null ? Enumerable.Empty<IBaseGroup>() : _parentGroup.AllParentNodes.Prepend(_parentGroup).ToList();
        public override IReference StructureItemReference => _catalog.Reference;
        protected TCatalog OwnerCatalog => _catalog;
        protected TGroup Parent => _parentGroup;
        protected ModelCollection<TIGroup> SubGroups { get; }
        private TGroup Self => (TGroup)this;
        protected override PlainClassificationNode SuperNode => (PlainClassificationNode)_parentGroup ?? _catalog;
        protected override IEnumerable<PlainClassificationNode> SubNodes => SubGroups.OfType<PlainClassificationNode>();

        protected TGroup AddSubGroup(TGroup group)
        {
            SubGroups.Assign(SubGroups.Append(group));
            return group;
        }

        // A null target stands for the top of the group's own catalog.
        public bool CanMoveTo(IBaseGroup group) =>
            group == null ? _parentGroup != null : group is TGroup target && target != this && !target.AllParentNodes.Contains(Self) && target._catalog == _catalog;

        public bool MoveTo(IBaseGroup group)
        {
            if (!CanMoveTo(group))
            {
                return false;
            }
            Detach();
            _parentGroup = (TGroup)group;
            if (_parentGroup == null)
            {
                _catalog.AddGroup(Self);
            }
            else
            {
                _parentGroup.AddSubGroup(Self);
            }
            Changed("ParentGroup");
            CreatedConceptAppointing?.Refresh();
            CreatedFormulaAppointing?.Refresh();
            return true;
        }

        private void Detach()
        {
            if (_parentGroup != null)
            {
                _parentGroup.SubGroups.Assign(_parentGroup.SubGroups.Where(g => !ReferenceEquals(g, this)));
            }
            else
            {
                _catalog.RemoveGroup(Self);
            }
        }

        protected override void OnDeleted()
        {
            CreatedFormulaAppointing?.RemoveAll();
            foreach (var group in SubGroups.ToList())
            {
                group.Delete();
            }
            OnSubGroupsDeleted();
            CreatedConceptAppointing?.RemoveAll();
            CreatedSecurity?.Delete();
            Detach();
        }

        // What the group still does once its sub-groups are gone, before it leaves its parent.
        protected abstract void OnSubGroupsDeleted();
    }

    // The owner scopes of the store (references, catalogs, groups) that hold an owner.
    public static class ScopesHoldingOwner
    {
        public static IModelCollection<IOwnerScope> Of(ModelObject owner) =>
            new ModelCollection<IOwnerScope>(owner.SubscriptionsManager,
                owner.Registry.GetObjects<IOwnerScope>().Where(scope => (scope as IModelObject)?.IsAlive != false && scope.Contains((IPropertyOwner)owner)));
    }
}
