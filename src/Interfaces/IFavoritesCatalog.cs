using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents the favorites stored in user workspace.
    /// </summary>
    /// <remarks>
    /// Users can add objects: folders, processes, process models, catalogs, files and etc. to favorites.
    /// </remarks>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFavoritesCatalog : IBaseCatalog, IFavoritesStructureItem, IPropertyOwnerScope
    {
        /// <summary>
        /// The parent.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IUserOptions UserOptions { get; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesCatalog WrapperFavoritesCatalog { get; }
    }
}
