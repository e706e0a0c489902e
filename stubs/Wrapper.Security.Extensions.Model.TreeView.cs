// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView
{
    // The tree of the security structure: departments, positions, roles and users of the registry.
    public class SecurityTree : Tree
    {
        private readonly ISecurityModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;

        public SecurityTree(ISecurityModelRegistry registry, ISubscriptionsManager subscriptionsManager)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
        }
    }
}
