/*
 * Central registry through which the FullMdm API layer reaches the engine. It keeps the object
 * spaces, model registries, id mapper and operation manager given to the constructor, and builds
 * helper registries the first time they are read. Setup takes three steps: the constructor, then
 * Register to supply the factory and session objects, then SetTransactionManager. Until Register
 * runs, Factory is null, so SecurityManager, Storage, FullTextIndex,
 * CreateCollectionWrappingMember and GetPropertyOwnerScopeItems throw a NullReferenceException.
 * Model lookups convert API identifiers to core identifiers and search the properties registry
 * before the event log registry, and exclusive mode is switched on the main and event log object
 * spaces together.
 */
using System.Collections.Generic;
using System.Globalization;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Core.Interfaces;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;
using System;
using System.Linq;
using Welletec.Polynom.Engine.Concurrency.Interfaces;
using IStorage = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStorage;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class FullMdmRegistry : IFullMdmRegistry
    {
        /// <summary>
        /// Second object space, read only by the IsExclusive setter, so that event log storage
        /// enters and leaves exclusive mode together with ObjectSpace.
        /// </summary>
        private readonly IObjectSpace _eventLogObjectSpace;
        /// <summary>
        /// Backing fields for the lazily created registries. Each is filled on the first read of
        /// its property with a new instance and reused on every later read.
        /// </summary>
        private IAsyncOperationRegistry _asyncOperationRegistry;
        private TreeRegistry _treeRegistry;
        private IConditionRegistry _conditionRegistry;
        private IPropertyOwnerScopeRegistry _propertyOwnerScopeRegistry;
        private IOrmRegistry _ormRegistry;
        private ISimilarNameRegistry _similarNameRegistry;
        private ISearchEngineRegistry _searchEngineRegistry;

        // В процессе работы платформы выяснилось, что язык связки api и фасадов должен быть выставлен до вызова PolynomServices.InitializeServices,
        //  поэтому использование текущей культуры (установленной где-то раньше) через CurrentCultureInfo - до выставления во вне не возможно.
        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentCulture;

        /// <summary>
        /// The arguments are stored as given, but the constructor reads
        /// registry.PropertiesModelRegistry, so a null tickets registry throws here.
        /// </summary>
        public FullMdmRegistry(IObjectSpace objectSpace, IObjectSpace eventLogObjectSpace,
            ITicketsModelRegistry registry, IEventLogRecordsModelRegistry eventLogRecordsModelRegistry,
            IEventLogRecordsModelRegistry eventLogRecordsModelRegistryLogWriter,
            IObjectIdMapper objectIdMapper, IOperationManager operationManager)
        {
            _eventLogObjectSpace = eventLogObjectSpace;
            ObjectSpace = objectSpace;
            TicketsModelRegistry = registry;
            EventLogRecordsModelRegistry = eventLogRecordsModelRegistry;
            EventLogRecordsModelRegistryLogWriter = eventLogRecordsModelRegistryLogWriter;
            ObjectIdMapper = objectIdMapper;
            OperationManager = operationManager;
            // Loggers are built from the log writer registry, not from
            // eventLogRecordsModelRegistry; the latter is the one GetModelObject searches.
            EventLoggersSource = new EventLoggersSource(EventLogRecordsModelRegistryLogWriter,
                TicketsModelRegistry.PropertiesModelRegistry);
            // This is the last step, so every member the constructor sets is already assigned when
            // the behavior receives the registry; Factory is still null until Register runs.
            PropertyOwnerBehavior = new PropertyOwnerBehavior(this);
        }

        /// <summary>
        /// TransactionManager stays null until this is called, and a later call replaces it.
        /// </summary>
        public void SetTransactionManager(TransactionManager transactionManager)
        {
            TransactionManager = transactionManager;
        }

        #region IFullMdmRegistry
        public EventLoggersSource EventLoggersSource { get; }
        public PropertyOwnerBehavior PropertyOwnerBehavior { get; }

        public IFullMdmFactory Factory { get; private set; }
        public ISessionObjects SessionObjects { get; private set; }
        /// <summary>
        /// Each read of these three properties asks Factory again. SecurityManager and Storage also
        /// pass the current security manager or storage options from the properties registry;
        /// nothing is cached in this class.
        /// </summary>
        public ISecurityManager SecurityManager => Factory.CreateSecurityManager(PropertiesModelRegistry.SecurityModelRegistry.SecurityManager);
        public IStorage Storage => Factory.CreateStorage(PropertiesModelRegistry.StorageModelRegistry.StorageOptions);
        public IFullTextIndex FullTextIndex => Factory.CreateFullTextIndex();
        public IPropertiesModelRegistry PropertiesModelRegistry => TicketsModelRegistry.PropertiesModelRegistry;
        public IStorageModelRegistry StorageModelRegistry => TicketsModelRegistry.PropertiesModelRegistry.StorageModelRegistry;

        public bool IsExclusive
        {
            // Only the main object space is consulted; the setter keeps the event log space in
            // step.
            get => ObjectSpace.IsExclusiveMode;
            set
            {
                var oldValue = IsExclusive;
                var newValue = value;
                // Assigning the current value does nothing, so this property never issues two
                // Begin or two End calls in a row.
                if (oldValue == newValue)
                {
                    return;
                }

                if (newValue)
                {
                    // The main space switches first, then the event log space; if the second call
                    // throws, the main space has already switched and the getter reports the new
                    // value.
                    ObjectSpace.BeginExclusiveMode();
                    _eventLogObjectSpace.BeginExclusiveMode();
                }
                else
                {
                    ObjectSpace.EndExclusiveMode();
                    _eventLogObjectSpace.EndExclusiveMode();
                }
            }
        }

        /// <summary>
        /// Must run before any member that uses Factory; a second call replaces both references.
        /// </summary>
        public void Register(IFullMdmFactory factory, ISessionObjects sessionObjects)
        {
            Factory = factory;
            SessionObjects = sessionObjects;
        }

        /// <summary>
        /// Delegates to the id generator of the common model registry. FullTextIndex calls this
        /// with its ObjectType value as typeId to get its identifier.
        /// </summary>
        public int GetNextObjectId(int typeId)
        {
            return TicketsModelRegistry.CommonModelRegistry.ObjectIdGenerator.GetNextObjectId(typeId);
        }

        public IModelObject GetModelObject(ApiObjectIdentifier apiObjectIdentifier)
        {
            // The conversion is outside the try block, so a failure in ObjectIdMapper reaches the
            // caller.
            CoreObjectIdentifier identifier = ObjectIdMapper.ToCoreIdentifier(apiObjectIdentifier);
            try
            {
                // The properties registry is searched first, and the event log registry only when
                // that returns null, so an object found in both comes from the properties
                // registry.
                return PropertiesModelRegistry.GetObject(identifier)
                       ?? EventLogRecordsModelRegistry.GetObject(identifier);
            }
            catch (Exception)
            {
                // ignored
            }

            // Any exception from either lookup is swallowed, so null means either not found or
            // lookup failed.
            return null;
        }

        /// <summary>
        /// Built on the first read, passing this registry, and kept afterwards; OrmRegistry below
        /// is the same except that it takes no registry.
        /// </summary>
        public IConditionRegistry ConditionRegistry 
            => _conditionRegistry ?? (_conditionRegistry = new ConditionRegistry(this));
        
        public IPropertyOwnerScopeRegistry PropertyOwnerScopeRegistry 
            => _propertyOwnerScopeRegistry ?? (_propertyOwnerScopeRegistry = new PropertyOwnerScopeRegistry(this));

        public IOrmRegistry OrmRegistry
            => _ormRegistry ?? (_ormRegistry = new OrmRegistry());

        public ICollectionWrappingMember<TResult> CreateCollectionWrappingMember<TWrapper, TResult>(IEnumerable<TWrapper> collection, object owner, string name) where TResult : class, IApiObject
        {
            // The items are assigned into a new ModelCollection bound to the object space's
            // SubscriptionsManager, and Factory then wraps it as a member with the given owner and
            // name.
            var transferCollection = new ModelCollection<TWrapper>(SubscriptionsManager);
            transferCollection.Assign(collection);
            return Factory.CreateCollectionMember<TWrapper, TResult>(transferCollection, owner, name);
        }

        public ISimilarNameRegistry SimilarNameRegistry =>
            _similarNameRegistry ?? (_similarNameRegistry = new SimilarNameRegistry(this));

        public ISearchEngineRegistry SearchEngineRegistry =>
            _searchEngineRegistry ?? (_searchEngineRegistry = new SearchEngineRegistry(this));

        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(IPropertyOwnerScope propertyOwnerScope, bool simplify) where T : class, IPropertyOwner
        {
            IEnumerable<Properties.Extensions.Model.Scopes.IPropertyOwnerScopeItem> items = null;
            // IsAssignableFrom(X) holds when T is X or a base type of X. Because T must implement
            // IPropertyOwner, this first test holds only when T is IPropertyOwner itself.
            if (typeof(T).IsAssignableFrom(typeof(IPropertyOwner)))
            {
                items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Ownership.IPropertyOwner>(false);
            }
            else
            {
                // These tests are not chained with else, so when T is a base of several listed
                // types, the last matching test decides. For example, if T were a base of both
                // IDocument and IElement, the later IElement query would be used.
                if (typeof(T).IsAssignableFrom(typeof(IElementFactoryTableRow)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IFile)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Documents.IFile>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IFilesOwner)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Documents.IFilesOwner>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IDocument)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Documents.IDocument>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(Interfaces.ITicket)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Tickets.Extensions.Model.ITicket>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IGroup)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.StandardReferences.IGroup>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IGroupPropertyOwner)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Catalogization.IGroupPropertyOwner>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IDocument)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Documents.IDocument>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IElement)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.StandardReferences.IElement>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(ILinkInstance)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Links.ILinkInstance>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IMultiCatalogedItem)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Catalogization.IMultiCatalogedItem>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(ITablePropertyRow)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IViewpoint)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.Viewpoints.IViewpoint>(false);
                }
                if (typeof(T).IsAssignableFrom(typeof(IViewpointFactoryTableRow)))
                {
                    items = propertyOwnerScope.WrapperPropertyOwnerScope.GetPropertyOwnerScopeItems<Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow>(false);
                }

                // A T that matches none of the listed types throws ArgumentOutOfRangeException
                // without a message.
                if (items == null) throw new ArgumentOutOfRangeException();
            }

            // Select is deferred, so Factory.Create runs for each item only when the caller
            // enumerates. Cast then throws InvalidCastException if a created wrapper is not an
            // IPropertyOwnerScopeItem.
            return items.Select(item => Factory.Create(item)).Cast<IPropertyOwnerScopeItem>();
        }

        /// <summary>
        /// Null until SetTransactionManager is called.
        /// </summary>
        public TransactionManager TransactionManager { get; private set; }
        /// <summary>
        /// Both return null instead of throwing when ObjectSpace is null.
        /// </summary>
        public ICoreObjectManager CoreObjectManager => ObjectSpace?.CoreObjectManager;
        public ISubscriptionsManager SubscriptionsManager => ObjectSpace?.SubscriptionsManager;
        public IObjectIdMapper ObjectIdMapper { get; }
        public IOperationManager OperationManager { get; }
        /// <summary>
        /// These two follow the same lazy pattern as the registries above.
        /// </summary>
        public IAsyncOperationRegistry AsyncOperationRegistry => _asyncOperationRegistry ?? (_asyncOperationRegistry = new AsyncOperationRegistry(this));
        public ITreeRegistry TreeRegistry => _treeRegistry ?? (_treeRegistry = new TreeRegistry(this));

        public ITicketsModelRegistry TicketsModelRegistry { get; }

        public IEventLogRecordsModelRegistry EventLogRecordsModelRegistry { get; }

        public IEventLogRecordsModelRegistry EventLogRecordsModelRegistryLogWriter { get; }

        public IObjectSpace ObjectSpace { get; }

        #endregion
    }
}
