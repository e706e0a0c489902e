/*
 * Adapts a group right from the properties model to the FullMdm API. The constructor stores the
 * wrapped right, subscribes the main property subscriber to it at medium priority, and builds an
 * identifier from the ObjectType member named GroupRight and the wrapped object id. Reads pass
 * straight through to the wrapped right. A change to IsOverridden goes through the access-control
 * logger, which gets the write as a delegate along with the structure item, the subject as a role
 * and the new value.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Collections;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class GroupRight : StructureRight, IGroupRight
{
    private readonly IFullMdmFactory _factory;

    public GroupRight(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupRight wrapperGroupRight, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperGroupRight, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperGroupRight = wrapperGroupRight;
        _factory = factory;

        MainPropertySubscriber.SubscribeTo(WrapperGroupRight, new SubscriptionInfo(SubscriptionPriority.Medium));

        // If ObjectType has no member named GroupRight, TryParse returns false and this
        // constructor does not assign Identifier.
        if (Enum.TryParse<ObjectType>("GroupRight", out var parseResult))
        {
            Identifier = new ApiObjectIdentifier(parseResult, WrapperGroupRight.ObjectId);
        }
    }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupRight WrapperGroupRight { get; }

    /// <inheritdoc/>
    public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureRight WrapperStructureRight => WrapperGroupRight;

    /// <inheritdoc/>
    public override bool WrapperWriteAccess => WrapperGroupRight.WriteAccess;

    /// <inheritdoc/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool IsOverridden
    {
        get => WrapperGroupRight.IsOverridden;
        set
        {
            // The current value is read through the getter first, so setting the same value again,
            // such as true over true, logs nothing and writes nothing.
            var oldValue = this.IsOverridden;
            var newValue = value;
            if (oldValue != newValue)
            {
                // Subject must be an IRole. The cast is evaluated before the logger is called, so
                // any other subject throws and the value is not written.
                Registry.EventLoggersSource.AccessControlLogger.LogGroupRightOverriding(
                   () =>
                   {
                    WrapperGroupRight.IsOverridden = newValue;
                   },
                   WrapperGroupRight.Security.StructureItem,
                   (Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole)WrapperGroupRight.Subject,
                   newValue);
            }
        }
    }
}
