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

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links
{
    using System.Runtime.CompilerServices;
    using Welletec.Polynom.Engine.Core.Entity;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

    // The in-memory links package: the one catalog of link definitions, every definition, and the known ones,
    // which are made at the start in a group of their own.
    public class LinksPackageRegistry : ILinksPackageRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly ModelCollection<ILinkDefinition> _allLinkDefinitions;
        private readonly LinkDefCatalog _catalog;

        public LinksPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
            _allLinkDefinitions = new ModelCollection<ILinkDefinition>(common.SubscriptionsManager);
            _catalog = new LinkDefCatalog(common, this);
            var known = (LinkDefGroup)_catalog.CreateLinkDefinitionCatalogNode("Known links");
            known.StorageType = CoreObjectStorageType.Permanent;
            PartLibMaterialLink = Known(known, "PartLibMaterial", "Parts", "Material");
            ProductManufacturerLink = Known(known, "ProductManufacturer", "Products", "Manufacturer");
            SpecificationObjectSettingsTemplate = Known(known, "SpecificationObjectSettingsTemplate", "Specification objects", "Settings template");
            ConsistOfLink = Known(known, "ConsistOf", "Whole", "Parts");
        }

        public ILinkDefCatalog LinkDefCatalog => _catalog;
        public IModelCollection<ILinkDefinition> AllLinkDefinitions => _allLinkDefinitions;
        public ILinkDefinition PartLibMaterialLink { get; }
        public ILinkDefinition ProductManufacturerLink { get; }
        public ILinkDefinition SpecificationObjectSettingsTemplate { get; }
        public ILinkDefinition ConsistOfLink { get; }

        public ILinkDefinition CreateLinkDefinition(ILinkDefGroup group) => CreateLinkDefinition(Guid.NewGuid(), group);

        public ILinkDefinition CreateLinkDefinition(Guid id, ILinkDefGroup group)
        {
            if (group is not LinkDefGroup owner || !owner.IsAlive)
            {
                throw new ArgumentException("A link definition is made in a live group of link definitions.", nameof(group));
            }
            var definition = new LinkDefinition(_common, this, owner, id);
            _allLinkDefinitions.Assign(_allLinkDefinitions.Append(definition));
            return definition;
        }

        public ILinkDefinitionEnd CreateLinkDefinitionEnd(ILinkDefinition linkDefinition, string name, string nameKey, LinkDefinitionEndMultiplicity? multiplicity) =>
            CreateLinkDefinitionEnd(Guid.NewGuid(), linkDefinition, name, multiplicity, nameKey);

        public ILinkDefinitionEnd CreateLinkDefinitionEnd(Guid id, ILinkDefinition linkDefinition, string name, LinkDefinitionEndMultiplicity? multiplicity, string nameKey)
        {
            var definition = (LinkDefinition)linkDefinition;
            var end = new LinkDefinitionEnd(_common, definition, id, name, multiplicity ?? LinkDefinitionEndMultiplicity.ZeroOrMany)
            {
                StorageType = definition.StorageType
            };
            definition.SetEnd(nameKey, end);
            return end;
        }

        public ILinkDefinition GetLinkDefinitionByCode(string code) => _allLinkDefinitions.FirstOrDefault(d => d.Code == code);
        public ILinkDefinition GetLinkDefinitionByAbsoluteCode(string absoluteCode) => _allLinkDefinitions.FirstOrDefault(d => d.AbsoluteCode == absoluteCode);
        public ILinkDefinitionEnd GetLinkDefinitionEndByCode(string code) => AllEnds().FirstOrDefault(e => e.Code == code);
        public ILinkDefinitionEnd GetLinkDefinitionEndByAbsoluteCode(string absoluteCode) => AllEnds().FirstOrDefault(e => e.AbsoluteCode == absoluteCode);

        internal void Forget(LinkDefinition definition) => _allLinkDefinitions.Assign(_allLinkDefinitions.Where(d => d != definition));

        private IEnumerable<ILinkDefinitionEnd> AllEnds() =>
            _allLinkDefinitions.SelectMany(d => new[] { d.Source, d.Destination }).Where(e => e != null);

        private ILinkDefinition Known(LinkDefGroup group, string code, string sourceName, string destinationName)
        {
            var definition = (LinkDefinition)CreateLinkDefinition(group);
            definition.StorageType = CoreObjectStorageType.Permanent;
            definition.Code = code;
            CreateLinkDefinitionEnd(definition, sourceName, "Source", LinkDefinitionEndMultiplicity.ZeroOrMany);
            CreateLinkDefinitionEnd(definition, destinationName, "Destination", LinkDefinitionEndMultiplicity.ZeroOrMany);
            return definition;
        }
    }

    // What the catalog and a group of link definitions share: the groups right under them.
    public abstract class LinkDefGroupOwner : ModelObject, ILinkDefGroupOwner
    {
        private readonly ModelCollection<ILinkDefGroup> _linkDefGroups;

        protected LinkDefGroupOwner(CommonModelRegistry registry, string kind, Guid id) : base(registry, kind, id)
        {
            _linkDefGroups = new ModelCollection<ILinkDefGroup>(registry.SubscriptionsManager);
            StorageType = CoreObjectStorageType.Persistent;
        }

        public IModelCollection<ILinkDefGroup> LinkDefGroups => _linkDefGroups;

        public abstract LinkDefCatalog Catalog { get; }

        public ILinkDefGroup CreateLinkDefinitionCatalogNode(string name) => CreateLinkDefinitionCatalogNode(Guid.NewGuid(), name);

        public ILinkDefGroup CreateLinkDefinitionCatalogNode(Guid id, string name)
        {
            var group = new LinkDefGroup(Registry, Catalog, this as LinkDefGroup, id, name);
            AddGroup(group);
            return group;
        }

        internal void AddGroup(LinkDefGroup group) => _linkDefGroups.Assign(_linkDefGroups.Append(group));
        internal void RemoveGroup(LinkDefGroup group) => _linkDefGroups.Assign(_linkDefGroups.Where(g => g != group));

        // The catalog or a group is the item of its own location.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location((ILocateableApiObject)this, null));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();
    }

    public class LinkDefCatalog : LinkDefGroupOwner, ILinkDefCatalog
    {
        public LinkDefCatalog(CommonModelRegistry registry, LinksPackageRegistry package) : base(registry, "LinkDefCatalog", Guid.NewGuid())
        {
            Package = package;
            StorageType = CoreObjectStorageType.Permanent;
        }

        public LinksPackageRegistry Package { get; }
        public override LinkDefCatalog Catalog => this;
        public string Name => "Link definitions";
    }

    public class LinkDefGroup : LinkDefGroupOwner, ILinkDefGroup
    {
        private readonly ModelCollection<ILinkDefinition> _linkDefinitions;
        private string _name;
        private string _description;

        public LinkDefGroup(CommonModelRegistry registry, LinkDefCatalog catalog, LinkDefGroup parentGroup, Guid id, string name)
            : base(registry, "LinkDefGroup", id)
        {
            DefinitionCatalog = catalog;
            ParentGroup = parentGroup;
            _name = name;
            _linkDefinitions = new ModelCollection<ILinkDefinition>(registry.SubscriptionsManager);
        }

        public override LinkDefCatalog Catalog => (LinkDefCatalog)DefinitionCatalog;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public IModelCollection<ILinkDefinition> LinkDefinitions => _linkDefinitions;
        public ILinkDefGroup ParentGroup { get; private set; }
        public ILinkDefCatalog DefinitionCatalog { get; }
        public IBaseCatalog BaseCatalog => DefinitionCatalog;
        public IBaseGroup BaseParentGroup => ParentGroup;

        public IEnumerable<IBaseGroup> AllParentNodes => BaseGroupParents.Of(this);

        // A group moves under another live group of its catalog that is not itself or below it; null is the catalog's root.
        public bool CanMoveTo(IBaseGroup destinationGroup)
        {
            if (destinationGroup == null)
            {
                return ParentGroup != null;
            }
            return destinationGroup is LinkDefGroup target && target.IsAlive && target != this && target != ParentGroup
                   && target.DefinitionCatalog == DefinitionCatalog && !target.AllParentNodes.Contains(this);
        }

        public void MoveTo(IBaseGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new InvalidOperationException($"The group '{Name}' cannot be moved there.");
            }
            Owner.RemoveGroup(this);
            ParentGroup = (LinkDefGroup)destinationGroup;
            Owner.AddGroup(this);
            Changed(nameof(ParentGroup));
        }

        internal void AddDefinition(ILinkDefinition definition) => _linkDefinitions.Assign(_linkDefinitions.Append(definition));
        internal void RemoveDefinition(ILinkDefinition definition) => _linkDefinitions.Assign(_linkDefinitions.Where(d => d != definition));

        private LinkDefGroupOwner Owner => (LinkDefGroupOwner)ParentGroup ?? Catalog;

        // A group goes with its sub-groups and its definitions.
        protected override void OnDeleted()
        {
            foreach (var group in LinkDefGroups.OfType<LinkDefGroup>().ToList())
            {
                group.Delete();
            }
            foreach (var definition in _linkDefinitions.OfType<LinkDefinition>().ToList())
            {
                definition.Delete();
            }
            Owner.RemoveGroup(this);
        }
    }

    public class LinkDefinition : ModelObject, ILinkDefinition
    {
        private readonly LinksPackageRegistry _package;
        private readonly ConceptAppointing _appointing;
        private readonly ModelCollection<IComparingConditionDefinition> _comparingConditionDefinitions;
        private LinkDefGroup _ownerGroup;
        private string _code;
        private string _description;
        private LinkDefDirection _direction = LinkDefDirection.None;
        private CompatibilityDirection _compatibilityDirection = CompatibilityDirection.None;
        private bool _useForFiltering;

        public LinkDefinition(CommonModelRegistry registry, LinksPackageRegistry package, LinkDefGroup ownerGroup, Guid id) : base(registry, "LinkDefinition", id)
        {
            _package = package;
            _ownerGroup = ownerGroup;
            StorageType = ownerGroup.StorageType == CoreObjectStorageType.Permanent ? CoreObjectStorageType.Persistent : ownerGroup.StorageType;
            _comparingConditionDefinitions = new ModelCollection<IComparingConditionDefinition>(registry.SubscriptionsManager);
            _appointing = new ConceptAppointing(this, () => null, Enumerable.Empty<IConceptAppointer>);
            ownerGroup.AddDefinition(this);
        }

        public ILinkDefinitionEnd Source { get; private set; }
        public ILinkDefinitionEnd Destination { get; private set; }
        public string Name => $"{Source?.Name} - {Destination?.Name}";
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string AbsoluteCode => Code;
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public LinkDefDirection Direction { get => _direction; set { _direction = value; Changed(nameof(Direction)); } }
        public CompatibilityDirection CompatibilityDirection { get => _compatibilityDirection; set { _compatibilityDirection = value; Changed(nameof(CompatibilityDirection)); } }
        public bool UseForFiltering { get => _useForFiltering; set { _useForFiltering = value; Changed(nameof(UseForFiltering)); } }
        public IModelCollection<IComparingConditionDefinition> ComparingConditionDefinitions => _comparingConditionDefinitions;

        public ILinkDefGroup OwnerGroup
        {
            get => _ownerGroup;
            set => MoveTo(value);
        }

        public IBaseGroup OwnerBaseGroup
        {
            get => _ownerGroup;
            set => MoveTo(value as ILinkDefGroup);
        }

        // Each end is set once, under the key it was made with.
        internal void SetEnd(string nameKey, LinkDefinitionEnd end)
        {
            switch (nameKey)
            {
                case "Source" when Source == null:
                    Source = end;
                    break;
                case "Destination" when Destination == null:
                    Destination = end;
                    break;
                default:
                    throw new ArgumentException($"The link definition has no free end '{nameKey}'.", nameof(nameKey));
            }
            Changed(nameKey);
        }

        public IComparingConditionDefinition CreateComparingConditionDefinition(string name, string code, bool isMandatory)
        {
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(code))
            {
                throw new ArgumentException("A comparing condition without a name needs a code.", nameof(code));
            }
            var definition = new ComparingConditionDefinition(Registry, this, name, code, isMandatory);
            _comparingConditionDefinitions.Assign(_comparingConditionDefinitions.Append(definition));
            return definition;
        }

        internal void RemoveComparingConditionDefinition(IComparingConditionDefinition definition) =>
            _comparingConditionDefinitions.Assign(_comparingConditionDefinitions.Where(d => d != definition));

        public bool CanMoveTo(ILinkDefGroup destinationGroup) =>
            destinationGroup is LinkDefGroup target && target.IsAlive && target != _ownerGroup;

        public void MoveTo(ILinkDefGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new InvalidOperationException("The link definition cannot be moved there.");
            }
            _ownerGroup.RemoveDefinition(this);
            _ownerGroup = (LinkDefGroup)destinationGroup;
            _ownerGroup.AddDefinition(this);
            Changed(nameof(OwnerGroup));
        }

        // A definition goes with its ends (and so its links) and its comparing conditions.
        protected override void OnDeleted()
        {
            foreach (var definition in _comparingConditionDefinitions.ToList())
            {
                definition.Delete();
            }
            (Source as ModelObject)?.Delete();
            (Destination as ModelObject)?.Delete();
            _appointing.RemoveAll();
            _ownerGroup.RemoveDefinition(this);
            _package.Forget(this);
        }

        public IModelCollection<IConcept> Concepts => _appointing.Concepts;
        public IModelCollection<IAppointedConcept> AppointedConcepts => _appointing.AppointedConcepts;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => _appointing.AllAppointedConcepts;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => _appointing.EffectiveAppointedConcepts;
        public IConceptAppointer SuperAppointer => null;
        public IModelCollection<IConceptAppointer> SubAppointers { get; } = new ModelCollection<IConceptAppointer>(null);
        public bool IsReverseOrder { get => _appointing.IsReverseOrder; set => _appointing.IsReverseOrder = value; }
        public IAppointedConcept AddConcept(IConcept concept) => _appointing.AddConcept(concept);
        public bool RemoveConcept(IConcept concept) => _appointing.RemoveConcept(concept);
        public IAppointedConcept GetAppointedConcept(IConcept concept) => _appointing.GetAppointedConcept(concept);
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => _appointing.GetOverlappedAppointedConcept(appointedConcept);

        // How many links the definition holds and how many comparing conditions.
        IEnumerable<IStatisticItem> ILinkDefinition.Statistic => new IStatisticItem[]
        {
            new LinkDefinitionStatisticItem(Registry, Registry.GetObjects<LinkInstance>().Count(i => i.IsAlive && i.SourceLink.LinkDefinitionEnd.Definition == this), "Link instances"),
            new LinkDefinitionStatisticItem(Registry, _comparingConditionDefinitions.Count, "Comparing conditions")
        };
    }

    // One line of a link definition's statistic: how many objects of one kind.
    public class LinkDefinitionStatisticItem : ModelObject, IStatisticItem, IMadeOnRead
    {
        public LinkDefinitionStatisticItem(CommonModelRegistry registry, int count, string message) : base(registry, "StatisticItem")
        {
            Count = count;
            Message = message;
        }

        public int Count { get; }
        public string Message { get; }
    }

    public class LinkDefinitionEnd : ModelObject, ILinkDefinitionEnd
    {
        private readonly ModelCollection<ILinkScope> _scopes;
        private readonly ModelCollection<ILink> _links;
        private readonly ModelCollection<ILinkable> _linkedItem;
        private string _name;
        private string _code;
        private string _description;
        private string _refersAs;
        private bool _aggregate;
        private LinkDefinitionEndMultiplicity _multiplicity;
        private ComplexCondition _restriction;

        public LinkDefinitionEnd(CommonModelRegistry registry, LinkDefinition definition, Guid id, string name, LinkDefinitionEndMultiplicity multiplicity)
            : base(registry, "LinkDefinitionEnd", id)
        {
            Definition = definition;
            _name = name;
            _multiplicity = multiplicity;
            _scopes = new ModelCollection<ILinkScope>(registry.SubscriptionsManager);
            _links = new ModelCollection<ILink>(registry.SubscriptionsManager);
            _linkedItem = new ModelCollection<ILinkable>(registry.SubscriptionsManager);
            JoinPointsCount = new JoinPointsCount(registry);
        }

        public ILinkDefinition Definition { get; }
        public ILinkDefinitionEnd OtherEnd => Definition.Source == this ? Definition.Destination : Definition.Source;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string ShortName => Name;
        public string FullName => $"{Definition.Name}: {Name}";
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string AbsoluteCode => Definition.Code + "." + Code;
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string RefersAs { get => _refersAs; set { _refersAs = value; Changed(nameof(RefersAs)); } }
        public bool Aggregate { get => _aggregate; set { _aggregate = value; Changed(nameof(Aggregate)); } }
        public bool IsMultiple => _multiplicity is LinkDefinitionEndMultiplicity.OneOrMany or LinkDefinitionEndMultiplicity.ZeroOrMany;
        public IModelCollection<ILinkScope> Scopes => _scopes;
        public IModelCollection<ILink> Links => _links;
        // The items that hold a link through this end (they sit at the other end).
        public IModelCollection<ILinkable> LinkedItem => _linkedItem;
        public IJoinPointsCount JoinPointsCount { get; }

        // An end cannot become single while an item holds more than one link through it.
        public LinkDefinitionEndMultiplicity Multiplicity
        {
            get => _multiplicity;
            set
            {
                var multiple = value is LinkDefinitionEndMultiplicity.OneOrMany or LinkDefinitionEndMultiplicity.ZeroOrMany;
                if (!multiple && _links.Any(link => link.LinkedItems.Count > 1))
                {
                    throw new InvalidOperationException($"The end '{Name}' has items linked to more than one item.");
                }
                _multiplicity = value;
                Changed(nameof(Multiplicity));
            }
        }

        public bool Contains(IConcept concept) => concept != null && _scopes.Contains(concept);
        public bool CanAddScope(ILinkScope scope) => scope is IAbleToDie { IsAlive: true } && !_scopes.Contains(scope);
        public bool CanRemoveScope(ILinkScope scope) => scope != null && _scopes.Contains(scope);

        public bool AddScope(ILinkScope scope)
        {
            if (!CanAddScope(scope))
            {
                return false;
            }
            _scopes.Assign(_scopes.Append(scope));
            LinkScopeEnds.Of(scope).Assign(LinkScopeEnds.Of(scope).Append(this));
            return true;
        }

        public bool RemoveScope(ILinkScope scope)
        {
            if (!CanRemoveScope(scope))
            {
                return false;
            }
            _scopes.Assign(_scopes.Where(s => s != scope));
            LinkScopeEnds.Of(scope).Assign(LinkScopeEnds.Of(scope).Where(end => end != this));
            return true;
        }

        // An end without scopes takes any item; otherwise the item must lie in one of them.
        public bool InScopes(ILinkable item) => _scopes.Count == 0 || _scopes.Any(scope => scope.Contains(item as IPropertyOwner));

        // Links the item at the other end with the item at this end; a pair is linked once.
        public ILinkInstance LinkObjects(ILinkable otherEnd, ILinkable thisEnd, ScopeTemporaryCacheInformation cacheInformation, bool checkLinkScopes)
        {
            if (otherEnd == null || thisEnd == null)
            {
                throw new ArgumentNullException(otherEnd == null ? nameof(otherEnd) : nameof(thisEnd));
            }
            var other = (LinkDefinitionEnd)OtherEnd;
            if (checkLinkScopes && (!InScopes(thisEnd) || !other.InScopes(otherEnd)))
            {
                throw new InvalidOperationException($"The items lie outside the scopes of the link '{Definition.Name}'.");
            }
            var existing = Linkables.GetLinkInstance(thisEnd, Linkables.GetLink(otherEnd, this));
            if (existing != null)
            {
                return existing;
            }
            if (!IsMultiple && (Linkables.GetLink(otherEnd, this)?.LinkedItems.Count ?? 0) > 0)
            {
                throw new InvalidOperationException($"'{Name}' takes one item only.");
            }
            if (!other.IsMultiple && (Linkables.GetLink(thisEnd, other)?.LinkedItems.Count ?? 0) > 0)
            {
                throw new InvalidOperationException($"'{other.Name}' takes one item only.");
            }
            var otherLink = Linkables.EnsureLink(otherEnd, this);
            var thisLink = Linkables.EnsureLink(thisEnd, other);
            var instance = Definition.Destination == this
                ? new LinkInstance(Registry, otherLink, thisLink)
                : new LinkInstance(Registry, thisLink, otherLink);
            otherLink.Add(thisEnd, instance);
            thisLink.Add(otherEnd, instance);
            return instance;
        }

        public void LinkObjects(IElement otherEnd, IEnumerable<IElement> thisEnds, bool checkLinkScopes)
        {
            foreach (var thisEnd in thisEnds.ToList())
            {
                LinkObjects(otherEnd, thisEnd, new ScopeTemporaryCacheInformation(), checkLinkScopes);
            }
        }

        public void UnLinkObjects(ILinkable otherEnd, ILinkable thisEnd) =>
            (Linkables.GetLinkInstance(thisEnd, (otherEnd == null ? null : Linkables.GetLink(otherEnd, this))) as ModelObject)?.Delete();

        public void UnLinkObjects(ILinkable otherEnd, IEnumerable<ILinkable> thisEnds)
        {
            foreach (var thisEnd in thisEnds.ToList())
            {
                UnLinkObjects(otherEnd, thisEnd);
            }
        }

        internal void LinkAdded(Link link)
        {
            _links.Assign(_links.Append(link));
            _linkedItem.Assign(_linkedItem.Append(link.SourceLinkedItem));
        }

        internal void LinkRemoved(Link link)
        {
            _links.Assign(_links.Where(l => l != link));
            _linkedItem.Assign(_linkedItem.Where(item => item != link.SourceLinkedItem));
        }

        protected override void OnDeleted()
        {
            foreach (var link in _links.OfType<Link>().ToList())
            {
                link.Delete();
            }
            ((ModelObject)JoinPointsCount).Delete();
            foreach (var scope in _scopes)
            {
                LinkScopeEnds.Of(scope).Assign(LinkScopeEnds.Of(scope).Where(end => end != this));
            }
        }

        // The condition that narrows the end's scopes, made (still empty) when first asked for.
        IComplexCondition ILinkDefinitionEnd.ComplexConditionForScopesRestriction =>
            _restriction ??= new ComplexCondition(Registry, null, StorageType) { LinkDefinitionEnd = this };

        // What the end's scopes hold (none without scopes: the end then takes any item).
        IPropertyOwnerScope ILinkDefinitionEnd.FinalScope =>
            _scopes.Count == 0 ? null : _scopes.Skip(1).Aggregate((IPropertyOwnerScope)_scopes[0], ScopeOperations.Union);

        // The item at the other end takes the item at this end as its linked property; a single end lets go of the one it held.
        void ILinkDefinitionEnd.SetLinkedPropertyElement(ILinkable thisEnd, ILinkable otherEnd, IContractPropertySource propertySource, bool checkLinkScopes)
        {
            if (!IsMultiple)
            {
                UnLinkObjects(otherEnd, Linkables.GetLink(otherEnd, this)?.LinkedItems.Where(item => item != thisEnd).ToList() ?? new List<ILinkable>());
            }
            LinkObjects(otherEnd, thisEnd, new ScopeTemporaryCacheInformation(), checkLinkScopes);
        }
    }

    // The link definition ends whose scopes hold a scope, kept by the ends as they add and remove it (a concept keeps its own).
    public static class LinkScopeEnds
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ILinkScope, ModelCollection<ILinkDefinitionEnd>> Ends =
            new System.Runtime.CompilerServices.ConditionalWeakTable<ILinkScope, ModelCollection<ILinkDefinitionEnd>>();

        public static ModelCollection<ILinkDefinitionEnd> Of(ILinkScope scope) => scope is Concept concept
            ? (ModelCollection<ILinkDefinitionEnd>)concept.LinkDefinitionEnds
            : Ends.GetValue(scope, s => new ModelCollection<ILinkDefinitionEnd>((s as ModelObject)?.SubscriptionsManager));
    }

    public class JoinPointsCount : ModelObject, IJoinPointsCount
    {
        public JoinPointsCount(CommonModelRegistry registry) : base(registry, "JoinPointsCount")
        {
            StorageType = CoreObjectStorageType.Persistent;
        }

        public bool IsRange { get; set; }
        public int Value { get; set; }
        public bool IsValueInfinity { get; set; }
        public int MinValue { get; set; }
        public bool IsMinValueInfinity { get; set; }
        public int MaxValue { get; set; }
        public bool IsMaxValueInfinity { get; set; }
    }

    // The links of one item through one end: the items at that end it is linked with, and the instances.
    public class Link : ModelObject, ILink
    {
        private readonly ModelCollection<ILinkable> _linkedItems;
        private readonly ModelCollection<ILinkInstance> _linkedInstances;
        private bool _deleting;

        public Link(CommonModelRegistry registry, ILinkable sourceLinkedItem, LinkDefinitionEnd linkDefinitionEnd) : base(registry, "Link")
        {
            SourceLinkedItem = sourceLinkedItem;
            LinkDefinitionEnd = linkDefinitionEnd;
            StorageType = CoreObjectStorageType.Persistent;
            _linkedItems = new ModelCollection<ILinkable>(registry.SubscriptionsManager);
            _linkedInstances = new ModelCollection<ILinkInstance>(registry.SubscriptionsManager);
        }

        public ILinkDefinitionEnd LinkDefinitionEnd { get; }
        public ILinkable SourceLinkedItem { get; }
        public string Name => LinkDefinitionEnd.Name;
        public IModelCollection<ILinkable> LinkedItems => _linkedItems;
        public IModelCollection<ILinkInstance> LinkedInstances => _linkedInstances;

        internal void Add(ILinkable item, ILinkInstance instance)
        {
            _linkedItems.Assign(_linkedItems.Append(item));
            _linkedInstances.Assign(_linkedInstances.Append(instance));
        }

        // The last instance gone, the link goes too.
        internal void Remove(ILinkable item, ILinkInstance instance)
        {
            _linkedItems.Assign(_linkedItems.Where(i => i != item));
            _linkedInstances.Assign(_linkedInstances.Where(i => i != instance));
            if (_linkedInstances.Count == 0 && !_deleting)
            {
                Delete();
            }
        }

        protected override void OnDeleted()
        {
            _deleting = true;
            foreach (var instance in _linkedInstances.OfType<LinkInstance>().ToList())
            {
                instance.Delete();
            }
            Linkables.Forget(SourceLinkedItem, this);
            ((LinkDefinitionEnd)LinkDefinitionEnd).LinkRemoved(this);
        }

        public bool Contains(IPropertyOwner propertyOwner) => propertyOwner is ILinkable item && _linkedItems.Contains(item);

        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class =>
            _linkedItems.OfType<T>().OfType<IPropertyOwner>().Select(owner => new PropertyOwnerScopeItem(owner, Enumerable.Empty<IPropertyQualifier>())).ToList();

        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            new[] { GetPropertyOwnerScopeItems<T>(false) };

        // The scope algebra.
        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
    }

    // One linked pair: the item at the definition's source end and the one at its destination end. It holds property
    // values of the contracts it realizes and of the concepts its link definition appoints.
    public class LinkInstance : ModelObject, ILinkInstance, IPropertyOwnerWithValues
    {
        public LinkInstance(CommonModelRegistry registry, Link sourceLink, Link destinationLink) : base(registry, "LinkInstance")
        {
            SourceLink = sourceLink;
            DestinationLink = destinationLink;
            StorageType = CoreObjectStorageType.Persistent;
            PropertyValues = new OwnerPropertyValues(registry, this, null, () => SourceLink.LinkDefinitionEnd.Definition.Concepts);
        }

        public OwnerPropertyValues PropertyValues { get; }
        public ILink SourceLink { get; }
        public ILink DestinationLink { get; }
        public ILinkable SourceLinkableItem => SourceLink.SourceLinkedItem;
        public ILinkable DestinationLinkableItem => DestinationLink.SourceLinkedItem;

        protected override void OnDeleted()
        {
            PropertyValues.Clear();
            ((Link)SourceLink).Remove(DestinationLinkableItem, this);
            ((Link)DestinationLink).Remove(SourceLinkableItem, this);
        }

        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        byte IPropertyOwner.GetProtection() => 0;
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(Engine.Common.Identificable.CoreObjectIdentifier.Create(this));
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => OwnerScopes.Of(this);
    }

    // The links each linkable item holds, one per end; the items call these for their ILinkable members.
    public static class Linkables
    {
        private static readonly ConditionalWeakTable<ILinkable, ModelCollection<ILink>> LinksByItem = new ConditionalWeakTable<ILinkable, ModelCollection<ILink>>();

        public static IModelCollection<ILink> LinksOf(ILinkable item) =>
            LinksByItem.GetValue(item, i => new ModelCollection<ILink>((i as ModelObject)?.SubscriptionsManager));

        public static ILink GetLink(ILinkable item, ILinkDefinitionEnd end) => LinksOf(item).FirstOrDefault(link => link.LinkDefinitionEnd == end);

        // The item's link through the end, made (still empty) when it has none.
        public static ILink EnsureLink(ILinkable item, ILinkDefinitionEnd end) => end is LinkDefinitionEnd known ? EnsureLink(item, known) : null;

        public static ILinkInstance GetLinkInstance(ILinkable item, ILink link) =>
            link?.LinkedInstances.FirstOrDefault(i => i.SourceLinkableItem == item || i.DestinationLinkableItem == item);

        // The item dies: its links go, and with them the instances on both sides.
        public static void Unlink(ILinkable item)
        {
            foreach (var link in LinksOf(item).OfType<Link>().ToList())
            {
                link.Delete();
            }
        }

        internal static Link EnsureLink(ILinkable item, LinkDefinitionEnd end)
        {
            if (GetLink(item, end) is Link found)
            {
                return found;
            }
            var link = new Link(end.Registry, item, end);
            var links = (ModelCollection<ILink>)LinksOf(item);
            links.Assign(links.Append(link));
            end.LinkAdded(link);
            return link;
        }

        internal static void Forget(ILinkable item, Link link)
        {
            var links = (ModelCollection<ILink>)LinksOf(item);
            links.Assign(links.Where(l => l != link));
        }
    }
}
