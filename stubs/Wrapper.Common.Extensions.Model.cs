// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.

using System.Collections;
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
    }
}
