// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Cache.

namespace Welletec.Polynom.Common.Cache
{
    public interface IObjectCache<TKey, TValue>
    {
        bool TryGet(TKey key, out TValue value);
        TValue GetOrCreate(TKey key, Func<TValue> create);
        void Remove(TKey key, bool dispose);
    }

    // Holds objects in a dictionary; an entry is dropped once it is older than the lifetime.
    public class ObjectCache<TKey, TValue> : IObjectCache<TKey, TValue>
    {
        private readonly Dictionary<TKey, (TValue Value, DateTime Stored)> _items = new Dictionary<TKey, (TValue, DateTime)>();
        private readonly TimeSpan _lifetime;

        public ObjectCache(TimeSpan lifetime) { _lifetime = lifetime; }

        public bool TryGet(TKey key, out TValue value)
        {
            lock (_items)
            {
                if (_items.TryGetValue(key, out var entry))
                {
                    if (DateTime.UtcNow - entry.Stored <= _lifetime)
                    {
                        value = entry.Value;
                        return true;
                    }
                    _items.Remove(key);
                }
                value = default;
                return false;
            }
        }

        public TValue GetOrCreate(TKey key, Func<TValue> create)
        {
            lock (_items)
            {
                if (TryGet(key, out var value))
                {
                    return value;
                }
                value = create();
                _items[key] = (value, DateTime.UtcNow);
                return value;
            }
        }

        public void Remove(TKey key, bool dispose)
        {
            lock (_items)
            {
                if (_items.Remove(key, out var entry) && dispose && entry.Value is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
