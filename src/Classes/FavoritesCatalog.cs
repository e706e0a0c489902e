/*
 * Presents a wrapped favorites catalog through the FullMdm API. Almost every member forwards to
 * WrapperFavoritesCatalog: API-side arguments are unwrapped through their own Wrapper* properties,
 * and wrapper-side results are wrapped back through a factory. The constructor stores the wrapped
 * catalog before it subscribes to it and builds the identifier, because both of those steps read
 * it. The two collections are built on first access and then cached. Scope set operations run on
 * the wrapped scope, and their results are wrapped again through Registry.Factory.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Security;
using Welletec.Polynom.Wrapper.Storage;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class FavoritesCatalog : BaseCatalog, IFavoritesCatalog
    {
        /// <summary>
        /// Set only in the constructor. Used to wrap returned objects and to build the cached
        /// collection members.
        /// </summary>
        readonly IFullMdmFactory _factory;

        #region IFavoritesCatalog

        /// <summary>
        /// The factory is called on every read, so nothing is cached here. The `as` cast yields
        /// null if the created object is not an IUserOptions.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IUserOptions UserOptions => _factory.Create(WrapperFavoritesCatalog.UserOptions) as IUserOptions;

        #endregion

        #region Роли
        /// <summary>
        /// Null until FavoritesGroups is first read. The ??= then builds the member once, so every
        /// caller after that gets the same Collection instance.
        /// </summary>
        IBaseCollectionWrappingMember<IFavoritesGroup> _favoritesGroupsMember;
        public IModelCollection<IFavoritesGroup> FavoritesGroups
            => (_favoritesGroupsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup, IFavoritesGroup>(
                (WrapperFavoritesCatalog as Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem).FavoritesGroups,
                this,
                nameof(FavoritesGroups))).Collection;
        #endregion

        #region Свойства
        /// <summary>
        /// Read from the wrapped object on every access, so it reflects the wrapper's current
        /// state.
        /// </summary>
        public bool BelongsToCurrentUser => (WrapperFavoritesCatalog as Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem).BelongsToCurrentUser;
        #endregion

        #region Коллекции

        /// <summary>
        /// Same lazy pattern as _favoritesGroupsMember: built on first read of Favorites and reused
        /// afterwards.
        /// </summary>
        IBaseCollectionWrappingMember<IAbleToBeFavorite> _favoritesMember;
        public IModelCollection<IAbleToBeFavorite> Favorites 
            => (_favoritesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite, IAbleToBeFavorite>(
                (WrapperFavoritesCatalog as Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem).Favorites, 
                this,
                nameof(Favorites))).Collection;
        #endregion

        /// <summary>
        /// Assigned once in the constructor. Each Wrapper* property below returns this same object,
        /// typed as a different interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesCatalog WrapperFavoritesCatalog { get; }
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperFavoritesCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperFavoritesCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFavoritesCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName =>
            WrapperFavoritesCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem WrapperFavoritesStructureItem => WrapperFavoritesCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperFavoritesCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperFavoritesCatalog;

        /// <summary>
        /// Converted through ToObjectStorageType on every read rather than stored.
        /// </summary>
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType =>
            WrapperFavoritesCatalog.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperFavoritesCatalog.WriteAccess;
        /// <summary>
        /// The ?. passes null to the wrapper when the argument is null. The returned bool comes
        /// straight from the wrapped catalog, as it does in the three methods that follow.
        /// </summary>
        public bool AddFavorite(IAbleToBeFavorite ableToBeFavorite)
        {
            return WrapperFavoritesCatalog.AddFavorite(ableToBeFavorite?.WrapperAbleToBeFavorite);
        }

        public bool RemoveFavorite(IAbleToBeFavorite ableToBeFavorite)
        {
            return WrapperFavoritesCatalog.RemoveFavorite(ableToBeFavorite?.WrapperAbleToBeFavorite);
        }

        public bool IsThereFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite)
        {
            return WrapperFavoritesCatalog.IsThereFavoriteHereOrBelow(ableToBeFavorite?.WrapperAbleToBeFavorite);
        }

        public bool RemoveFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite)
        {
            return WrapperFavoritesCatalog.RemoveFavoriteHereOrBelow(ableToBeFavorite?.WrapperAbleToBeFavorite);
        }

        /// <summary>
        /// The wrapper creates the group from the name and the optional id. The factory then wraps
        /// it, and the `as` cast returns null if the result is not an IFavoritesGroup.
        /// </summary>
        public IFavoritesGroup CreateFavoritesGroup(string name, Guid? id = null)
        {
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup favoritesGroup = WrapperFavoritesCatalog.CreateFavoritesGroup(name, id);
            return _factory.Create(favoritesGroup) as IFavoritesGroup;
        }

        /// <summary>
        /// The property owner is unwrapped before the call, so a null argument reaches the wrapper
        /// as null.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner)
        {
            return WrapperFavoritesCatalog.Contains(propertyOwner?.WrapperPropertyOwner);
        }

        /// <summary>
        /// Returns false when the wrapped object does not implement IAbleToDie, as well as when it
        /// reports itself as not alive.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return (WrapperFavoritesCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
        }

        /// <summary>
        /// The base signing runs first. The wrapped object is signed only if it implements
        /// IModelObject; otherwise only the base step happens.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            (WrapperFavoritesCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }
        
        public FavoritesCatalog(
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesCatalog wrapperFavoritesCatalog,
            IFullMdmFactory factory, 
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) :
            base(wrapperFavoritesCatalog, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Picks the viewpoint catalog logger from the registry's event logger source.
            Logger = Registry.EventLoggersSource.ViewpointCatalogLogger;

            // Must come before the subscription and the identifier below, since both dereference
            // WrapperFavoritesCatalog.
            WrapperFavoritesCatalog = wrapperFavoritesCatalog;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(
                WrapperFavoritesCatalog, 
                new SubscriptionInfo(SubscriptionPriority.MainProperty));

            // Looks up the ObjectType member by its text name. If the enum has no such member,
            // TryParse returns false and this constructor leaves Identifier unset.
            if (Enum.TryParse("FavoritesCatalog", out Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectType))
            {
                Identifier = new Extensions.ApiObjectIdentifier(objectType,
                    WrapperFavoritesCatalog.ObjectId);

            }

        }

        
        #region IPropertyOwnerScopeApiObject

        /// <summary>
        /// Hands the wrapped catalog to the scope registry, which builds the typed collection.
        /// </summary>
        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperFavoritesCatalog);
        }

        /// <summary>
        /// scope is dereferenced without a null check, so passing null throws
        /// NullReferenceException. The same holds for Intersect, Union and LinkedWith.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options)
        {
            // The API enum is converted by EnumConverter before the wrapped scope sees it.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));
        }

        /// <summary>
        /// Like ToCollection, this passes the wrapped catalog rather than this object to the scope
        /// registry.
        /// </summary>
        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperFavoritesCatalog);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            // Unlike ToCollection and GetEnumerable, this passes the API object itself, along with
            // simplify, to the registry.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        #endregion
    }
}
