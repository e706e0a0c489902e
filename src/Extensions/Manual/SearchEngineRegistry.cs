/*
 * Holds the full-text search engine for a registry and builds search scopes from its results. The
 * FullTextManager is not kept in a field but in the ExternalData slot of the core object manager's
 * owner ConcurrencyManager. Every instance that reaches the same owner therefore sees the same
 * manager. LoadFullTextManager creates a manager on a separate full-text object space when none is
 * stored or the stored one is inactive. Both that method and the property getter mirror the
 * manager into the wrappers data through EnsureFullTextManager.
 */
using CoreLevel = Welletec.Polynom.Engine.Core;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Schema;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Entity;
using System.IO;
using Welletec.Polynom.Engine.Common.Events;
using Welletec.Polynom.Engine.Common.Extensions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class SearchEngineRegistry : ISearchEngineRegistry
    {
        #region fields
        /// <summary>
        /// This one lock per instance guards reads and writes of the shared slot. Because C# locks
        /// are reentrant, the nested acquisitions in LoadFullTextManager, the property and
        /// EnsureFullTextManager do not deadlock on the same thread.
        /// </summary>
        private readonly object _searchEngineLocker = new object();
        private readonly IFullMdmRegistry _registry;
        #endregion fields
        #region constructor
        public SearchEngineRegistry(IFullMdmRegistry registry)
        {
            _registry = registry;
        }
        #endregion constructor
        #region properties
        /// <summary>
        /// Reports false rather than throwing when no manager is stored in the slot.
        /// </summary>
        public bool Initialized => FullTextManager?.Initialized ?? false;
        #endregion properties
        #region methods

        /// <summary>
        /// A manager must already be stored, for example by LoadFullTextManager, because Search is
        /// called directly on the property value. Only the scope construction runs under the lock,
        /// not the search itself.
        /// </summary>
        public IPropertyOwnerScope GetFullTextSearchScope(string searchText)
        {
            var groupsOfFoundObjectsIds = FullTextManager.Search(searchText);
            lock (_searchEngineLocker)
            {
                return new FullTextSearchScope(_registry.PropertiesModelRegistry, groupsOfFoundObjectsIds);
            }
        }
        #endregion methods
        #region FullTextManager

        public FullTextManager FullTextManager
        {
            get
            {
                lock (_searchEngineLocker)
                {
                    // The direct cast lets null through as a null manager, but throws
                    // InvalidCastException if the slot holds an object of another type. Reading
                    // the property also registers the found manager in the wrappers data.
                    var fullTextManager = (FullTextManager)_registry.CoreObjectManager.Owner.ConcurrencyManager.ExternalData;
                    EnsureFullTextManager(fullTextManager);

                    return fullTextManager;
                }
                
            }
            private set
            {
                lock (_searchEngineLocker)
                {
                    _registry.CoreObjectManager.Owner.ConcurrencyManager.ExternalData = value;
                }
            }
        }

        public FullTextManager LoadFullTextManager()
        {
            lock (_searchEngineLocker)
            {
                var driver = _registry.CoreObjectManager.Driver;
                var fullTextManager = FullTextManager;
                if (fullTextManager == null || !fullTextManager.IsActive || FullTextManager == null || !FullTextManager.IsActive)
                {
                    // A replacement manager gets its own full-text object space on the same driver
                    // and its own tickets registry with a fresh id generator. It is then stored in
                    // the shared slot through the private setter.
                    var objectIdGenerator = new ObjectIdGenerator();
                    var objectSpace = _registry.OrmRegistry.CreateObjectSpaceFullText(driver);
                    var ticketsModelRegistry = TicketsModelRegistry.Create(objectSpace, objectIdGenerator);

                    fullTextManager = new FullTextManager(ticketsModelRegistry.PropertiesModelRegistry, objectSpace.SubscriptionsManager, ticketsModelRegistry);

                    FullTextManager = fullTextManager;
                }

                // Runs again after a replacement so that the wrappers data picks up the new
                // manager when its recorded one is missing or inactive.
                EnsureFullTextManager(fullTextManager);

                return fullTextManager;
            }
        }

        private void EnsureFullTextManager(FullTextManager fullTextManager)
        {
            lock (_searchEngineLocker)
            {
                // Fills the wrappers-data slot when it is empty or the manager recorded there is no
                // longer active.
                var wrappersData = WrappersDataEx.EnsureWrappersData(_registry.CoreObjectManager, _registry.PropertiesModelRegistry);
                // A null argument only fills an empty slot and never replaces an inactive recorded
                // manager. For example, with an inactive manager recorded and a null argument, the
                // slot is left unchanged.
                if (wrappersData.FullTextManager == null || (fullTextManager != null && !wrappersData.FullTextManager.IsActive))
                {
                    wrappersData.FullTextManager = fullTextManager;
                }
            }
        }
        #endregion FullTextManager
    }
}
