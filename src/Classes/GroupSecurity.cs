/*
 * Adapts a group security object to the FullMdm API and keeps its derived
 * CurrentUserCanCreateAndDeleteChildItems flag current. The constructor stores the wrapped
 * security, subscribes the main subscriber to it and sets the identifier from the ObjectType
 * member named GroupSecurity. It then attaches a second subscriber to the data of the secured
 * structure item. That subscriber lets only RightChangedEvent through its condition. Its handler
 * raises a property change for the flag, and the flag is read from the wrapper again on every
 * access. Rights is built by the factory on first read and cached.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Collections;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Core.Entity.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class GroupSecurity : StructureSecurity, IGroupSecurity
{
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// This stays null until Rights is first read. After that, the same wrapping member, and so the
    /// same collection, is returned on every read.
    /// </summary>
    private ICollectionWrappingMember<IGroupRight> _rightsMember;
    private readonly MemberEventHandler _childElementsMemberSubscriber;

    /// <inheritdoc/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CurrentUserCanCreateAndDeleteChildItems => WrapperGroupSecurity.CurrentUserCanCreateAndDeleteChildItems;

    /// <inheritdoc/>
    public IModelCollection<IGroupRight> Rights => (_rightsMember ?? (_rightsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupRight, IGroupRight>(WrapperGroupSecurity.Rights, this, nameof(Rights)))).Collection;

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupSecurity WrapperGroupSecurity { get; }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureSecurity WrapperStructureSecurity => WrapperGroupSecurity;

    /// <inheritdoc/>
    public override bool WrapperWriteAccess => WrapperGroupSecurity.WriteAccess;

    public GroupSecurity(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupSecurity wrapperGroupSecurity, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperGroupSecurity, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperGroupSecurity = wrapperGroupSecurity;
        _factory = factory;

        MainPropertySubscriber.SubscribeTo(WrapperGroupSecurity, new SubscriptionInfo(SubscriptionPriority.Medium));

        if (Enum.TryParse<ObjectType>("GroupSecurity", out var parseResult))
        {
            Identifier = new ApiObjectIdentifier(parseResult, WrapperGroupSecurity.ObjectId);
        }

        // WrapperStructureSecurity returns WrapperGroupSecurity, so this line must stay after that
        // property is assigned. If it were moved earlier, it would read null and the member access
        // would throw.
        var structureItem = WrapperStructureSecurity.StructureItem;

        _childElementsMemberSubscriber = new MemberEventHandler(SubscriptionsManager, new SubscriptionInfo(SubscriptionPriority.Medium), ChildElementsMemberSubscriberEventHandler)
        {
            EventCondition = ChildElementsMemberSubscriberCondition
        };
        _childElementsMemberSubscriber.SetPublishers(new[] { structureItem.Data }, SubscriptionMode.ManualOrAsyncSend);
    }

    /// <summary>
    /// Only right changes reach the handler. Other events published by the structure item's data
    /// are filtered out here.
    /// </summary>
    static bool ChildElementsMemberSubscriberCondition(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event @event)
    {
        return @event is RightChangedEvent;
    }

    void ChildElementsMemberSubscriberEventHandler(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event @event)
    {
        // The flag is not cached here, so raising the change is enough to make listeners read the
        // new value from the wrapper.
        OnPropertyChanged(nameof(CurrentUserCanCreateAndDeleteChildItems));
    }
}
