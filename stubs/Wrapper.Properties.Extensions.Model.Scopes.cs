// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes
{
    public interface IPropertyOwnerScope : IIdentificable
    {
        bool Contains(IPropertyOwner propertyOwner);
        IPropertyOwnerScope Except(IPropertyOwnerScope scope);
        IPropertyOwnerScope Intersect(IPropertyOwnerScope scope);
        IPropertyOwnerScope Union(IPropertyOwnerScope scope);
        IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options);
        IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class;
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class;
    }

    public interface IOwnerScope : IPropertyOwnerScope { }
    public interface IDynamicPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IExceptPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IIntersectPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IUnionPropertyOwnerScope : IPropertyOwnerScope { }
    public interface ILinkedWithPropertyOwnerScope : IPropertyOwnerScope { }
    public interface INamedPropertyOwnerScope : IPropertyOwnerScope, IAbleToHaveName { }

    public interface ILinkScope : IPropertyOwnerScope
    {
        IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }
    }

    // A found owner, with the properties it was found by; it stands for the owner itself.
    public interface IPropertyOwnerScopeItem : IPropertyOwner
    {
        IPropertyOwner PropertyOwner { get; }
        new IEnumerable<IProperty> Properties { get; }
        IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
    }

    public enum LinkedWithOptions { All, Any }

    // Remembers what one pass over scopes has already worked out, so the pass does it once.
    public class ScopeTemporaryCacheInformation
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();

        internal T GetOrAdd<T>(object key, Func<T> create)
        {
            if (!_entries.TryGetValue(key, out var value))
            {
                value = create();
                _entries[key] = value;
            }
            return (T)value;
        }
    }

    // Reads the engine collections and scopes the way the stand-in's own classes need them.
    internal static class ScopeItems
    {
        public static IEnumerable<T> Items<T>(IModelCollection<T> collection) =>
            collection as IEnumerable<T> ?? Enumerable.Empty<T>();

        public static IEnumerable<IPropertyOwner> OwnersOf(IPropertyOwnerScope scope) =>
            scope == null
                ? Enumerable.Empty<IPropertyOwner>()
                : scope.GetPropertyOwnerScopeItems<IPropertyOwner>(false).Select(item => item.PropertyOwner).Where(owner => owner != null);
    }

    // The scope algebra every in-memory scope shares: each operation gives a new scope over the two,
    // which reads its owners when asked, so it follows later changes of either.
    public static class ScopeOperations
    {
        public static IPropertyOwnerScope Except(IPropertyOwnerScope scope, IPropertyOwnerScope other) => new ExceptPropertyOwnerScope(scope, other);
        public static IPropertyOwnerScope Intersect(IPropertyOwnerScope scope, IPropertyOwnerScope other) => new IntersectPropertyOwnerScope(scope, other);
        public static IPropertyOwnerScope Union(IPropertyOwnerScope scope, IPropertyOwnerScope other) => new UnionPropertyOwnerScope(scope, other);
        public static IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, IPropertyOwnerScope other, LinkedWithOptions options) =>
            new LinkedWithPropertyOwnerScope(scope, other, options);

        // The live owners of the store that the scope contains, in the order they were made.
        public static IEnumerable<IPropertyOwnerScopeItem> StoreItems<T>(CommonModelRegistry registry, IPropertyOwnerScope scope) where T : class =>
            Items<T>(registry.GetObjects<IPropertyOwner>()
                .Where(owner => owner is not IPropertyOwnerScopeItem && owner.IsAlive && scope.Contains(owner))
                .OrderBy(owner => owner.TypeId).ThenBy(owner => owner.ObjectId));

        public static IEnumerable<IPropertyOwnerScopeItem> Items<T>(IEnumerable<IPropertyOwner> owners) where T : class =>
            owners.Where(owner => owner is T).Select(owner => new PropertyOwnerScopeItem(owner, Enumerable.Empty<IPropertyQualifier>())).ToList();

        // The items in one batch; a pass with a cache reads each scope once.
        public static IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> Batches<T>(IPropertyOwnerScope scope, ScopeTemporaryCacheInformation cacheInformation) where T : class
        {
            var items = cacheInformation == null
                ? scope.GetPropertyOwnerScopeItems<T>(false).ToList()
                : cacheInformation.GetOrAdd((scope, typeof(T)), () => scope.GetPropertyOwnerScopeItems<T>(false).ToList());
            return new[] { items };
        }
    }

    // Base of the scopes made by the scopes package and by the algebra: identity of its own kind, owners read on demand.
    public abstract class PropertyOwnerScopeBase : IPropertyOwnerScope
    {
        private static readonly ObjectIdGenerator Ids = new ObjectIdGenerator();

        protected PropertyOwnerScopeBase(string kind)
        {
            TypeId = Ids.EnsureTypeId(kind);
            ObjectId = Ids.GetNextObjectId(TypeId);
        }

        public int ObjectId { get; }
        public short TypeId { get; }

        protected abstract IEnumerable<IPropertyOwner> Owners();

        public virtual bool Contains(IPropertyOwner propertyOwner) => propertyOwner != null && Owners().Contains(propertyOwner);
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class =>
            ScopeOperations.Items<T>(Owners().Where(owner => owner.IsAlive).Distinct());
        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            ScopeOperations.Batches<T>(this, cacheInformation);
    }

    // A scope of the owners it was given.
    public class FixedPropertyOwnerScope : PropertyOwnerScopeBase
    {
        private readonly List<IPropertyOwner> _owners;

        public FixedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners) : base("FixedPropertyOwnerScope")
        {
            _owners = (owners ?? throw new ArgumentNullException(nameof(owners))).Where(owner => owner != null).Distinct().ToList();
        }

        protected override IEnumerable<IPropertyOwner> Owners() => _owners;
    }

    // Another scope under a name.
    public class NamedPropertyOwnerScope : PropertyOwnerScopeBase, INamedPropertyOwnerScope
    {
        private readonly IPropertyOwnerScope _scope;

        public NamedPropertyOwnerScope(IPropertyOwnerScope scope, string name) : base("NamedPropertyOwnerScope")
        {
            _scope = scope ?? throw new ArgumentNullException(nameof(scope));
            Name = name;
        }

        public string Name { get; }
        public override bool Contains(IPropertyOwner propertyOwner) => _scope.Contains(propertyOwner);
        protected override IEnumerable<IPropertyOwner> Owners() => ScopeItems.OwnersOf(_scope);
    }

    public class ExceptPropertyOwnerScope : PropertyOwnerScopeBase, IExceptPropertyOwnerScope
    {
        private readonly IPropertyOwnerScope _scope;
        private readonly IPropertyOwnerScope _other;

        public ExceptPropertyOwnerScope(IPropertyOwnerScope scope, IPropertyOwnerScope other) : base("ExceptPropertyOwnerScope")
        {
            _scope = scope;
            _other = other;
        }

        public override bool Contains(IPropertyOwner propertyOwner) => _scope.Contains(propertyOwner) && (_other == null || !_other.Contains(propertyOwner));
        protected override IEnumerable<IPropertyOwner> Owners() => ScopeItems.OwnersOf(_scope).Where(owner => _other == null || !_other.Contains(owner));
    }

    public class IntersectPropertyOwnerScope : PropertyOwnerScopeBase, IIntersectPropertyOwnerScope
    {
        private readonly IPropertyOwnerScope _scope;
        private readonly IPropertyOwnerScope _other;

        public IntersectPropertyOwnerScope(IPropertyOwnerScope scope, IPropertyOwnerScope other) : base("IntersectPropertyOwnerScope")
        {
            _scope = scope;
            _other = other;
        }

        public override bool Contains(IPropertyOwner propertyOwner) => _scope.Contains(propertyOwner) && _other != null && _other.Contains(propertyOwner);
        protected override IEnumerable<IPropertyOwner> Owners() => ScopeItems.OwnersOf(_scope).Where(owner => _other != null && _other.Contains(owner));
    }

    public class UnionPropertyOwnerScope : PropertyOwnerScopeBase, IUnionPropertyOwnerScope
    {
        private readonly IPropertyOwnerScope _scope;
        private readonly IPropertyOwnerScope _other;

        public UnionPropertyOwnerScope(IPropertyOwnerScope scope, IPropertyOwnerScope other) : base("UnionPropertyOwnerScope")
        {
            _scope = scope;
            _other = other;
        }

        public override bool Contains(IPropertyOwner propertyOwner) => _scope.Contains(propertyOwner) || (_other != null && _other.Contains(propertyOwner));
        protected override IEnumerable<IPropertyOwner> Owners() => ScopeItems.OwnersOf(_scope).Concat(ScopeItems.OwnersOf(_other));
    }

    // The owners of a scope linked with the owners of another: with any of them, or with all of them.
    public class LinkedWithPropertyOwnerScope : PropertyOwnerScopeBase, ILinkedWithPropertyOwnerScope
    {
        private readonly IPropertyOwnerScope _scope;
        private readonly IPropertyOwnerScope _other;
        private readonly LinkedWithOptions _options;

        public LinkedWithPropertyOwnerScope(IPropertyOwnerScope scope, IPropertyOwnerScope other, LinkedWithOptions options) : base("LinkedWithPropertyOwnerScope")
        {
            _scope = scope;
            _other = other;
            _options = options;
        }

        public override bool Contains(IPropertyOwner propertyOwner) => _scope.Contains(propertyOwner) && IsLinked(propertyOwner, ScopeItems.OwnersOf(_other).ToList());

        protected override IEnumerable<IPropertyOwner> Owners()
        {
            var others = ScopeItems.OwnersOf(_other).ToList();
            return ScopeItems.OwnersOf(_scope).Where(owner => IsLinked(owner, others));
        }

        private bool IsLinked(IPropertyOwner owner, List<IPropertyOwner> others)
        {
            if (owner is not ILinkable linkable || others.Count == 0)
            {
                return false;
            }
            var linked = ScopeItems.Items(linkable.Links).SelectMany(link => ScopeItems.Items(link.LinkedItems)).OfType<IPropertyOwner>().ToHashSet();
            return _options == LinkedWithOptions.All ? others.All(linked.Contains) : others.Any(linked.Contains);
        }
    }

    // The in-memory scopes package: fixed and named scopes, and the kinds of scope trees.
    public class ScopesPackageRegistry : IScopesPackageRegistry
    {
        public IEnumerable<ScopesTreeViewType> TreeViewTypes { get; } =
            Enum.GetValues<ScopesTreeViewKind>().Select(kind => new ScopesTreeViewType(kind)).ToList();

        public IPropertyOwnerScope CreateFixedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners, bool simplify) => new FixedPropertyOwnerScope(owners);

        public INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IPropertyOwnerScope scope, string name) => new NamedPropertyOwnerScope(scope, name);
    }

    // A found owner with the properties it was found by: an object of its own kind that tells of the owner.
    public class PropertyOwnerScopeItem : IPropertyOwnerScopeItem
    {
        private static readonly ObjectIdGenerator Ids = new ObjectIdGenerator();

        public PropertyOwnerScopeItem(IPropertyOwner propertyOwner, IEnumerable<IPropertyQualifier> propertyQualifiers)
        {
            PropertyOwner = propertyOwner;
            PropertyQualifiers = propertyQualifiers.ToList();
            TypeId = Ids.EnsureTypeId("PropertyOwnerScopeItem");
            ObjectId = Ids.GetNextObjectId(TypeId);
        }

        public IPropertyOwner PropertyOwner { get; }
        public IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
        public int ObjectId { get; }
        public short TypeId { get; }
        public bool IsAlive => PropertyOwner.IsAlive;
        public CoreObjectStorageType StorageType => PropertyOwner.StorageType;
        public bool WriteAccess => PropertyOwner.WriteAccess;
        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => new Welletec.Polynom.Wrapper.Common.Model.Identifier(TypeId, ObjectId);
        public ISubscriptionsManager SubscriptionsManager => PropertyOwner.SubscriptionsManager;
        public void SignAllDerived() => PropertyOwner.SignAllDerived();

        // The owner's members: the item answers for the owner it stands for.
        IEnumerable<IProperty> IPropertyOwnerScopeItem.Properties => PropertyQualifiers.Select(qualifier => PropertyOwner.GetProperty(qualifier, true)).Where(property => property != null).ToList();
        ObjectState IPropertyOwner.ObjectState { get => PropertyOwner.ObjectState; }
        IModelCollection<IContract> IPropertyOwner.RealizedContracts { get => PropertyOwner.RealizedContracts; }
        IModelCollection<IContract> IPropertyOwner.AllContracts { get => PropertyOwner.AllContracts; }
        IModelCollection<IConcept> IPropertyOwner.InheritedConcepts { get => PropertyOwner.InheritedConcepts; }
        IModelCollection<IConcept> IPropertyOwner.AutoAppointedConcepts { get => PropertyOwner.AutoAppointedConcepts; }
        IModelCollection<IProperty> IPropertyOwner.Properties { get => PropertyOwner.Properties; }
        IProperty IPropertyOwner.TileImage { get => PropertyOwner.TileImage; }
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes { get => PropertyOwner.Scopes; }
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData { get => PropertyOwner.OwnerFormulaData; }
        bool IPropertyOwner.CanRealizeContract(IContract contract) => PropertyOwner.CanRealizeContract(contract);
        bool IPropertyOwner.CanDerealizeContract(IContract contract) => PropertyOwner.CanDerealizeContract(contract);
        bool IPropertyOwner.Realizes(IContract contract) => PropertyOwner.Realizes(contract);
        IContractRealization IPropertyOwner.RealizeContract(IContract contract) => PropertyOwner.RealizeContract(contract);
        bool IPropertyOwner.DerealizeContract(IContract contract) => PropertyOwner.DerealizeContract(contract);
        IContractRealization IPropertyOwner.GetContractRealization(IContract contract) => PropertyOwner.GetContractRealization(contract);
        IOwnerProperties IPropertyOwner.GetOwnerProperties(bool ignoreEvents) => PropertyOwner.GetOwnerProperties(ignoreEvents);
        IOwnerProperties IPropertyOwner.GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents) => PropertyOwner.GetOwnerProperties(options, ignoreEvents);
        List<IProperty> IPropertyOwner.GetProperties(OwnerPropertiesOptions options) => PropertyOwner.GetProperties(options);
        IProperty IPropertyOwner.GetProperty(string propDefCode, IContract contract, bool ignoreEvents) => PropertyOwner.GetProperty(propDefCode, contract, ignoreEvents);
        IProperty IPropertyOwner.GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents) => PropertyOwner.GetProperty(propertyQualifier, ignoreEvents);
        IPropertyValue IPropertyOwner.GetPropertyValue(string propDefCode) => PropertyOwner.GetPropertyValue(propDefCode);
        void IPropertyOwner.AddDynamicProperty(IContractPropertySource contractPropertySource) => PropertyOwner.AddDynamicProperty(contractPropertySource);
        byte IPropertyOwner.GetProtection() => PropertyOwner.GetProtection();
        IPropertyValueOwnerData IPropertyValueOwner.Data { get => PropertyOwner.Data; }
    }
}
