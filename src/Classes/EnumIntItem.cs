/*
 * Presents one integer entry of an enum property definition as an API object by wrapping the model
 * item passed to the constructor and exposing it through several interface views. The constructor
 * subscribes to the wrapped item's update notifications. When the ObjectType enum has a member
 * with the class's name, the constructor also builds the Identifier from that type and the item's
 * ObjectId. Changes to Value and deletion both go through the event logger, which is handed a
 * callback that performs the actual change on the wrapped item.
 */
using System;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EnumIntItem : EnumWithDescriptionItem, IEnumIntItem
    {
        private readonly IFullMdmFactory _factory;
        public EnumIntItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem wrapperEnumIntItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperEnumIntItem, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumIntItem = wrapperEnumIntItem;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperEnumIntItem, new SubscriptionInfo(SubscriptionPriority.EventWithOutgoingData), SubscriptionMode.ReceiveUpdateNotifications);
            // If ObjectType has no member with this exact name, TryParse returns false and
            // Identifier is left as it was.
            if (Enum.TryParse("EnumIntItem", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumIntItem.ObjectId);
            }
        }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem WrapperEnumIntItem { get; }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem WrapperEnumWithDescriptionItem => WrapperEnumIntItem;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperEnumIntItem;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperEnumIntItem;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumIntItem;
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperEnumIntItem.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperEnumIntItem.WriteAccess;
#pragma warning disable CS8765
        //WrapperEnumIntItem never = null, cause its type of constructor
        public override bool WrapperIsAlive() => (WrapperEnumIntItem)?.IsAlive ?? false;
#pragma warning restore CS8765
        /// <summary>
        /// Signs the base first, then the wrapped item, but only when the wrapped item implements
        /// IModelObject; otherwise only the base call runs.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            (WrapperEnumIntItem as IModelObject)?.SignAllDerived();
        }
        #region For Generation

        /// <summary>
        /// Looked up from the registry on each access, not cached.
        /// </summary>
        private EnumIntItemLogger EnumIntItemLogger => Registry.EventLoggersSource.EnumIntItemLogger;

        [MetaMemberType(MemberTypes.Attribute)]
        public int Value
        {
            get => WrapperEnumIntItem.Value;
            set
            {
                // Read through the getter, so it is the wrapped item's current value. Setting the
                // same number, e.g. 5 over 5, skips both the logger and the write.
                int oldValue = Value;
                int newValue = value;
                if (oldValue != newValue)
                    EnumIntItemLogger.LogValueChanging
                    (
                        () => WrapperEnumIntItem.Value = newValue,
                        WrapperEnumIntItem,
                        WrapperEnumIntItem.PropertyDefinition,
                        oldValue,
                        newValue
                    );
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override void Delete()
        {
            // The logger runs the deletion callback, which ignores its two arguments and deletes
            // the wrapped item itself.
            EnumIntItemLogger.LogDeleting((_, _) => WrapperEnumIntItem.Delete(), WrapperEnumIntItem, WrapperEnumIntItem.PropertyDefinition);
        }

        #endregion
    }
}
