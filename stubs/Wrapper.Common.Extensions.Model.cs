// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.

using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model
{
    public interface IAbleToDie
    {
        bool IsAlive { get; }
    }

    public interface IStoreable
    {
        CoreObjectStorageType StorageType { get; }
        bool WriteAccess { get; }
    }

    public interface IModelObject : IIdentificable, IPublisher, IAbleToDie, IStoreable
    {
        Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier { get; }
        void SignAllDerived();
    }

    public interface IWrapperModelObject : IModelObject { }

    public interface IAbleToHaveId
    {
        Guid Id { get; }
    }

    public interface IDeleteable
    {
        void Delete();
    }

    public interface ICheckProtectionCallback
    {
        bool CheckAccess(IModelObject modelObject);
    }

    public interface IModelRegistry
    {
        IModelObject GetObject(CoreObjectIdentifier identifier);
    }

    public interface ICommonModelRegistry
    {
        IObjectIdGenerator ObjectIdGenerator { get; }
        MetaInformation.Common.IFullMetaInformation FullMetaInformation { get; }
    }

    public class WrappersException : Exception
    {
        public WrappersException(string message) : base(message) { }
    }

    public interface IModelCollection<out T> : IReadOnlyList<T>, IPublisher { }

    public interface IDerivedModelCollection<out T> : IModelCollection<T>
    {
        void Calculate();
    }

    // Holds its items; Assign replaces them and tells the subscribers through the subscriptions manager.
    public class ModelCollection<T> : IModelCollection<T>
    {
        private readonly List<T> _items = new List<T>();

        public ModelCollection(ISubscriptionsManager subscriptionsManager)
        {
            SubscriptionsManager = subscriptionsManager;
        }

        public ModelCollection(ISubscriptionsManager subscriptionsManager, IEnumerable<T> items) : this(subscriptionsManager)
        {
            _items.AddRange(items);
        }

        public ISubscriptionsManager SubscriptionsManager { get; }

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        public void Assign(IEnumerable<T> items)
        {
            var newItems = items?.ToList() ?? new List<T>();
            _items.Clear();
            _items.AddRange(newItems);
            SubscriptionsManager?.EmitEvent(this, new Events.PropertyChangedEvent(nameof(Count)));
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // Enumerates its source anew on every pass, so it always shows the source's current items.
    public class DynamicEnumerable<T> : IEnumerable<T>
    {
        private readonly IEnumerable<T> _source;

        public DynamicEnumerable(IEnumerable<T> source)
        {
            _source = source ?? Enumerable.Empty<T>();
        }

        public IEnumerator<T> GetEnumerator() => _source.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // The in-memory engine's store: every live model object by its identifier, with the id generator and
    // the subscriptions manager that they share.
    public class CommonModelRegistry : ICommonModelRegistry, IModelRegistry
    {
        private readonly Dictionary<CoreObjectIdentifier, IModelObject> _objects = new Dictionary<CoreObjectIdentifier, IModelObject>();
        private static readonly ConditionalWeakTable<IObjectIdGenerator, List<CommonModelRegistry>> StoresByGenerator = new ConditionalWeakTable<IObjectIdGenerator, List<CommonModelRegistry>>();

        public CommonModelRegistry(IObjectIdGenerator objectIdGenerator, ISubscriptionsManager subscriptionsManager)
        {
            ObjectIdGenerator = objectIdGenerator;
            SubscriptionsManager = subscriptionsManager;
            lock (StoresByGenerator)
            {
                StoresByGenerator.GetOrCreateValue(objectIdGenerator).Add(this);
            }
        }

        // The stores whose objects are numbered by the same generator (e.g. the model and the event log):
        // an identifier names one object among all of them.
        public IEnumerable<CommonModelRegistry> SharedStores
        {
            get
            {
                lock (StoresByGenerator)
                {
                    return StoresByGenerator.GetOrCreateValue(ObjectIdGenerator).ToList();
                }
            }
        }

        public IObjectIdGenerator ObjectIdGenerator { get; }
        public ISubscriptionsManager SubscriptionsManager { get; }
        public MetaInformation.Common.IFullMetaInformation FullMetaInformation { get; set; }

        public void Add(IModelObject modelObject) => _objects[CoreObjectIdentifier.Create(modelObject)] = modelObject;
        public void Remove(IModelObject modelObject) => _objects.Remove(CoreObjectIdentifier.Create(modelObject));
        public IModelObject GetObject(CoreObjectIdentifier identifier) => identifier != null && _objects.TryGetValue(identifier, out var found) ? found : null;
        public IEnumerable<T> GetObjects<T>() => _objects.Values.OfType<T>().ToList();

        // What the store holds now, to be restored on a rollback.
        public StoreSnapshot TakeSnapshot() => new StoreSnapshot(this);

        // The snapshots of the open transactions, told by their manager.
        internal Func<IEnumerable<StoreSnapshot>> OpenSnapshots { get; set; }

        // Makes on a read what the holder's field lacks (e.g. a security): each open snapshot takes it, and what making it
        // made, as if it had existed when the snapshot was taken, so a rollback keeps it for whoever reads through it.
        public T MadeOnRead<T>(ModelObject holder, ref T field, Func<T> make) where T : ModelObject
        {
            var snapshots = field == null ? OpenSnapshots?.Invoke().Where(s => s != null).ToList() : null;
            if (snapshots is not { Count: > 0 })
            {
                return field ??= make();
            }
            var before = new HashSet<IModelObject>(_objects.Values, ReferenceEqualityComparer.Instance);
            field = make();
            var made = _objects.Values.OfType<ModelObject>().Where(o => !before.Contains(o)).ToList();
            foreach (var snapshot in snapshots)
            {
                snapshot.Adopt(holder, made);
            }
            return field;
        }
    }

    // Base of the in-memory model objects: identity from the store, life, storage and publishing of changes.
    public abstract class ModelObject : IModelObject, IAbleToHaveId
    {
        protected ModelObject(CommonModelRegistry registry, string kind, Guid? id = null)
        {
            Registry = registry;
            TypeId = Engine.Runtimemodel.Entity.RunTimeClass.Ensure(kind).ShortClassId;
            ObjectId = registry.ObjectIdGenerator.GetNextObjectId(TypeId);
            Id = id ?? Guid.NewGuid();
            registry.Add(this);
        }

        public CommonModelRegistry Registry { get; }
        public int ObjectId { get; }
        public short TypeId { get; }
        public Guid Id { get; }
        public bool IsAlive { get; private set; } = true;
        public CoreObjectStorageType StorageType { get; set; } = CoreObjectStorageType.Permanent;
        public virtual bool WriteAccess => true;
        public ISubscriptionsManager SubscriptionsManager => Registry.SubscriptionsManager;
        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => new Welletec.Polynom.Wrapper.Common.Model.Identifier(TypeId, ObjectId);

        public virtual void SignAllDerived() { }

        protected void Changed(string propertyName) => SubscriptionsManager?.EmitEvent(this, new Events.PropertyChangedEvent(propertyName));

        public virtual void Delete()
        {
            if (!IsAlive)
            {
                return;
            }
            OnDeleted();
            IsAlive = false;
            Registry.Remove(this);
            Changed(nameof(IsAlive));
        }

        // Undoes the object's links to others before it dies.
        protected virtual void OnDeleted() { }

        // A rollback takes the object back: it dies (made in the transaction) or lives again (deleted in it); its links
        // are restored with the rest of the store.
        internal void SetAlive(bool isAlive)
        {
            IsAlive = isAlive;
            Changed(nameof(IsAlive));
        }
    }

    // State that a rollback leaves as it is (the transactions themselves).
    public interface IKeptOnRollback { }

    // A model object that a read makes where there was none (an owner's property, a security, a line of a statistic):
    // making it is no change.
    public interface IMadeOnRead { }

    // What a store holds at one moment: its live objects and the fields of everything reachable from it (its model
    // objects and the lists, dictionaries and helpers they hold, with what the static tables of the stand-in keep for
    // them). Restoring it takes back all that was done since: objects made since die, objects deleted since live again,
    // and every field and held list reads its earlier value. A helper made on demand where there was none (a cache, a
    // table entry made on a read) keeps its place, as whoever reads through it may hold it, and its collections are
    // emptied, as they were when it was made. What is shared beyond the store (subscriptions, id generators, object
    // spaces, other stores, delegates) is not taken back. What a read makes for an object that existed (its security) is
    // taken as existing then: it lives on in the state it was made in.
    public sealed class StoreSnapshot
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> FieldsByType = new ConcurrentDictionary<Type, FieldInfo[]>();
        private static readonly Lazy<FieldInfo[]> Tables = new Lazy<FieldInfo[]>(FindTables);
        private readonly CommonModelRegistry _store;
        private readonly HashSet<IModelObject> _objects;
        private readonly Dictionary<object, object[]> _states = new Dictionary<object, object[]>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<object, IPublisher> _holders = new Dictionary<object, IPublisher>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<object, Dictionary<object, object>> _entries = new Dictionary<object, Dictionary<object, object>>(ReferenceEqualityComparer.Instance);
        // The entries of each dictionary, which is compared by them (not by its inner arrays).
        private readonly Dictionary<object, List<DictionaryEntry>> _contents = new Dictionary<object, List<DictionaryEntry>>(ReferenceEqualityComparer.Instance);
        private readonly HashSet<object> _inner = new HashSet<object>(ReferenceEqualityComparer.Instance);
        // What reads made since, taken as existing (the store's saved list of objects lacks them).
        private readonly List<ModelObject> _adopted = new List<ModelObject>();

        internal StoreSnapshot(CommonModelRegistry store)
        {
            _store = store;
            _objects = new HashSet<IModelObject>(store.GetObjects<IModelObject>(), ReferenceEqualityComparer.Instance);
            Capture(new object[] { store });
        }

        // Takes what a read made for a holder that existed, where the holder had none, as existing then: a rollback keeps
        // it alive and held, in the state it was made in.
        internal void Adopt(ModelObject holder, List<ModelObject> made)
        {
            if (!_objects.Contains(holder) || !_states.TryGetValue(holder, out var state))
            {
                return;
            }
            _objects.UnionWith(made);
            _adopted.AddRange(made);
            var fields = FieldsOf(holder.GetType());
            for (var i = 0; i < fields.Length; i++)
            {
                if (state[i] == null && fields[i].GetValue(holder) is ModelObject value && made.Contains(value))
                {
                    state[i] = value;
                }
            }
            Capture(made);
        }

        // Made while the snapshot was kept.
        public bool IsMadeSince(IModelObject modelObject) => modelObject is ModelObject { IsAlive: true } made && made.Registry == _store && !_objects.Contains(made);

        // Whether the store differs from the snapshot: an object was made or deleted, or a field or held list changed.
        // A helper made on demand is no change, nor a model object that a read made.
        public bool Differs()
        {
            if (_objects.Any(o => !o.IsAlive) || _store.GetObjects<IModelObject>().Any(o => !_objects.Contains(o) && o is not IMadeOnRead))
            {
                return true;
            }
            foreach (var (item, state) in _states)
            {
                if (_contents.TryGetValue(item, out var content))
                {
                    var dictionary = (IDictionary)item;
                    if (content.Any(e => !dictionary.Contains(e.Key) || !Same(dictionary[e.Key], e.Value))
                        || dictionary.Count > content.Count && dictionary.Values.Cast<object>().Any(v => !content.Any(e => ReferenceEquals(e.Value, v)) && !IsMadeOnRead(v)))
                    {
                        return true;
                    }
                    continue;
                }
                if (_inner.Contains(item))
                {
                    continue;
                }
                if (item is Array array)
                {
                    if (!SameArray((Array)state[0], array))
                    {
                        return true;
                    }
                    continue;
                }
                var fields = FieldsOf(item.GetType());
                for (var i = 0; i < fields.Length; i++)
                {
                    var current = fields[i].GetValue(item);
                    if (!Same(current, state[i]) && !IsMadeOnDemand(state[i], current) && !(state[i] == null && IsMadeOnRead(current)) && !(fields[i].Name == "_version" && fields[i].DeclaringType.Namespace.StartsWith("System", StringComparison.Ordinal)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Restore()
        {
            var made = _store.GetObjects<ModelObject>().Where(o => !_objects.Contains(o)).ToList();
            var revived = _objects.Where(o => !o.IsAlive).OfType<ModelObject>().ToList();
            var changes = new HashSet<(IPublisher, string)>();
            var madeOnDemand = new List<object>();
            foreach (var (item, state) in _states)
            {
                if (item is Array array)
                {
                    var copy = (Array)state[0];
                    if (!SameArray(copy, array))
                    {
                        Array.Copy(copy, array, copy.Length);
                        Note(changes, item, null);
                    }
                    continue;
                }
                var fields = FieldsOf(item.GetType());
                for (var i = 0; i < fields.Length; i++)
                {
                    var current = fields[i].GetValue(item);
                    if (IsMadeOnDemand(state[i], current))
                    {
                        madeOnDemand.Add(current);
                    }
                    else if (!Same(current, state[i]))
                    {
                        fields[i].SetValue(item, state[i]);
                        Note(changes, item, fields[i]);
                    }
                }
            }
            RestoreTables(madeOnDemand);
            Empty(madeOnDemand);
            _adopted.ForEach(_store.Add);
            foreach (var modelObject in made)
            {
                modelObject.SetAlive(false);
            }
            foreach (var modelObject in revived)
            {
                modelObject.SetAlive(true);
            }
            foreach (var (publisher, propertyName) in changes)
            {
                publisher.SubscriptionsManager?.EmitEvent(publisher, new Events.PropertyChangedEvent(propertyName));
            }
        }

        private bool IsMadeOnRead(object item) => item is ModelObject { IsAlive: true } made && made.Registry == _store && (made is IMadeOnRead && !_objects.Contains(made) || _adopted.Contains(made));

        private bool IsMadeOnDemand(object old, object current) =>
            old == null && current != null && current is not IModelObject and not Array && !_states.ContainsKey(current) && IsHeld(current);

        // Empties the collections in what was made on demand (not what existed before, which is restored).
        private void Empty(IEnumerable<object> madeOnDemand)
        {
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var pending = new Stack<object>(madeOnDemand);
            while (pending.Count > 0)
            {
                var item = pending.Pop();
                if (!seen.Add(item) || _states.ContainsKey(item) || item is IModelObject or Array)
                {
                    continue;
                }
                var type = item.GetType();
                var collection = type;
                while (collection != null && !(collection.IsGenericType && collection.GetGenericTypeDefinition() == typeof(ModelCollection<>)))
                {
                    collection = collection.BaseType;
                }
                if (collection != null)
                {
                    if (((IEnumerable)item).Cast<object>().Any())
                    {
                        collection.GetMethod("Assign").Invoke(item, new object[] { null });
                    }
                }
                else if (type.Namespace == "System.Collections.Generic" && type.GetMethod("Clear", Type.EmptyTypes) is { } clear)
                {
                    clear.Invoke(item, null);
                }
                else
                {
                    foreach (var value in FieldsOf(type).Select(f => f.GetValue(item)).Where(v => v != null && !v.GetType().IsValueType && IsHeld(v)))
                    {
                        pending.Push(value);
                    }
                }
            }
        }

        // A changed field of a publisher is told as its property; a changed list held by a collection, as its count.
        private void Note(HashSet<(IPublisher, string)> changes, object item, FieldInfo field)
        {
            if (item is IPublisher publisher && field != null)
            {
                var name = field.Name.StartsWith('<') ? field.Name[1..field.Name.IndexOf('>')] : field.Name.TrimStart('_');
                changes.Add((publisher, name.Length > 0 ? char.ToUpperInvariant(name[0]) + name[1..] : name));
            }
            else if (_holders.TryGetValue(item, out var holder) && holder is not IModelObject)
            {
                changes.Add((holder, "Count"));
            }
        }

        private void Capture(IEnumerable<object> roots)
        {
            var pending = new Stack<object>(roots);
            var captured = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var tables = Tables.Value.Select(t => t.GetValue(null)).Where(t => t != null).ToList();
            while (pending.Count > 0)
            {
                while (pending.Count > 0)
                {
                    var item = pending.Pop();
                    if (_states.ContainsKey(item))
                    {
                        continue;
                    }
                    var state = item is Array array ? new object[] { array.Clone() } : FieldsOf(item.GetType()).Select(f => f.GetValue(item)).ToArray();
                    _states.Add(item, state);
                    captured.Add(item);
                    if (item.GetType() is { IsGenericType: true } type && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    {
                        var entries = ((IDictionary)item).GetEnumerator();
                        var content = new List<DictionaryEntry>();
                        while (entries.MoveNext())
                        {
                            content.Add(entries.Entry);
                        }
                        _contents.Add(item, content);
                        _inner.UnionWith(state.OfType<Array>());
                    }
                    var holder = item as IPublisher ?? _holders.GetValueOrDefault(item);
                    foreach (var value in item is Array ? ((Array)state[0]).Cast<object>() : state)
                    {
                        Reach(value, holder, pending);
                    }
                }
                // What a static table keeps for a reached object is reached too.
                foreach (var table in tables)
                {
                    foreach (var (key, value) in Entries(table))
                    {
                        if (!captured.Contains(key))
                        {
                            continue;
                        }
                        if (!_entries.TryGetValue(table, out var kept))
                        {
                            _entries.Add(table, kept = new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                        }
                        if (kept.TryAdd(key, value))
                        {
                            Reach(value, key as IPublisher, pending);
                        }
                    }
                }
            }
        }

        private void Reach(object value, IPublisher holder, Stack<object> pending)
        {
            if (value == null)
            {
                return;
            }
            var type = value.GetType();
            if (type.IsValueType)
            {
                if (!type.IsPrimitive && !type.IsEnum)
                {
                    foreach (var field in FieldsOf(type))
                    {
                        Reach(field.GetValue(value), holder, pending);
                    }
                }
                return;
            }
            if (IsHeld(value) && !_states.ContainsKey(value))
            {
                if (holder != null)
                {
                    _holders.TryAdd(value, holder);
                }
                pending.Push(value);
            }
        }

        // The store, its model objects and what they hold: the helpers of the model and the collections.
        private bool IsHeld(object item)
        {
            switch (item)
            {
                case CommonModelRegistry store:
                    return store == _store;
                case ModelObject modelObject:
                    return modelObject.Registry == _store;
                case IKeptOnRollback or Delegate or string or Type:
                    return false;
                case Array:
                    return true;
            }
            var type = item.GetType();
            var space = type.Namespace ?? string.Empty;
            return type.Assembly == typeof(StoreSnapshot).Assembly
                ? space.StartsWith("Welletec.Polynom.Wrapper.", StringComparison.Ordinal) && !space.StartsWith("Welletec.Polynom.Wrapper.EventLogRecords", StringComparison.Ordinal)
                : space is "System.Collections.Generic" or "System.Collections.ObjectModel" or "System.Collections";
        }

        private void RestoreTables(List<object> madeOnDemand)
        {
            foreach (var table in Tables.Value.Select(t => t.GetValue(null)).Where(t => t != null))
            {
                _entries.TryGetValue(table, out var kept);
                var arguments = table.GetType().GetGenericArguments();
                var addOrUpdate = table.GetType().GetMethod("AddOrUpdate", arguments);
                var remove = table.GetType().GetMethod("Remove", new[] { arguments[0] });
                var present = new HashSet<object>(ReferenceEqualityComparer.Instance);
                foreach (var (key, value) in Entries(table).ToList())
                {
                    present.Add(key);
                    if (kept != null && kept.TryGetValue(key, out var old))
                    {
                        if (!ReferenceEquals(old, value))
                        {
                            addOrUpdate.Invoke(table, new[] { key, old });
                        }
                    }
                    else if (_states.ContainsKey(key) && IsMadeOnDemand(null, value))
                    {
                        madeOnDemand.Add(value);
                    }
                    else if (_states.ContainsKey(key))
                    {
                        remove.Invoke(table, new[] { key });
                    }
                }
                foreach (var (key, old) in kept ?? new Dictionary<object, object>())
                {
                    if (!present.Contains(key))
                    {
                        addOrUpdate.Invoke(table, new[] { key, old });
                    }
                }
            }
        }

        private static IEnumerable<(object Key, object Value)> Entries(object table)
        {
            foreach (var entry in (IEnumerable)table)
            {
                var type = entry.GetType();
                yield return (type.GetProperty("Key").GetValue(entry), type.GetProperty("Value").GetValue(entry));
            }
        }

        private static bool Same(object current, object old) =>
            ReferenceEquals(current, old) || current != null && current.GetType().IsValueType && current.Equals(old);

        private static bool SameArray(Array old, Array current)
        {
            for (var i = 0; i < old.Length; i++)
            {
                if (!Same(current.GetValue(i), old.GetValue(i)))
                {
                    return false;
                }
            }
            return true;
        }

        // The instance fields of a type and its bases, but not delegates (handlers added since stay).
        private static FieldInfo[] FieldsOf(Type type) => FieldsByType.GetOrAdd(type, t =>
        {
            var fields = new List<FieldInfo>();
            for (var current = t; current != null; current = current.BaseType)
            {
                fields.AddRange(current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)));
            }
            return fields.ToArray();
        });

        // The static tables of the stand-in that keep state for objects (those of generic classes are left out).
        private static FieldInfo[] FindTables() => typeof(StoreSnapshot).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(ConditionalWeakTable<,>))
            .ToArray();
    }
}
