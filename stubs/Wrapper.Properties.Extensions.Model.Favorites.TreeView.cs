// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView
{
    public class FavoritesTree : Tree, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        // The tree is known by its own kind, so the API finds its favorites tree for it.
        public new short TypeId => Welletec.Polynom.Engine.Runtimemodel.Entity.RunTimeClass.Ensure("FavoritesTree").ShortClassId;

        private readonly object _securityModelRegistry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly IFavoritesCatalog _catalog;

        public FavoritesTree(object securityModelRegistry, ISubscriptionsManager subscriptionsManager, IFavoritesCatalog catalog, FavoritesTreeOptions options)
            : base(subscriptionsManager)
        {
            _securityModelRegistry = securityModelRegistry;
            _subscriptionsManager = subscriptionsManager;
            _catalog = catalog;
            FavoritesTreeOptions = options;
        }

        public FavoritesTreeOptions FavoritesTreeOptions { get; }

        // The nodes: the groups under the catalog or a group, followed by its favorites when categories are
        // shown (the API's "show favorites" comes here as ShowCategories).
        protected override IEnumerable<object> GetChildNodeObjects(object parent)
        {
            var item = parent == null ? _catalog : parent as IFavoritesStructureItem;
            if (item == null)
            {
                return Enumerable.Empty<object>();
            }
            var children = ScopeItems.Items(Watch(item.FavoritesGroups)).Cast<object>();
            return FavoritesTreeOptions.HasFlag(FavoritesTreeOptions.ShowCategories)
                ? children.Concat(ScopeItems.Items(Watch(item.Favorites)))
                : children;
        }
    }

    [Flags] public enum FavoritesTreeOptions { None = 0, ShowCategories = 1 }
}
