// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView
{
    public class FavoritesTree { }
    [Flags] public enum FavoritesTreeOptions { None = 0, ShowCategories = 1, ShowFavorites = 2 }
}
