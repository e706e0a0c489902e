// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites
{
    public interface IFavoritesCatalogFromSecurity { }
}
