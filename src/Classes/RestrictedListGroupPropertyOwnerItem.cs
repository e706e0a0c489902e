/*
 * Exposes an item that links a restricted list and an optional group property owner to a bool
 * Value, as an API object over the properties wrapper item. The related owner and list are
 * produced through the factory on each read. Setting Value logs the change against the restricted
 * list. With no owner it is recorded as an edit of the list's default value, otherwise as a change
 * of the list for that owner; in both paths the logger receives a lambda that writes the item's
 * Value.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using IRestrictedListGroupPropertyOwnerItem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRestrictedListGroupPropertyOwnerItem;
using IGroupPropertyOwner = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IGroupPropertyOwner;
using IRestrictedList = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRestrictedList;
using IWrapperRestrictedListGroupPropertyOwnerItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal sealed class RestrictedListGroupPropertyOwnerItem : ApiObject, IRestrictedListGroupPropertyOwnerItem
    {
        private readonly IFullMdmFactory _factory;
    
        public RestrictedListGroupPropertyOwnerItem(IWrapperRestrictedListGroupPropertyOwnerItem wrapperRestrictedListGroupPropertyOwnerItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperRestrictedListGroupPropertyOwnerItem = wrapperRestrictedListGroupPropertyOwnerItem;
            _factory = factory;
         
            MainPropertySubscriber.SubscribeTo(WrapperRestrictedListGroupPropertyOwnerItem, new SubscriptionInfo());
    
            // If the parse fails, Identifier stays unassigned here.
            if (Enum.TryParse("RestrictedListGroupPropertyOwnerItem", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperRestrictedListGroupPropertyOwnerItem.ObjectId);
            }
        }
    
        [MetaMemberType(MemberTypes.Attribute)]
        public IGroupPropertyOwner GroupPropertyOwner => _factory.Create(WrapperRestrictedListGroupPropertyOwnerItem.GroupPropertyOwner) as IGroupPropertyOwner;
    
        [MetaMemberType(MemberTypes.Attribute)]
        public IRestrictedList RestrictedList => _factory.Create(WrapperRestrictedListGroupPropertyOwnerItem.RestrictedList) as IRestrictedList;
    
        public IWrapperRestrictedListGroupPropertyOwnerItem WrapperRestrictedListGroupPropertyOwnerItem { get; }
    
        public override bool WrapperWriteAccess => WrapperRestrictedListGroupPropertyOwnerItem.WriteAccess;
    
        [MetaMemberType(MemberTypes.Attribute)]
        public bool Value
        {
            get
            {
                return WrapperRestrictedListGroupPropertyOwnerItem.Value;
            }
            set
            {
                var oldValue = Value;
                var newValue = value;
                // Unchanged values return before any logging or write.
                if (oldValue == newValue) return;
                
                var restrictedListLogger = Registry.EventLoggersSource.RestrictedListLogger;
                // With no owner the item acts as the list's default, so the edit is logged under
                // the DefaultValue label against the restricted list; the lambda ignores the first
                // two logger arguments and writes the value the logger passes as its third.
                if (WrapperRestrictedListGroupPropertyOwnerItem.GroupPropertyOwner == null) restrictedListLogger.LogPropertyEditing(( _, _, newValueInner) => WrapperRestrictedListGroupPropertyOwnerItem.Value = newValueInner, WrapperRestrictedListGroupPropertyOwnerItem.RestrictedList, StringResources.DefaultValue, oldValue, newValue);
                else restrictedListLogger.LogRestrictedListForGroupPropertyOwnerChanging(() => WrapperRestrictedListGroupPropertyOwnerItem.Value = newValue, WrapperRestrictedListGroupPropertyOwnerItem.RestrictedList, WrapperRestrictedListGroupPropertyOwnerItem.GroupPropertyOwner, oldValue, newValue);
            }
        }
    }
}
