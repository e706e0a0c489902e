// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;

namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView
{
    // The tree of measure entities and their units, taken from the measurements registry.
    public class MeasureClassificationTree : Tree
    {
        private readonly IMeasurementsModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;

        public MeasureClassificationTree(IMeasurementsModelRegistry registry, ISubscriptionsManager subscriptionsManager)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
        }

        // Node objects under a node: every measure entity for the root, the units of an entity.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            return parent switch
            {
                null => Watch(_registry?.AllMeasureEntities) ?? Enumerable.Empty<IMeasureEntity>(),
                IMeasureEntity entity => Watch(entity.Units) ?? Enumerable.Empty<IMeasureUnit>(),
                _ => Enumerable.Empty<object>()
            };
        }
    }
}
