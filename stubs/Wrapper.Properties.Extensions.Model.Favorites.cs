// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites
{
    public interface IAbleToBeFavorite
    {
        bool IsInFavorites { get; }
        bool CanMoveTo(IFavoritesStructureItem target);
        void MoveTo(IFavoritesStructureItem target);
    }

    public interface IFavoritesStructureItem : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwnerScope
    {
        bool BelongsToCurrentUser { get; }
        IModelCollection<IAbleToBeFavorite> Favorites { get; }
        IModelCollection<IFavoritesGroup> FavoritesGroups { get; }
        bool AddFavorite(IAbleToBeFavorite favorite);
        bool RemoveFavorite(IAbleToBeFavorite favorite);
        bool IsThereFavoriteHereOrBelow(IAbleToBeFavorite favorite);
        bool RemoveFavoriteHereOrBelow(IAbleToBeFavorite favorite);
        IFavoritesGroup CreateFavoritesGroup(string name, Guid? id = null);
    }

    public interface IFavoritesCatalog : IFavoritesStructureItem, IBaseCatalog, IBaseGroupOwner, ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        IUserOptions UserOptions { get; }
    }

    public interface IFavoritesGroup : IFavoritesStructureItem, IBaseGroup, IBaseGroupOwner, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        IFavoritesCatalog ParentCatalog { get; }
        IFavoritesGroup ParentGroup { get; }
        bool CanMoveTo(IFavoritesStructureItem target);
        void MoveTo(IFavoritesStructureItem target);
    }

    // What the favorites catalog of a user and its groups share: favorites and groups kept in order,
    // and the favorites' scope (every favorite here or below that is a property owner).
    public abstract class FavoritesStructureItem : ModelObject, IFavoritesStructureItem
    {
        private readonly ModelCollection<IAbleToBeFavorite> _favorites;
        private readonly ModelCollection<IFavoritesGroup> _groups;

        protected FavoritesStructureItem(CommonModelRegistry registry, string kind, Guid? id = null) : base(registry, kind, id)
        {
            _favorites = new ModelCollection<IAbleToBeFavorite>(SubscriptionsManager);
            _groups = new ModelCollection<IFavoritesGroup>(SubscriptionsManager);
        }

        public abstract FavoritesCatalog Catalog { get; }
        public bool BelongsToCurrentUser => Catalog.OwnerOptions.User.Manager.CurrentUser == Catalog.OwnerOptions.User;
        public IModelCollection<IAbleToBeFavorite> Favorites => _favorites;
        public IModelCollection<IFavoritesGroup> FavoritesGroups => _groups;

        // The item itself and every group below it.
        public IEnumerable<FavoritesStructureItem> HereAndBelow => new[] { this }.Concat(_groups.OfType<FavoritesStructureItem>().SelectMany(g => g.HereAndBelow));

        // A favorite is kept once in one place; it leaves when it dies.
        public bool AddFavorite(IAbleToBeFavorite favorite)
        {
            if (favorite == null || _favorites.Contains(favorite))
            {
                return false;
            }
            _favorites.Assign(_favorites.Append(favorite));
            if (favorite is IModelObject modelObject)
            {
                new Subscriber(SubscriptionsManager)
                {
                    EventProcessing = (_, _, _, _) =>
                    {
                        if (!modelObject.IsAlive)
                        {
                            RemoveFavorite(favorite);
                        }
                    }
                }.SubscribeTo(modelObject);
            }
            return true;
        }

        public bool RemoveFavorite(IAbleToBeFavorite favorite)
        {
            if (favorite == null || !_favorites.Contains(favorite))
            {
                return false;
            }
            _favorites.Assign(_favorites.Where(f => f != favorite));
            return true;
        }

        public bool IsThereFavoriteHereOrBelow(IAbleToBeFavorite favorite) => HereAndBelow.Any(i => i._favorites.Contains(favorite));

        public bool RemoveFavoriteHereOrBelow(IAbleToBeFavorite favorite) => HereAndBelow.ToList().Select(i => i.RemoveFavorite(favorite)).ToList().Any(removed => removed);

        public IFavoritesGroup CreateFavoritesGroup(string name, Guid? id = null)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new WrappersException("A favorites group needs a name.");
            }
            var group = new FavoritesGroup(Registry, Catalog, name, id);
            group.Parent = this;
            AddGroup(group);
            return group;
        }

        internal void AddGroup(IFavoritesGroup group) => _groups.Assign(_groups.Append(group));
        internal void RemoveGroup(IFavoritesGroup group) => _groups.Assign(_groups.Where(g => g != group));

        public bool Contains(IPropertyOwner propertyOwner) => propertyOwner != null && HereAndBelow.Any(i => i._favorites.Contains(propertyOwner as IAbleToBeFavorite));

        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class =>
            HereAndBelow.SelectMany(i => i._favorites).OfType<T>().OfType<IPropertyOwner>().Distinct()
                .Select(owner => (IPropertyOwnerScopeItem)new PropertyOwnerScopeItem(owner, Enumerable.Empty<IPropertyQualifier>())).ToList();

        protected override void OnDeleted()
        {
            foreach (var group in _groups.OfType<ModelObject>().ToList())
            {
                group.Delete();
            }
        }

        // The scope algebra, and where the item is found.
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            ScopeOperations.Batches<T>(this, cacheInformation);
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location((ILocateableApiObject)this, null));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();
    }

    // The favorites of one user: made with the user's options.
    public class FavoritesCatalog : FavoritesStructureItem, IFavoritesCatalog, IFavoritesCatalogFromSecurity
    {
        public FavoritesCatalog(CommonModelRegistry registry, global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions ownerOptions) : base(registry, "FavoritesCatalog")
        {
            OwnerOptions = ownerOptions;
        }

        public global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions OwnerOptions { get; }
        public override FavoritesCatalog Catalog => this;
        public IUserOptions UserOptions => OwnerOptions;
        public string Name => OwnerOptions.User.Login;

        // Where a favorite sits in this catalog: the first item, from the top, that holds it.
        public FavoritesStructureItem HolderOf(IAbleToBeFavorite favorite) => HereAndBelow.FirstOrDefault(i => i.Favorites.Contains(favorite));

        // The favorites of the current user, from the store.
        public static FavoritesCatalog OfCurrentUser(CommonModelRegistry registry) =>
            registry.GetObjects<ISecurityManager>().FirstOrDefault()?.CurrentUser?.Options.FavoritesCatalog as FavoritesCatalog;
    }

    public class FavoritesGroup : FavoritesStructureItem, IFavoritesGroup
    {
        private readonly FavoritesCatalog _catalog;
        private string _name;
        private string _description;

        public FavoritesGroup(CommonModelRegistry registry, FavoritesCatalog catalog, string name, Guid? id) : base(registry, "FavoritesGroup", id)
        {
            _catalog = catalog;
            _name = name;
        }

        public override FavoritesCatalog Catalog => _catalog;
        public FavoritesStructureItem Parent { get; internal set; }
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public IFavoritesCatalog ParentCatalog => _catalog;
        public IFavoritesGroup ParentGroup => Parent as IFavoritesGroup;
        public IBaseCatalog BaseCatalog => _catalog;
        public IBaseGroup BaseParentGroup => ParentGroup;
        public IEnumerable<IBaseGroup> AllParentNodes => Parent is FavoritesGroup parent ? new IBaseGroup[] { parent }.Concat(parent.AllParentNodes) : Enumerable.Empty<IBaseGroup>();

        // A group moves within its catalog, not under itself nor where it is already.
        public bool CanMoveTo(IFavoritesStructureItem target) =>
            target is FavoritesStructureItem item && item.IsAlive && item.Catalog == _catalog && item != Parent && !HereAndBelow.Contains(item);

        public void MoveTo(IFavoritesStructureItem target)
        {
            if (!CanMoveTo(target))
            {
                throw new WrappersException($"The favorites group '{Name}' cannot be moved there.");
            }
            Parent.RemoveGroup(this);
            Parent = (FavoritesStructureItem)target;
            Parent.AddGroup(this);
            Changed(nameof(ParentGroup));
        }

        protected override void OnDeleted()
        {
            base.OnDeleted();
            if (Parent.IsAlive)
            {
                Parent.RemoveGroup(this);
            }
        }
    }

    // What a favorite (an element, a document, ...) asks of the current user's favorites.
    public static class Favorite
    {
        public static bool IsInFavorites(IAbleToBeFavorite favorite, CommonModelRegistry registry) =>
            FavoritesCatalog.OfCurrentUser(registry)?.IsThereFavoriteHereOrBelow(favorite) ?? false;

        // A favorite moves within the catalog it sits in, to another item than its own; no item is the root of
        // the current user's favorites.
        public static bool CanMoveTo(IAbleToBeFavorite favorite, IFavoritesStructureItem target) =>
            (target ?? RootOf(favorite)) is FavoritesStructureItem item && item.IsAlive && item.Catalog.HolderOf(favorite) is { } holder && holder != item;

        public static void MoveTo(IAbleToBeFavorite favorite, IFavoritesStructureItem target)
        {
            target ??= RootOf(favorite);
            if (!CanMoveTo(favorite, target))
            {
                throw new WrappersException("The favorite cannot be moved there.");
            }
            var item = (FavoritesStructureItem)target;
            item.Catalog.HolderOf(favorite).RemoveFavorite(favorite);
            item.AddFavorite(favorite);
        }

        private static FavoritesCatalog RootOf(IAbleToBeFavorite favorite) =>
            favorite is ModelObject model ? FavoritesCatalog.OfCurrentUser(model.Registry) : null;
    }
}
