using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView;
using FavoritesTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.FavoritesTreeOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents a tree used to display the contents of favorites.
    /// </summary>
    /// <remarks>Users can add objects to favorites. Business processes, process models, catalogs, directories, files and other objects are added to favorites.</remarks>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFavoritesTree : ITree
    {
        /// <summary>
        /// Favotires tree options.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        FavoritesTreeOptions Options { get; }

        /// <summary>
        /// Underlying tree wrapper that backs this interface. It is a concrete tree type rather
        /// than an interface, so callers depend on that class directly; the options are read-only.
        /// </summary>
        FavoritesTree WrapperFavoritesTree { get; }
    }
}
