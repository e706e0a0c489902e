namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IUserOptions : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// ViewApplicableOnly and ObjectsAutoSave stand outside the prefixed groups that follow.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ViewApplicableOnly { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ObjectsAutoSave { get; set; }
        /// <summary>
        /// The Isp-prefixed settings run from here to IspStartUpLocation; all of them except
        /// IspStartUpLocation are Boolean, and OpenAllPartSizes sits among them without the prefix.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspAutoConjuration { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspAutoDimensionByGeometry { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspChangeMaterialMsg { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspRestoreSelect { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspPosLeader3D { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspCreateSpcObject { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspEditSpcObject { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspOpenAutoSize { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IspSpcRefresh { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean OpenAllPartSizes { get; set; }
        /// <summary>
        /// IspStartUpLocation and ImStartUpLocation are free strings, and the interface sets no
        /// format for them.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String IspStartUpLocation { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String ImStartUpLocation { get; set; }
        /// <summary>
        /// The Im-prefixed settings run from here to ImApplyColor; among them,
        /// ImLastSelectedMaxCount is the only integer and ImApplyColor the only enumeration.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ImSelectionMethod { get; set; }
        /// <summary>
        /// An Int32 for which the interface declares no range, so zero or a negative value is not
        /// excluded at this level.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Int32 ImLastSelectedMaxCount { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ImDensityCheck { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ImHatchCheck { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ImLockStampEditing { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean ImShowMainWindow { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.ApplyColor ImApplyColor { get; set; }
        /// <summary>
        /// ClientColorTheme, ClientColorHighlight and DefaultGroupDisplayMode are typed by the
        /// ColorTheme, ColorHighlight and GroupDisplayMode enumerations.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.ColorTheme ClientColorTheme { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.ColorHighlight ClientColorHighlight { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.GroupDisplayMode DefaultGroupDisplayMode { get; set; }
        /// <summary>
        /// Another Int32 count for which the interface declares no range.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Int32 FastSearchStartSymbolsCount { get; set; }
        /// <summary>
        /// The only member of this interface marked Role.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesCatalog FavoritesCatalog { get; }
        /// <summary>
        /// Holds IAbleToBeRecent items, the same type that PushRecent and RemoveRecent take.
        /// </summary>
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToBeRecent> Recent { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStoredCondition> StoredConditions { get; }
        /// <summary>
        /// Marked Attribute even though its type is an interface, and it has no setter, unlike the
        /// settings above.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAdditionalUserOptions AdditionalUserOptions { get; }
        global::Welletec.Polynom.Wrapper.Security.Extensions.Model.IUserOptions WrapperUserOptions { get; }
        /// <summary>
        /// Called with no argument, it uses FavoritesTreeOptions.ShowFavorites; the result is an
        /// IFavoritesTree.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesTree GetFavoritesTree(global::Welletec.Polynom.Wrapper.FullMdm.Enums.FavoritesTreeOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.FavoritesTreeOptions.ShowFavorites);
        void PushRecent(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToBeRecent ableToBeRecent);
        /// <summary>
        /// Reports its outcome as a Boolean, while PushRecent returns nothing.
        /// </summary>
        global::System.Boolean RemoveRecent(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToBeRecent ableToBeRecent);
        /// <summary>
        /// Needs a name, an IComplexCondition and an IPropertyOwnerScope together, and returns the
        /// element type of StoredConditions.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStoredCondition CreateStoredCondition(global::System.String name, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComplexCondition complexCondition, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope ownerScope);
    }
}
