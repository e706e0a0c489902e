using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Aggregates objects designated for placement in favorites and a special group, which allows logical grouping of this objects.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFavoritesStructureItem : IBaseGroupOwner
    {
        /// <summary>
        /// Subordinate groups.
        /// </summary>
        IModelCollection<IFavoritesGroup> FavoritesGroups { get; }

        /// <summary>
        /// Creates a group.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="id">Optionaly - Id. If wasn't specified Id will generated automatically.</param>
        IFavoritesGroup CreateFavoritesGroup(String name, Guid? id = null);

        /// <summary>
        /// Indicates that user owns this item.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        Boolean BelongsToCurrentUser { get; }

        /// <summary>
        /// Objects designated for placement in favorites contained in this item.
        /// </summary>
        IModelCollection<IAbleToBeFavorite> Favorites { get; }

        /// <summary>
        /// Adds object to favorites.
        /// </summary>
        /// <param name="ableToBeFavorite">The object for being favorite.</param>
        /// <returns>Returns <value>true</value> in case of success, otherwise <value>false</value>.</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool AddFavorite(IAbleToBeFavorite ableToBeFavorite);

        /// <summary>
        /// Removes object from favorites if it is in this item.
        /// </summary>
        /// <param name="ableToBeFavorite">The object for removal.</param>
        /// <returns>Returns <value>true</value> in case of success, otherwise <value>false</value>.</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveFavorite(IAbleToBeFavorite ableToBeFavorite);

        /// <summary>
        /// Checks if the specified object is among the favorites located in the nested item.
        /// </summary>
        /// <param name="ableToBeFavorite">The object for checking.</param>
        bool IsThereFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite);

        /// <summary>
        /// Removes object from favorites if it is in this item or in some nested item.
        /// </summary>
        /// <param name="ableToBeFavorite">The object for removal.</param>
        /// <returns>Returns <value>true</value> in case of success, otherwise <value>false</value>.</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite);

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem WrapperFavoritesStructureItem { get; }
    }
}
