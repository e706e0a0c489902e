// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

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

        // The nodes: a Concepts tree lists the root concepts, then the sub-concepts of each; a References tree the
        // references, their catalogs and the groups of these (as the options show them); any other kind the scopes of
        // the managed link definition end. Under a link scope come, when its members are shown, the ends it is a scope of.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            IEnumerable<object> children = parent switch
            {
                null when Kind == ScopesTreeViewKind.Concepts => Watch(_registry.ConceptsPackageRegistry.ConceptManager.RootConcepts),
                null when Kind == ScopesTreeViewKind.References => Watch(_registry.StandardReferencesPackageRegistry.AllStandardReferences.AllStandardReferencesOrderedCollection),
                null => Manager.LinkDefinitionEnd == null ? Enumerable.Empty<object>() : Watch(Manager.LinkDefinitionEnd.Scopes),
                IConcept concept when Kind == ScopesTreeViewKind.Concepts => Watch(concept.SubConcepts),
                IReference reference when Kind == ScopesTreeViewKind.References && Options.HasFlag(ScopesTreeViewOptions.ShowCatalogs) => Watch(reference.Catalogs),
                IGroupOwner groupOwner when Kind == ScopesTreeViewKind.References && Options.HasFlag(ScopesTreeViewOptions.ShowGroups) => Watch(groupOwner.Groups),
                _ => Enumerable.Empty<object>()
            };
            if (parent is ILinkScope linkScope && Options.HasFlag(ScopesTreeViewOptions.IncludeChildren))
            {
                children = children.Concat(Watch(linkScope.LinkDefinitionEnds));
            }
            return children;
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
    [Flags] public enum ScopesTreeViewOptions { IncludeChildren = 1, None = 0, ShowCatalogs = 2, ShowGroups = 4, ShowMembers = IncludeChildren }
}
