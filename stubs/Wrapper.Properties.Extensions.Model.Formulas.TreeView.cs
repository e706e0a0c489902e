// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView
{
    public class FormulaTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly IFormulaCatalog _catalog;

        public FormulaTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, IFormulaCatalog catalog, FormulaTreeViewOptions options)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            _catalog = catalog;
            Options = options;
        }

        public FormulaTreeViewOptions Options { get; }

        // The nodes: the catalog's groups, then each group's sub-groups and its formulas.
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            switch (parent)
            {
                case null:
                    return _catalog == null ? Enumerable.Empty<object>() : ScopeItems.Items(Watch(_catalog.FormulaGroups));
                case IFormulaGroup group:
                    return ScopeItems.Items(Watch(group.FormulaGroups)).Cast<object>().Concat(ScopeItems.Items(Watch(group.Formulas)));
                default:
                    return Enumerable.Empty<object>();
            }
        }
    }

    [Flags] public enum FormulaTreeViewOptions { ShowCategories = 1 }
}
