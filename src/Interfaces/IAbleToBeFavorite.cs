using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
///     ОБЪЕКТ, СПОСОБНЫЙ БЫТЬ В ИЗБРАННОМ.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public partial interface IAbleToBeFavorite : IAbleToHaveName, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    ///     НАХОДИТСЯ ЛИ ОБЪЕКТ В ИЗБРАННОМ.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsInFavorites { get; }

    /// <summary>
    ///     ОБЕРТКА IAbleToBeFavorite.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite WrapperAbleToBeFavorite { get; }


    /// <summary>
    ///     ПЕРЕМЕСТИТЬ В ИЗБРАННОМ В ДРУГОЙ УЗЕЛ ИЛИ В КОРЕНЬ.
    /// </summary>
    /// <param name="targetStructureItem">
    ///     Целевой узел.
    ///     Должен быть из того же каталога, что и объект, либо равен null.
    /// </param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void MoveTo(IFavoritesStructureItem targetStructureItem);

    /// <summary>
    ///     МОЖНО ЛИ ПЕРЕМЕСТИТЬ В ИЗБРАННОМ В ДРУГОЙ УЗЕЛ ИЛИ В КОРЕНЬ.
    /// </summary>
    /// <param name="targetStructureItem">
    ///     Целевой узел.
    ///     Должен быть из того же каталога, что и объект, либо равен null.
    /// </param>
    bool CanMoveTo(IFavoritesStructureItem targetStructureItem);
}
