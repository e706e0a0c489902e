// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.

using System.Collections;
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
}
