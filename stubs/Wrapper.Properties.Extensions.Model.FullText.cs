// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText
{
    public interface IFullTextSearchScope : IPropertyOwnerScope { }

    // An in-memory word index over property texts: each word points at the owners (and the properties) that hold it.
    public class FullTextManager
    {
        private readonly object _locker = new object();
        private readonly Dictionary<string, Dictionary<IPropertyOwner, HashSet<IPropertyQualifier>>> _index =
            new Dictionary<string, Dictionary<IPropertyOwner, HashSet<IPropertyQualifier>>>(StringComparer.OrdinalIgnoreCase);

        private readonly IPropertiesModelRegistry _propertiesModelRegistry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly ITicketsModelRegistry _ticketsModelRegistry;

        public FullTextManager(IPropertiesModelRegistry propertiesModelRegistry, ISubscriptionsManager subscriptionsManager, ITicketsModelRegistry ticketsModelRegistry)
        {
            _propertiesModelRegistry = propertiesModelRegistry;
            _subscriptionsManager = subscriptionsManager;
            _ticketsModelRegistry = ticketsModelRegistry;
            IsActive = true;
            Refresh();
        }

        public bool IsActive { get; private set; }
        public bool Busy { get; private set; }
        public int Percent { get; private set; }
        public bool Initialized { get; set; }

        // Puts the words of one property text of an owner into the index.
        public void Add(IPropertyOwner owner, IPropertyQualifier qualifier, string text)
        {
            if (owner == null || string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            lock (_locker)
            {
                foreach (var word in Words(text))
                {
                    if (!_index.TryGetValue(word, out var owners))
                    {
                        owners = new Dictionary<IPropertyOwner, HashSet<IPropertyQualifier>>();
                        _index[word] = owners;
                    }
                    if (!owners.TryGetValue(owner, out var qualifiers))
                    {
                        qualifiers = new HashSet<IPropertyQualifier>();
                        owners[owner] = qualifiers;
                    }
                    if (qualifiers != null && qualifier != null)
                    {
                        qualifiers.Add(qualifier);
                    }
                }
            }
        }

        // Reads the texts of the indexable properties of every owner in the database again.
        public void Refresh()
        {
            lock (_locker)
            {
                Busy = true;
                Percent = 0;
                _index.Clear();
                var stores = FullTextDatabase.StoresOf(_propertiesModelRegistry).ToList();
                foreach (var store in stores)
                {
                    var sources = store.ContractsPackageRegistry.AllIndexableContractPropertySources.Where(source => source.IsAlive).ToList();
                    if (sources.Count == 0)
                    {
                        continue;
                    }
                    var owners = ((CommonModelRegistry)store.CommonModelRegistry).GetObjects<IPropertyOwner>()
                        .Where(owner => owner.IsAlive && owner is not IPropertyOwnerScopeItem);
                    foreach (var owner in owners)
                    {
                        foreach (var source in sources.Where(source => owner.AllContracts.Contains(source.Contract)))
                        {
                            Add(owner, source, TextOf(owner.GetProperty(source, true)?.Value?.ToProxy()));
                        }
                    }
                }
                Percent = 100;
                Busy = false;
            }
        }

        private static string TextOf(PropertyValueProxy proxy) => proxy switch
        {
            StringPropertyValueProxy text => text.Value,
            RtfPropertyValueProxy rtf => rtf.PlainText,
            null => null,
            _ => proxy.ToString()
        };

        // One group per searched word: the owners holding a word that starts with it, each with the properties that matched.
        public IReadOnlyList<IReadOnlyDictionary<IPropertyOwner, IReadOnlyCollection<IPropertyQualifier>>> Search(string searchText)
        {
            Refresh();
            lock (_locker)
            {
                return Words(searchText ?? string.Empty)
                    .Select(word =>
                    {
                        var found = new Dictionary<IPropertyOwner, IReadOnlyCollection<IPropertyQualifier>>();
                        foreach (var entry in _index.Where(e => e.Key.StartsWith(word, StringComparison.OrdinalIgnoreCase)))
                        {
                            foreach (var owner in entry.Value)
                            {
                                var qualifiers = found.TryGetValue(owner.Key, out var known) ? known.Union(owner.Value).ToList() : owner.Value.ToList();
                                found[owner.Key] = qualifiers;
                            }
                        }
                        return (IReadOnlyDictionary<IPropertyOwner, IReadOnlyCollection<IPropertyQualifier>>)found;
                    })
                    .ToList();
            }
        }

        private static IEnumerable<string> Words(string text) =>
            text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(word => word.Trim(',', '.', ';', ':', '!', '?', '"', '\'', '(', ')'))
                .Where(word => word.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase);
    }

    // The in-memory databases: the registries opened over each driver, so that a full-text manager on its own object space
    // reads the same objects.
    public static class FullTextDatabase
    {
        private static readonly ConditionalWeakTable<object, List<WeakReference<PropertiesModelRegistry>>> Databases =
            new ConditionalWeakTable<object, List<WeakReference<PropertiesModelRegistry>>>();

        public static void Register(PropertiesModelRegistry registry)
        {
            if (registry.ObjectSpace?.Driver == null)
            {
                return;
            }
            var list = Databases.GetOrCreateValue(registry.ObjectSpace.Driver);
            lock (list)
            {
                list.Add(new WeakReference<PropertiesModelRegistry>(registry));
            }
        }

        // The registries over the same database as the given one, the given one among them.
        public static IEnumerable<PropertiesModelRegistry> StoresOf(IPropertiesModelRegistry registry)
        {
            var own = registry as PropertiesModelRegistry;
            if (own?.ObjectSpace?.Driver == null || !Databases.TryGetValue(own.ObjectSpace.Driver, out var list))
            {
                return own == null ? Enumerable.Empty<PropertiesModelRegistry>() : new[] { own };
            }
            lock (list)
            {
                return list.Select(reference => reference.TryGetTarget(out var target) ? target : null).Where(target => target != null).ToList();
            }
        }
    }

    // The owners found by a full-text search: those found for every searched word.
    public class FullTextSearchScope : IFullTextSearchScope
    {
        private static readonly ObjectIdGenerator Ids = new ObjectIdGenerator();
        private readonly IPropertiesModelRegistry _propertiesModelRegistry;
        private readonly List<PropertyOwnerScopeItem> _items;

        public FullTextSearchScope(IPropertiesModelRegistry propertiesModelRegistry,
            IReadOnlyList<IReadOnlyDictionary<IPropertyOwner, IReadOnlyCollection<IPropertyQualifier>>> groupsOfFoundObjects)
            : this(propertiesModelRegistry, Intersect(groupsOfFoundObjects))
        {
        }

        private FullTextSearchScope(IPropertiesModelRegistry propertiesModelRegistry, IEnumerable<PropertyOwnerScopeItem> items)
        {
            _propertiesModelRegistry = propertiesModelRegistry;
            _items = items.ToList();
            TypeId = Ids.EnsureTypeId(nameof(FullTextSearchScope));
            ObjectId = Ids.GetNextObjectId(TypeId);
        }

        public int ObjectId { get; }

        public short TypeId { get; }

        public bool Contains(IPropertyOwner propertyOwner) => _items.Any(item => Equals(item.PropertyOwner, propertyOwner));

        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);

        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class =>
            _items.Where(item => item.PropertyOwner is T);

        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            ScopeOperations.Batches<T>(this, cacheInformation);

        private static IEnumerable<PropertyOwnerScopeItem> Intersect(IReadOnlyList<IReadOnlyDictionary<IPropertyOwner, IReadOnlyCollection<IPropertyQualifier>>> groups)
        {
            if (groups == null || groups.Count == 0)
            {
                return Enumerable.Empty<PropertyOwnerScopeItem>();
            }
            return groups[0].Keys
                .Where(owner => groups.All(group => group.ContainsKey(owner)))
                .Select(owner => new PropertyOwnerScopeItem(owner, groups.SelectMany(group => group[owner]).Distinct()));
        }
    }
}
