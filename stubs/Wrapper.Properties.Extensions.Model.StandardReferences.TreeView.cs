// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView
{
    [Flags]
    public enum ClassificationTreeOptions
    {
        None = 0, OnlyEntries = 1, Elements = 2, DocumentsCatalog = 4, Documents = 8, Files = 16, OnlyDocumentsCatalog = 32, ViewpointsCatalog = 64, Viewpoints = 128
    }

    [Flags]
    public enum CoreElementLinksTreeOptions { None = 0, AsListView = 1 }

    // The scopes a classification tree shows, in the order they were added.
    public class ClassificationTreeItemsSource
    {
        private readonly List<IPropertyOwnerScope> _scopes = new List<IPropertyOwnerScope>();

        public IReadOnlyList<IPropertyOwnerScope> Scopes => _scopes;

        public void AddScopes(IEnumerable<IPropertyOwnerScope> scopes)
        {
            foreach (var scope in scopes)
            {
                if (scope != null && !_scopes.Contains(scope))
                {
                    _scopes.Add(scope);
                }
            }
        }
    }

    // The tree of references, catalogs, groups and their items, taken from all standard references
    // (or from the scopes of its items source when one is given).
    public class ClassificationTree : Tree, ITree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;

        public ClassificationTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, IAllStandardReferences allStandardReferences,
            ClassificationTreeOptions options, ClassificationTreeItemsSource itemsSource)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            AllStandardReferences = allStandardReferences;
            Options = options;
            ItemsSource = itemsSource;
        }

        public IAllStandardReferences AllStandardReferences { get; }
        public ClassificationTreeOptions Options { get; }
        public ClassificationTreeItemsSource ItemsSource { get; }

        // The objects under a node: the references (or the items source's scopes) at the top, then catalogs,
        // groups and the items the options ask for.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            var children = new List<object>();
            switch (parent)
            {
                case null:
                    if (ItemsSource != null)
                    {
                        children.AddRange(ItemsSource.Scopes);
                    }
                    else if (AllStandardReferences?.AllStandardReferencesOrderedCollection != null)
                    {
                        AddAll(children, AllStandardReferences.AllStandardReferencesOrderedCollection);
                    }
                    break;
                case IReference reference:
                    if (!Has(ClassificationTreeOptions.OnlyDocumentsCatalog))
                    {
                        AddAll(children, Has(ClassificationTreeOptions.OnlyEntries) ? reference.Entries : reference.Catalogs);
                    }
                    if ((Has(ClassificationTreeOptions.DocumentsCatalog) || Has(ClassificationTreeOptions.OnlyDocumentsCatalog)) && reference.DocumentCatalog != null)
                    {
                        children.Add(reference.DocumentCatalog);
                    }
                    if (Has(ClassificationTreeOptions.ViewpointsCatalog) && reference.ViewpointCatalog != null)
                    {
                        children.Add(reference.ViewpointCatalog);
                    }
                    break;
                case IGroupOwner groupOwner:
                    AddAll(children, groupOwner.Groups);
                    if (groupOwner is IGroup group)
                    {
                        if (Has(ClassificationTreeOptions.Elements))
                        {
                            AddAll(children, group.Elements);
                        }
                        if (Has(ClassificationTreeOptions.Documents))
                        {
                            AddAll(children, group.Documents);
                        }
                    }
                    break;
                case IDocumentGroupOwner documentGroupOwner:
                    AddAll(children, documentGroupOwner.DocumentGroups);
                    if (documentGroupOwner is IDocumentGroup documentGroup && Has(ClassificationTreeOptions.Documents))
                    {
                        AddAll(children, documentGroup.Documents);
                    }
                    break;
                case IViewpointGroupOwner viewpointGroupOwner:
                    AddAll(children, viewpointGroupOwner.ViewpointGroups);
                    if (viewpointGroupOwner is IViewpointGroup viewpointGroup && Has(ClassificationTreeOptions.Viewpoints))
                    {
                        AddAll(children, viewpointGroup.Viewpoints);
                    }
                    break;
                case IDocument document when Has(ClassificationTreeOptions.Files):
                    AddAll(children, document.Files);
                    break;
            }
            return children;
        }

        private bool Has(ClassificationTreeOptions option) => (Options & option) == option;

        private void AddAll(List<object> children, object items)
        {
            if (Watch(items) is System.Collections.IEnumerable enumerable)
            {
                children.AddRange(enumerable.Cast<object>());
            }
        }
    }

    // A classification tree limited to the scopes added to its items source.
    public class ScopeClassificationTree : ClassificationTree
    {
        public ScopeClassificationTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, ClassificationTreeOptions options)
            : base(registry, subscriptionsManager, null, options, new ClassificationTreeItemsSource())
        {
        }

        // A given scope that is no part of the classification (a named or combined scope) shows the elements it holds.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            var children = base.GetChildNodeObjects(parent).ToList();
            return children.Count == 0 && parent is IPropertyOwnerScope scope && parent is not IStructureItem && ItemsSource.Scopes.Contains(scope)
                ? scope.GetPropertyOwnerScopeItems<IElement>(false).Select(item => item.PropertyOwner).Cast<object>().ToList()
                : children;
        }
    }
}
