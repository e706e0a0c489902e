/*
 * Adds per-user table settings on top of the shared TableSettings base by wrapping a user-specific
 * settings object. The base constructor receives the same wrapped object, and this constructor
 * then subscribes to it again and may overwrite the identifier with this type. Liveness, storage
 * type, write access and derived-value signing are all delegated to the wrapped object. The
 * structure item is wrapped through the factory on every read.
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
    internal class UserTableSettings
        : TableSettings,
          IUserTableSettings
    {
        #region Public

        #region Constructors

        public UserTableSettings(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IUserTableSettings wrapperUserTableSettings,
          IFullMdmFactory factory,
          IFullMdmRegistry registry,
          ISubscriptionsManager subscriptionsManager,
          IObjectIdMapper objectIdMapper)
          : base(wrapperUserTableSettings, factory, registry, subscriptionsManager, objectIdMapper)
        {
          WrapperUserTableSettings = wrapperUserTableSettings;
          _factory = factory;

          // This subscription is made at this level in addition to anything the base constructor
          // set up for the same object.
          MainPropertySubscriber.SubscribeTo(WrapperUserTableSettings, new SubscriptionInfo(SubscriptionPriority.Highest));

          // When the class name parses as an ObjectType, this replaces any identifier the base
          // constructor assigned.
          if (Enum.TryParse<ObjectType>(nameof(UserTableSettings), out var type))
          {
            Identifier = new ApiObjectIdentifier(type, WrapperUserTableSettings.ObjectId);
          }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The factory creates a wrapper on each read, and the as cast gives null if the result
        /// does not implement IStructureItemWithTableSettings.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IStructureItemWithTableSettings StructureItem =>
          _factory.Create(WrapperUserTableSettings.StructureItem)
            as IStructureItemWithTableSettings;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IUserTableSettings WrapperUserTableSettings { get;
          }
        /// <summary>
        /// Returns the same wrapped object, typed as the base settings interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableSettingsBase WrapperTableSettings => WrapperUserTableSettings;

        public override ObjectStorageType WrapperStorageType
        {
          get => WrapperUserTableSettings.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
          get => WrapperUserTableSettings.WriteAccess;
        }
        public override bool WrapperIsAlive()
        {
          // Reports false when the wrapped object is null.
          return WrapperUserTableSettings
            ?.IsAlive ?? default;
        }
        public override void WrapperSignAllDerived()
        {
          // Base signing runs before the wrapped object's, and a null wrapper skips only the
          // latter.
          base.WrapperSignAllDerived();
          WrapperUserTableSettings?.SignAllDerived();
        }
        #endregion Properties

        #endregion Public
        #region Fields

        private readonly IFullMdmFactory _factory;

        #endregion Fields
    }
}
