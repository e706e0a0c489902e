// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Entity.ObjectSpace.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Concurrency;
using Welletec.Polynom.Engine.Concurrency.Interfaces;
using Welletec.Polynom.Engine.Concurrency.Session;
using Welletec.Polynom.Engine.Core.Interfaces;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Engine.Core.Entity.ObjectSpace
{
    public interface IObjectSpace
    {
        ISubscriptionsManager SubscriptionsManager { get; }
        ICoreObjectManager CoreObjectManager { get; }
        IConcurrencyManager ConcurrencyManager { get; }
        IDriver Driver { get; }
        IStorageInfo StorageInfo { get; }
        bool IsExclusiveMode { get; }
        void BeginExclusiveMode();
        void EndExclusiveMode();
        void BeginAdministrationSession();
    }

    // An object space held in memory: its driver, session, model and subscriptions.
    public class ObjectSpace : IObjectSpace
    {
        private readonly ConcurrencyManager _concurrencyManager;

        public ObjectSpace(IDriver driver, SessionInfo sessionInfo, IRunTimeModelManager modelManager, IObjectIdGenerator idGenerator, bool isAdministrationSession = false, ISubscriptionsManager subscriptionsManager = null)
        {
            Driver = driver;
            SessionInfo = sessionInfo;
            IsAdministrationSession = isAdministrationSession;
            SubscriptionsManager = subscriptionsManager ?? new SubscriptionsManager();
            _concurrencyManager = ConcurrencyManagerFactory.Create(driver);
            CoreObjectManager = new CoreObjectManager(this, modelManager ?? DatabaseServiceFactory.CreateFullModelManager(null), driver);
        }

        public IDriver Driver { get; }
        public IStorageInfo StorageInfo => Driver;
        public SessionInfo SessionInfo { get; }
        public bool IsAdministrationSession { get; private set; }
        public ISubscriptionsManager SubscriptionsManager { get; }
        public ICoreObjectManager CoreObjectManager { get; }
        public IConcurrencyManager ConcurrencyManager => _concurrencyManager;
        public bool IsExclusiveMode { get; private set; }

        // When set, the switches of exclusive mode run through it, so they are logged.
        public IObjectSpaceLogger Logger { get; set; }

        public void BeginExclusiveMode()
        {
            if (IsExclusiveMode)
            {
                return;
            }
            void Switch()
            {
                _concurrencyManager.EnterExclusiveMode();
                IsExclusiveMode = true;
            }
            if (Logger == null) Switch(); else Logger.LogSetExclusiveStateTrue(Switch);
        }

        public void EndExclusiveMode()
        {
            if (!IsExclusiveMode)
            {
                return;
            }
            void Switch()
            {
                _concurrencyManager.LeaveExclusiveMode();
                IsExclusiveMode = false;
            }
            if (Logger == null) Switch(); else Logger.LogSetExclusiveStateFalse(Switch);
        }

        public void BeginAdministrationSession() => IsAdministrationSession = true;
    }

    public static class ObjectSpaceFactory
    {
        public static IObjectSpace Create(IDriver driver, SessionInfo sessionInfo, IRunTimeModelManager modelManager, IObjectIdGenerator idGenerator, bool isAdministrationSession)
            => new ObjectSpace(driver, sessionInfo, modelManager, idGenerator, isAdministrationSession);
    }

    // Type ids are one table for the whole process, so every generator and every runtime class
    // agree on them; object ids are counted per type by each generator.
    public class ObjectIdGenerator : IObjectIdGenerator
    {
        private static readonly Dictionary<string, short> TypeIds = new Dictionary<string, short>();
        private readonly Dictionary<int, int> _lastObjectIds = new Dictionary<int, int>();

        public short EnsureTypeId(string typeName)
        {
            lock (TypeIds)
            {
                if (!TypeIds.TryGetValue(typeName, out var typeId))
                {
                    typeId = checked((short)(TypeIds.Count + 1));
                    TypeIds.Add(typeName, typeId);
                }
                return typeId;
            }
        }

        public int GetNextObjectId(int typeId)
        {
            lock (_lastObjectIds)
            {
                _lastObjectIds.TryGetValue(typeId, out var last);
                _lastObjectIds[typeId] = ++last;
                return last;
            }
        }
    }
}
