using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents a group in the favorites branch.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFavoritesGroup : IBaseGroup, IFavoritesStructureItem, IPropertyOwnerScope
    {
        /// <summary>
        /// Executes the operation of moving to another group.
        /// </summary>
        /// <param name="targetStructureItem">The destination structure item.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(IFavoritesStructureItem targetStructureItem);

        /// <summary>
        /// Checks if it is allowed to move the object to a target directory.
        /// </summary>
        /// <param name="targetStructureItem">The destination structure item.</param>
        /// <returns>Do rights allow to move the object to a target directory.</returns>
        bool CanMoveTo(IFavoritesStructureItem targetStructureItem);

        /// <summary>
        /// The parent.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFavoritesCatalog ParentCatalog { get; }

        /// <summary>
        /// The parent.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFavoritesGroup ParentGroup { get; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup WrapperFavoritesGroup { get; }
    }
}
