/*
 * Exposes a user's settings for one restricted list as a thin view over a wrapped object. The
 * constructor stores the wrapped object and the factory, subscribes to the wrapped object's
 * properties and sets the identifier when the class name maps to an ObjectType. IsEnabled can be
 * read and written, while IsMandatory can only be read. The restricted list itself is wrapped
 * through the factory on each read.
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
    internal sealed class UserOptionsForRestrictedList
        : ApiObject,
          IUserOptionsForRestrictedList
    {
        #region Public

        #region Constructors

        public UserOptionsForRestrictedList(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IUserOptionsForRestrictedList wrapperUserOptionsForRestrictedList,
          IFullMdmFactory factory,
          IFullMdmRegistry registry,
          ISubscriptionsManager subscriptionsManager,
          IObjectIdMapper objectIdMapper)
          : base(subscriptionsManager, objectIdMapper, registry)
        {
          WrapperUserOptionsForRestrictedList = wrapperUserOptionsForRestrictedList;
          _factory = factory;

          // This runs after the wrapped object is assigned, because it subscribes to that value.
          MainPropertySubscriber.SubscribeTo(WrapperUserOptionsForRestrictedList, new SubscriptionInfo(SubscriptionPriority.Highest));

          // If the class name does not parse as an ObjectType, Identifier is left as the base
          // constructor set it.
          if (Enum.TryParse<ObjectType>(nameof(UserOptionsForRestrictedList), out var type))
          {
            Identifier = new ApiObjectIdentifier(type, WrapperUserOptionsForRestrictedList.ObjectId);
          }
        }

        #endregion Constructors

        #region Properties

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsEnabled
        {
          // Reads and writes go straight to the wrapped object.
          get => WrapperUserOptionsForRestrictedList.IsEnabled;
          set => WrapperUserOptionsForRestrictedList.IsEnabled = value;
        }

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsMandatory
        {
          // There is no setter, so this value can change only on the wrapped side.
          get => WrapperUserOptionsForRestrictedList.IsMandatory;
        }

        /// <summary>
        /// Ограниченный список, настройки пользователя для которого устанавливаются.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IRestrictedList RestrictedList =>
          _factory.Create(
            WrapperUserOptionsForRestrictedList.RestrictedList) as IRestrictedList;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IUserOptionsForRestrictedList WrapperUserOptionsForRestrictedList { get;
          }

        public override bool WrapperWriteAccess
        {
          // Write access is taken from the wrapped object on every read.
          get => WrapperUserOptionsForRestrictedList.WriteAccess;
        }

        #endregion Properties

        #endregion Public
        #region Fields

        private readonly IFullMdmFactory _factory;

        #endregion Fields
    }
}
