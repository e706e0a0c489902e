/*
 * Presents one user's option set to API callers as a live view over a wrapped user-options object.
 * Every attribute getter and setter reads or writes that object directly, so no option value is
 * held here. The constructor stores the wrapped object and the factory, subscribes to the wrapped
 * object's properties and builds the identifier. Related objects such as the favorites catalog and
 * the additional options are wrapped through the factory on each read. Recent items and stored
 * conditions are passed down to the wrapped object or the registry, and the result is wrapped back
 * for the caller.
 */
using System;

using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class UserOptions
        : ApiObject,
          IUserOptions
    {
        #region Public

        #region Constructors

        public UserOptions(Welletec.Polynom.Wrapper.Security.Extensions.Model.
          IUserOptions wrapperUserOptions,
          IFullMdmFactory factory,
          IFullMdmRegistry registry,
          ISubscriptionsManager subscriptionsManager,
          IObjectIdMapper objectIdMapper)
          : base(subscriptionsManager, objectIdMapper, registry)
        {
          WrapperUserOptions = wrapperUserOptions;
          _factory = factory;

          // This must follow the assignment of WrapperUserOptions, because it subscribes to that
          // property's value and would otherwise receive null.
          MainPropertySubscriber.SubscribeTo(WrapperUserOptions, new SubscriptionInfo(SubscriptionPriority.Highest));

          // The identifier is set only when the class name parses as an ObjectType member. If
          // parsing fails, the object id is never read and Identifier keeps whatever the base
          // constructor left.
          if (Enum.TryParse<ObjectType>(nameof(UserOptions), out var type))
          {
            Identifier = new ApiObjectIdentifier(type, WrapperUserOptions.ObjectId);
          }
        }

        #endregion Constructors

        #region Properties

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ViewApplicableOnly
        {
          // This is a pass-through, like each option below. A value written here is at once what
          // the wrapped object reports, and a change made on the wrapped object shows up on the
          // next read here.
          get => WrapperUserOptions.ViewApplicableOnly;
          set => WrapperUserOptions.ViewApplicableOnly = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ObjectsAutoSave
        {
          get => WrapperUserOptions.ObjectsAutoSave;
          set => WrapperUserOptions.ObjectsAutoSave = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspAutoConjuration
        {
          get => WrapperUserOptions.IspAutoConjuration;
          set => WrapperUserOptions.IspAutoConjuration = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspAutoDimensionByGeometry
        {
          get => WrapperUserOptions.IspAutoDimensionByGeometry;
          set => WrapperUserOptions.IspAutoDimensionByGeometry = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspChangeMaterialMsg
        {
          get => WrapperUserOptions.IspChangeMaterialMsg;
          set => WrapperUserOptions.IspChangeMaterialMsg = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspRestoreSelect
        {
          get => WrapperUserOptions.IspRestoreSelect;
          set => WrapperUserOptions.IspRestoreSelect = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspPosLeader3D
        {
          get => WrapperUserOptions.IspPosLeader3D;
          set => WrapperUserOptions.IspPosLeader3D = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspCreateSpcObject
        {
          get => WrapperUserOptions.IspCreateSpcObject;
          set => WrapperUserOptions.IspCreateSpcObject = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspEditSpcObject
        {
          get => WrapperUserOptions.IspEditSpcObject;
          set => WrapperUserOptions.IspEditSpcObject = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspOpenAutoSize
        {
          get => WrapperUserOptions.IspOpenAutoSize;
          set => WrapperUserOptions.IspOpenAutoSize = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IspSpcRefresh
        {
          get => WrapperUserOptions.IspSpcRefresh;
          set => WrapperUserOptions.IspSpcRefresh = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool OpenAllPartSizes
        {
          get => WrapperUserOptions.OpenAllPartSizes;
          set => WrapperUserOptions.OpenAllPartSizes = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string IspStartUpLocation
        {
          get => WrapperUserOptions.IspStartUpLocation;
          set => WrapperUserOptions.IspStartUpLocation = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string ImStartUpLocation
        {
          get => WrapperUserOptions.ImStartUpLocation;
          set => WrapperUserOptions.ImStartUpLocation = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ImSelectionMethod
        {
          get => WrapperUserOptions.ImSelectionMethod;
          set => WrapperUserOptions.ImSelectionMethod = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public int ImLastSelectedMaxCount
        {
          get => WrapperUserOptions.ImLastSelectedMaxCount;
          set => WrapperUserOptions.ImLastSelectedMaxCount = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ImDensityCheck
        {
          get => WrapperUserOptions.ImDensityCheck;
          set => WrapperUserOptions.ImDensityCheck = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ImHatchCheck
        {
          get => WrapperUserOptions.ImHatchCheck;
          set => WrapperUserOptions.ImHatchCheck = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ImLockStampEditing
        {
          get => WrapperUserOptions.ImLockStampEditing;
          set => WrapperUserOptions.ImLockStampEditing = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool ImShowMainWindow
        {
          get => WrapperUserOptions.ImShowMainWindow;
          set => WrapperUserOptions.ImShowMainWindow = value;
        }
        
        [MetaMemberType(MemberTypes.Attribute)]
        public ApplyColor ImApplyColor
        {
          // The wrapped object uses its own colour type. ToApplyColor and FromApplyColor convert
          // in each direction on every access, and the same pattern applies to the highlight,
          // theme and group display mode properties below.
          get => WrapperUserOptions.ImApplyColor.ToApplyColor();
          set => WrapperUserOptions.ImApplyColor = value.FromApplyColor();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public ColorHighlight ClientColorHighlight
        {
          get => WrapperUserOptions.ClientColorHighlight.ToColorHighlight();
          set => WrapperUserOptions.ClientColorHighlight = value.FromColorHighlight();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public ColorTheme ClientColorTheme
        {
          get => WrapperUserOptions.ClientColorTheme.ToColorTheme();
          set => WrapperUserOptions.ClientColorTheme = value.FromColorTheme();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public GroupDisplayMode DefaultGroupDisplayMode
        {
          get => WrapperUserOptions.DefaultGroupDisplayMode.ToGroupDisplayMode();
          set => WrapperUserOptions.DefaultGroupDisplayMode = value.FromGroupDisplayMode();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public int FastSearchStartSymbolsCount
        {
          get => WrapperUserOptions.FastSearchStartSymbolsCount;
          // The count is forwarded as given, with no range check at this level.
          set => WrapperUserOptions.FastSearchStartSymbolsCount = value;
        }

        /// <summary>
        /// Каталог favorite.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IFavoritesCatalog FavoritesCatalog =>
          _factory.Create(
            WrapperUserOptions.FavoritesCatalog) as IFavoritesCatalog;

        /// <summary>
        /// The collection member is created on first access and kept in _recentMember, so later
        /// reads return the Collection of that same member. It is bound to this object and to the
        /// member name Recent.
        /// </summary>
        public IModelCollection<IAbleToBeRecent> Recent =>
          (_recentMember ?? (_recentMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.
            Model.Recent.IAbleToBeRecent, IAbleToBeRecent>(WrapperUserOptions.Recent, this, nameof(Recent)))).Collection;

        /// <summary>
        /// This is built lazily once in the same way as Recent and cached in
        /// _storedConditionsMember. It converts the wrapped stored conditions to IStoredCondition.
        /// </summary>
        public IModelCollection<IStoredCondition> StoredConditions =>
          (_storedConditionsMember ?? (_storedConditionsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.
            Model.
              Conditions.IStoredConditionFromSecurity, IStoredCondition>(WrapperUserOptions.StoredConditions, this, nameof(StoredConditions)))).Collection;

        /// <summary>
        /// The factory is asked for a new wrapper on every read, so two reads need not return the
        /// same instance. The as cast yields null when the factory's result does not implement
        /// IAdditionalUserOptions.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public IAdditionalUserOptions AdditionalUserOptions =>
          _factory.Create(WrapperUserOptions.AdditionalUserOptions) as IAdditionalUserOptions;

        /// <summary>
        /// Assigned once in the constructor; every member of this class reaches the options through
        /// it.
        /// </summary>
        public Security.Extensions.Model.IUserOptions WrapperUserOptions { get;
          }

        public override ObjectStorageType WrapperStorageType
        {
          // The wrapped storage type is converted to this layer's ObjectStorageType on each read.
          get => WrapperUserOptions.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
          get => WrapperUserOptions.WriteAccess;
        }

        #endregion
        #region Methods
        public void PushRecent(IAbleToBeRecent ableToBeRecent)
        {
          // A null item is forwarded as null to the wrapped options instead of throwing here.
          WrapperUserOptions.PushRecent(ableToBeRecent?.WrapperAbleToBeRecent);
        }
        public bool RemoveRecent(IAbleToBeRecent ableToBeRecent)
        {
          // Returns the wrapped object's result unchanged.
          return WrapperUserOptions.RemoveRecent(ableToBeRecent?.WrapperAbleToBeRecent);
        }

        public override bool WrapperIsAlive()
        {
          // Returns false when no wrapped object is present, because default for bool is false.
          return WrapperUserOptions
            ?.IsAlive ?? default;
        }

        public override void WrapperSignAllDerived()
        {
          // Base signing runs first, then the wrapped object's own. A null wrapper skips only the
          // second step.
          base.WrapperSignAllDerived();
          WrapperUserOptions?.SignAllDerived();
        }

        #endregion
        #endregion
        #region Internal
        #region Methods

        public IFavoritesTree GetFavoritesTree(FavoritesTreeOptions options = FavoritesTreeOptions.ShowFavorites)
        {
          // The tree is built from the wrapped favorites catalog directly, not from the
          // FavoritesCatalog wrapper property. The options default to ShowFavorites.
          return Registry.TreeRegistry.GetFavoritesTree(WrapperUserOptions.FavoritesCatalog, options);
        }

        /// <summary>
        /// complexCondition and ownerScope must be non-null, since the wrapper member of each is
        /// read without a check. The name is passed through as given.
        /// </summary>
        public IStoredCondition CreateStoredCondition(
          string name,
          IComplexCondition complexCondition,
          IPropertyOwnerScope ownerScope)
        {
          // The condition is first created at the wrapped level, bound to these user options
          // through the search package registry.
          Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IStoredCondition storedCondition =
          Registry.PropertiesModelRegistry.SearchPackageRegistry.CreateStoredCondition(
            WrapperUserOptions,
            name,
            complexCondition.WrapperComplexCondition,
            ownerScope.WrapperPropertyOwnerScope);

          // The new condition is wrapped through Registry.Factory rather than the _factory field.
          return Registry.Factory.CreateStoredCondition(storedCondition);
        }
        #endregion
        #endregion
        #region Fields

        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// This stays null until Recent is first read. The field below behaves the same way for
        /// StoredConditions.
        /// </summary>
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<IAbleToBeRecent> _recentMember;
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<IStoredCondition> _storedConditionsMember;

        #endregion
    }
}
