// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites
{
    public interface IAbleToBeFavorite { }
    public interface IFavoritesCatalog { }
    public interface IFavoritesGroup { }
    public interface IFavoritesStructureItem { }
}
