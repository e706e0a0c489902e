// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Concurrency.

using Welletec.Polynom.Engine.Concurrency.Interfaces;
using Welletec.Polynom.Engine.Orm.Interfaces;

namespace Welletec.Polynom.Engine.Concurrency
{
    // Tracks, per database, how many object spaces hold it in exclusive mode.
    public class ConcurrencyManager : IConcurrencyManager
    {
        private static readonly Dictionary<string, int> ExclusiveHolders = new Dictionary<string, int>();
        private readonly string _database;

        public ConcurrencyManager(IStorageInfo storage)
        {
            _database = storage == null ? string.Empty : $"{storage.ProviderType}|{storage.DataSource}|{storage.Port}|{storage.InitialCatalog}";
        }

        public object ExternalData { get; set; }

        public bool IsExclusiveMode
        {
            get
            {
                lock (ExclusiveHolders)
                {
                    return ExclusiveHolders.TryGetValue(_database, out var count) && count > 0;
                }
            }
        }

        public void EnterExclusiveMode()
        {
            lock (ExclusiveHolders)
            {
                ExclusiveHolders.TryGetValue(_database, out var count);
                ExclusiveHolders[_database] = count + 1;
            }
        }

        public void LeaveExclusiveMode()
        {
            lock (ExclusiveHolders)
            {
                if (ExclusiveHolders.TryGetValue(_database, out var count) && count > 0)
                {
                    ExclusiveHolders[_database] = count - 1;
                }
            }
        }
    }

    public static class ConcurrencyManagerFactory
    {
        public static ConcurrencyManager Create(IDriver driver) => new ConcurrencyManager(driver);
    }
}
