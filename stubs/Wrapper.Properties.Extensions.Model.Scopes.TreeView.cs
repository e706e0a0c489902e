// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView
{
    public class ScopeTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;

        public ScopeTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, ScopesTreeViewKind kind, ScopesTreeViewOptions options)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            Kind = kind;
            Options = options;
            Manager = new ScopeTreeManager();
        }

        public ScopesTreeViewKind Kind { get; }

        public ScopesTreeViewOptions Options { get; }

        public ScopeTreeManager Manager { get; }

        // The nodes: the scopes of the managed link definition end, then the ends each link scope is used by.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            if (parent == null)
            {
                return Manager.LinkDefinitionEnd == null
                    ? Enumerable.Empty<object>()
                    : ScopeItems.Items(Manager.LinkDefinitionEnd.Scopes);
            }
            if (parent is ILinkScope linkScope && Options.HasFlag(ScopesTreeViewOptions.IncludeChildren))
            {
                return ScopeItems.Items(linkScope.LinkDefinitionEnds);
            }
            return Enumerable.Empty<object>();
        }
    }

    // Holds what a scope tree is managed for.
    public class ScopeTreeManager
    {
        public ILinkDefinitionEnd LinkDefinitionEnd { get; set; }
    }

    // One kind of scope tree the engine offers.
    public class ScopesTreeViewType
    {
        public ScopesTreeViewType(ScopesTreeViewKind kind)
        {
            Kind = kind;
        }

        public ScopesTreeViewKind Kind { get; }
    }

    public enum ScopesTreeViewKind { Concepts, Default, ManagedScopes, ReferenceSearch, References }
    [Flags] public enum ScopesTreeViewOptions { IncludeChildren = 1, None = 0, ShowCatalogs = 2, ShowGroups = 4, ShowMembers = 8 }
}
