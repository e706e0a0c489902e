/*
 * Wraps a security-layer permission item as an API object. It exposes the item's role and
 * permission through the factory and sends every change of Value through the permission event
 * logger, picking the log entry by whether a role is attached.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using WrapperSecurity = Welletec.Polynom.Wrapper.Security;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class PermissionItem : ApiObject, IPermissionItem
{
    private readonly IFullMdmFactory _factory;

    public PermissionItem(WrapperSecurity.Extensions.Model.Permissions.IPermissionItem wrapperPermissionItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperPermissionItem = wrapperPermissionItem;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperPermissionItem);

        // Parsing the enum member's own name yields ObjectType.PermissionItem, and Identifier is
        // assigned only when TryParse succeeds; the cast throws if the wrapped item does not
        // implement IIdentificable.
        if (Enum.TryParse(nameof(ObjectType.PermissionItem), out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperPermissionItem).ObjectId);
        }
    }

    [MetaMemberType(MemberTypes.Role)]
    public IRole Role => _factory.Create(WrapperPermissionItem.Role) as IRole;

    [MetaMemberType(MemberTypes.Role)]
    public IPermission Permission => _factory.Create(WrapperPermissionItem.Permission) as IPermission;

    public WrapperSecurity.Extensions.Model.Permissions.IPermissionItem WrapperPermissionItem { get; }

    public override bool WrapperWriteAccess => WrapperPermissionItem.WriteAccess;

    [MetaMemberType(MemberTypes.Attribute)]
    public bool Value
    {
        get { return WrapperPermissionItem.Value; }
        set
        {
            var oldValue = Value;
            var newValue = value;
            // Setting the current value again is a no-op, so no log entry is written.
            if (oldValue == newValue)
                return;

            var permissionLogger = Registry.EventLoggersSource.PermissionLogger;
            // With no role the item counts as a default right: the change is logged as a property
            // edit labelled StringResources.DefaultRight, and the callback writes the new value
            // the logger hands back.
            if (WrapperPermissionItem.Role is null)
            {
                permissionLogger.LogPropertyEditing(
                    (_, _, newValueLocal) => WrapperPermissionItem.Value = newValueLocal,
                    WrapperPermissionItem.Permission,
                    StringResources.DefaultRight,
                    oldValue, newValue);
                return;
            }

            // With a role, the logger records the permission and role pair, and the callback
            // writes the newValue captured here.
            permissionLogger.LogPermissionForRoleChanging(
                () => WrapperPermissionItem.Value = newValue,
                WrapperPermissionItem.Permission,
                WrapperPermissionItem.Role,
                oldValue, newValue);
        }
    }
}
