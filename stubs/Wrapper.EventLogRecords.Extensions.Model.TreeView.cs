// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;

namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView
{
    // The tree of the event log: session groups, their transaction groups and records.
    public class EventLogTree : Tree
    {
        private readonly IEventLogRecordsModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly IPropertiesModelRegistry _propertiesModelRegistry;

        public EventLogTree(IEventLogRecordsModelRegistry registry, ISubscriptionsManager subscriptionsManager, IPropertiesModelRegistry propertiesModelRegistry)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            _propertiesModelRegistry = propertiesModelRegistry;
            EventLogFilter = new EventLogTreeViewFilter(SignAllDerived);
        }

        public EventLogTreeViewFilter EventLogFilter { get; }

        // Node objects under a node: the groups of the root (or of a group) opened within the filter's dates,
        // then the group's records whose message contains every word of the filter's text.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            var group = parent == null ? _registry?.EventLogRoot : parent as IRecordsGroup;
            if (group == null)
            {
                return Enumerable.Empty<object>();
            }

            var children = (Watch(group.Children) ?? Enumerable.Empty<ITimedRecordsGroup>())
                .Where(child => (EventLogFilter.From == null || child.OpeningDateTime >= EventLogFilter.From)
                    && (EventLogFilter.To == null || child.OpeningDateTime <= EventLogFilter.To));
            var words = (EventLogFilter.FilterInfo.Text ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var records = (Watch(group.EventRecords) ?? Enumerable.Empty<IEventRecord>())
                .Where(record => words.All(word => record.Message?.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0));
            return children.Cast<object>().Concat(records);
        }
    }

    // Holds the filter the tree is shown with; Filter applies the given information and has the tree built again.
    public class EventLogTreeViewFilter
    {
        private readonly Action _applied;

        public EventLogTreeViewFilter(Action applied)
        {
            _applied = applied;
        }

        public EventLogTreeViewFilterInformation FilterInfo { get; private set; } = new EventLogTreeViewFilterInformation();

        public DateTime? From => FilterInfo.From;

        public DateTime? To => FilterInfo.To;

        public void Filter(EventLogTreeViewFilterInformation filterInfo)
        {
            FilterInfo = filterInfo ?? new EventLogTreeViewFilterInformation();
            _applied?.Invoke();
        }
    }

    public class EventLogTreeViewFilterInformation
    {
        public string Text { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
