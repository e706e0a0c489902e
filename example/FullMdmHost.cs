using Welletec.Polynom.Common.Cache;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Concurrency.Session;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;

namespace FullMdm.Example;

/// <summary>
/// The host's part: builds the engine (here the in-memory stand-in), the registry and the factory, and
/// opens a session on them. Nothing in the library creates these top-level objects itself.
/// </summary>
public sealed class FullMdmHost : IDisposable
{
    private FullMdmHost(FullMdmRegistry registry, FullMdmFactory factory, TransactionManager transactionManager, ISession session)
    {
        Registry = registry;
        Factory = factory;
        TransactionManager = transactionManager;
        Session = session;
    }

    public FullMdmRegistry Registry { get; }
    public FullMdmFactory Factory { get; }
    public TransactionManager TransactionManager { get; }
    public ISession Session { get; }

    public static FullMdmHost Open()
    {
        // 1. The engine: object spaces, model registries, subscriptions, ids, cache and operations.
        var subscriptionsManager = new SubscriptionsManager();
        var idGenerator = new ObjectIdGenerator();
        // Each host has its own in-memory database, so exclusive mode in one host does not hold another.
        var driver = DriverFactory.Create("InMemory", "memory", 0, $"FullMdm-{Guid.NewGuid():N}", true, null, null, null);
        var objectSpace = new ObjectSpace(driver, SessionInfoFactory.Create(ConcurrencyMode.Shared), null, idGenerator, subscriptionsManager: subscriptionsManager);
        var eventLogObjectSpace = new ObjectSpace(driver, SessionInfoFactory.Create(ConcurrencyMode.Shared), null, idGenerator, subscriptionsManager: subscriptionsManager);
        var ticketsModelRegistry = TicketsModelRegistry.Create(objectSpace, idGenerator);
        var eventLogRecordsModelRegistry = EventLogRecordsModelRegistry.Create(eventLogObjectSpace, idGenerator);
        var cache = new ObjectCache<ApiObjectIdentifier, IApiObject>(TimeSpan.FromMinutes(10));
        var operationManager = new OperationManager();

        // 2. The mapper, the registry and the factory.
        var objectIdMapper = new ObjectIdMapper(idGenerator);
        var registry = new FullMdmRegistry(objectSpace, eventLogObjectSpace, ticketsModelRegistry,
            eventLogRecordsModelRegistry, eventLogRecordsModelRegistry, objectIdMapper, operationManager);
        var factory = new FullMdmFactory(subscriptionsManager, registry, objectIdMapper, cache);

        // 3. Registration, the transaction manager and the factory's callbacks.
        registry.Register(factory, factory.CreateSessionObjects(new ApiObjectIdentifier(ObjectType.SessionObjects, 1)));
        var transactionManager = new TransactionManager(registry);
        transactionManager.Open();
        registry.SetTransactionManager(transactionManager);
        factory.CheckProtectionCallbackFunc = () => new WriteAccessCheck();
        factory.GetCheckLinkScopesFunc = () => true;
        // The session logger records the session and the switches of exclusive mode.
        objectSpace.Logger = registry.EventLoggersSource.SessionLogger;
        objectSpace.Logger.LogSessionBeginning(typeof(FullMdmHost).Assembly.GetName().Name, Environment.MachineName);

        // 4. The session.
        var session = factory.CreateSession(new ApiObjectIdentifier(ObjectType.Session, 1), Guid.NewGuid());
        return new FullMdmHost(registry, factory, transactionManager, session);
    }

    public void Dispose()
    {
        Registry.EventLoggersSource.SessionLogger.LogSessionClosing();
        TransactionManager.Dispose();
    }

    /// <summary>The host's operation manager: it keeps the long operations that the library starts.</summary>
    public sealed class OperationManager : IOperationManager
    {
        public List<IAsyncOperation> Operations { get; } = new();

        public void AddOperation(IAsyncOperation asyncOperation) => Operations.Add(asyncOperation);
    }

    /// <summary>The host's protection check: an object may be changed where the engine grants write access.</summary>
    private sealed class WriteAccessCheck : ICheckProtectionCallback
    {
        public bool CheckAccess(IModelObject modelObject) => modelObject == null || modelObject.WriteAccess;
    }
}
