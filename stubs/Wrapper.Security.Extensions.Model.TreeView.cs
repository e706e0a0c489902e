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

        // Node objects under a node: the top departments for the root, the sub-departments and positions of a
        // department, the users of a position.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            switch (parent)
            {
                case null:
                    return (Watch(_registry?.SecurityManager?.AllDepartments) ?? Enumerable.Empty<IDepartment>())
                        .Where(department => department.SuperDepartment == null);
                case IDepartment department:
                    return (Watch(department.SubDepartments) ?? Enumerable.Empty<IDepartment>()).Cast<object>()
                        .Concat(Watch(department.Positions) ?? Enumerable.Empty<IPosition>());
                case IPosition position:
                    return Watch(position.Users) ?? Enumerable.Empty<IUser>();
                default:
                    return Enumerable.Empty<object>();
            }
        }
    }
}
