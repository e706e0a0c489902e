// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView
{
    public class ElementLinksTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly List<IPropertyOwnerScope> _scopes;
        private readonly List<ILinkDefinitionEnd> _linkDefinitionEnds;

        public ElementLinksTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager,
            IEnumerable<IPropertyOwnerScope> scopes, IEnumerable<ILinkDefinitionEnd> linkDefinitionEnds, CoreElementLinksTreeOptions options)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            _scopes = scopes?.ToList() ?? new List<IPropertyOwnerScope>();
            _linkDefinitionEnds = linkDefinitionEnds?.ToList();
            Options = options;
        }

        public CoreElementLinksTreeOptions Options { get; set; }

        // The nodes: the links of every linkable item of the given scopes, narrowed to the given ends when there are any.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            if (parent == null)
            {
                return _scopes.SelectMany(ScopeItems.OwnersOf).OfType<ILinkable>()
                    .SelectMany(linkable => ScopeItems.Items(linkable.Links))
                    .Where(link => _linkDefinitionEnds == null || _linkDefinitionEnds.Contains(link.LinkDefinitionEnd))
                    .Distinct();
            }
            return parent is ILink link ? ScopeItems.Items(link.LinkedInstances) : Enumerable.Empty<object>();
        }
    }

    public class LinkDefClassificationTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly ILinkDefCatalog _catalog;
        private readonly bool _showOnlyLinksWithCompatibilityConditions;

        public LinkDefClassificationTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager,
            ILinkDefCatalog catalog, bool showOnlyLinksWithCompatibilityConditions)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            _catalog = catalog;
            _showOnlyLinksWithCompatibilityConditions = showOnlyLinksWithCompatibilityConditions;
        }

        public bool ShowLinkDefinitionEnds { get; set; }

        public LinkDefinitionEndMultiplicity HideMultiplicity { get; set; }

        // The nodes: catalog groups, their sub-groups and definitions, and (when shown) the definition ends.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            switch (parent)
            {
                case null:
                    return _catalog == null ? Enumerable.Empty<object>() : ScopeItems.Items(_catalog.LinkDefGroups);
                case ILinkDefGroup group:
                    return ScopeItems.Items(group.LinkDefGroups).Cast<object>()
                        .Concat(ScopeItems.Items(group.LinkDefinitions).Where(IsShown));
                case ILinkDefinition definition when ShowLinkDefinitionEnds:
                    return new[] { definition.Source, definition.Destination }.Where(IsShown);
                default:
                    return Enumerable.Empty<object>();
            }
        }

        protected bool IsShown(ILinkDefinition definition) =>
            !_showOnlyLinksWithCompatibilityConditions || ScopeItems.Items(definition.ComparingConditionDefinitions).Any();

        protected bool IsShown(ILinkDefinitionEnd end) =>
            end != null && (HideMultiplicity == LinkDefinitionEndMultiplicity.None || !HideMultiplicity.HasFlag(end.Multiplicity));
    }

    public class LinkableEndsTree : LinkDefClassificationTree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly List<IPropertyOwnerScope> _scopes;

        public LinkableEndsTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager,
            IEnumerable<IPropertyOwnerScope> scopes, bool showOnlyLinksWithCompatibilityConditions)
            : base(registry, subscriptionsManager, null, showOnlyLinksWithCompatibilityConditions)
        {
            _registry = registry;
            _scopes = scopes?.ToList() ?? new List<IPropertyOwnerScope>();
            ShowLinkDefinitionEnds = true;
        }

        // The nodes: the definition ends whose scopes hold an item of the given scopes, and those of the links the items hold.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            if (parent != null)
            {
                return Enumerable.Empty<object>();
            }
            var owners = _scopes.SelectMany(ScopeItems.OwnersOf).ToList();
            return owners.OfType<ILinkable>()
                .SelectMany(linkable => ScopeItems.Items(linkable.Links))
                .Select(link => link.LinkDefinitionEnd)
                .Concat(ScopeItems.Items(_registry.LinksPackageRegistry.AllLinkDefinitions).SelectMany(definition => new[] { definition.Source, definition.Destination })
                    .Where(end => end != null && ScopeItems.Items(end.Scopes).Any(scope => owners.Any(scope.Contains))))
                .Where(end => end != null && IsShown(end) && IsShown(end.Definition))
                .Distinct();
        }
    }
}
