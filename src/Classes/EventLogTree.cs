/*
 * Exposes the event-log tree view through the FullMdm API. It holds the concrete EventLogTree from
 * the records model and passes filter requests to that tree's EventLogFilter. The constructor
 * stores the wrapper, subscribes to it and sets the identifier. Every other member reads from or
 * writes to that wrapper.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EventLogTree : Welletec.Polynom.Wrapper.FullMdm.Classes.Tree, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventLogTree, Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITree, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;

        public EventLogTree(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTree wrapperEventLogTree, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperEventLogTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            this.WrapperEventLogTree = wrapperEventLogTree;
            _factory = factory;
            Welletec.Polynom.Common.Subscriptions.SubscriberExtensions.SubscribeTo(
                this.MainPropertySubscriber,
                this.WrapperEventLogTree,
                new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectTypeValue;
            // Identifier is set only if ObjectType has a member named EventLogTree.
            if (Enum.TryParse("EventLogTree", out objectTypeValue))
            {
                this.Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(objectTypeValue, this.WrapperEventLogTree.ObjectId);
            }
        }

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree
        {
            get { return this.WrapperEventLogTree; }
        }

        public override bool WrapperWriteAccess
        {
            // Write access is read through the concrete VirtualTreeView.Tree class rather than
            // through an interface.
            get { return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.Tree)this.WrapperEventLogTree).WriteAccess; }
        }

        public Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTree WrapperEventLogTree { get; }

        public System.DateTime? FilteredFrom
        {
            // FilteredFrom and FilteredTo read the filter's From and To, not the FilterInfo object
            // that Filter writes to.
            get { return this.WrapperEventLogTree.EventLogFilter.From; }
        }

        public System.DateTime? FilteredTo
        {
            get { return this.WrapperEventLogTree.EventLogFilter.To; }
        }

        public void Filter(string filterString, System.DateTime? from, System.DateTime? to)
        {
            // The filter's current FilterInfo object is fetched, changed in place, then handed
            // back to Filter. All three fields are overwritten on each call, so passing null for
            // from or to replaces any earlier bound with null.
            Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTreeViewFilterInformation filterInfo = this.WrapperEventLogTree.EventLogFilter.FilterInfo;
            filterInfo.Text = filterString;
            filterInfo.From = from;
            filterInfo.To = to;
            this.WrapperEventLogTree.EventLogFilter.Filter(filterInfo);
        }
    }
}
