/*
 * Waits for the registry's full-text manager to finish its work and reports its progress. The
 * operation returns at once if the search engine registry is missing or already initialized.
 * Otherwise it takes the existing manager or loads one, polls Busy about once a millisecond and
 * copies the manager's Percent into Current against a Max of 100. A finally block marks the
 * manager initialized however the loop ends.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;
    using Welletec.Polynom.Common.Subscriptions;

    public class LoadFullTextIndexAsyncOperation : AsyncOperation<IFullTextIndex>
    {
        private readonly object _locker = new object();

        public LoadFullTextIndexAsyncOperation(
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper,
            IFullMdmRegistry registry)
            : base(ObjectType.LoadFullTextIndexAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
        }

        public override void Execute()
        {
            lock (this._locker)
            {
                // The null-conditional makes a missing registry compare unequal to true, so this
                // early return applies only to an initialized registry.
                if (this.Registry.SearchEngineRegistry?.Initialized == true)
                {
                    return;
                }
            }

            FullTextManager manager;
            lock (this._locker)
            {
                if (this.Registry.SearchEngineRegistry == null)
                {
                    return;
                }

                // An existing manager is reused; LoadFullTextManager is called only when none is
                // present yet.
                manager = this.Registry.SearchEngineRegistry.FullTextManager != null ?
                    this.Registry.SearchEngineRegistry.FullTextManager : this.Registry.SearchEngineRegistry.LoadFullTextManager();
            }

            this.Max = 100;
            this.Current = 0;

            try
            {
                // If the manager is not busy, the loop is skipped and it is marked initialized at
                // once.
                while (manager.Busy)
                {
                    if (this.Aborted)
                    {
                        return;
                    }
                    
                    System.Threading.Thread.Sleep(1);
                    this.Current = manager.Percent;
                    // OnSwitch is called after each progress update, so it runs once per poll.
                    this.OnSwitch();
                }
            }
            finally
            {
                // This also runs on an abort return and on an exception, so Initialized ends up
                // true in every case.
                manager.Initialized = true;
            }
        }
    }
}
