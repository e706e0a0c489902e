// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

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
}
