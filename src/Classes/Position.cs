/*
 * Wraps a security-layer position as an API object that belongs to a department and holds users
 * and roles. Reads go straight to the wrapped position. Renames, deletion, moves and membership
 * changes are each handed as a callback to PositionLogger, which is fetched from the registry on
 * every access. The Users and Roles collection members are built on first access and cached in
 * their fields. The interface-typed Wrapper* properties expose the same wrapped object under each
 * view the wrapper layer works with.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using ObjectStorageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType;
using ObjectType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType;
using WrapperSecurity = Welletec.Polynom.Wrapper.Security;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class Position : SecurityElement, IPosition
{
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// Null until Users is first read; from then on it holds the factory-built member over
    /// WrapperPosition.Users.
    /// </summary>
    private ICollectionWrappingMember<IUser> _usersMember;
    private ICollectionWrappingMember<IRole> _rolesMember;

    public Position(WrapperSecurity.Extensions.Model.IPosition wrapperPosition, IFullMdmFactory factory,
        IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) :
        base(wrapperPosition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperPosition = wrapperPosition;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperPosition);

        if (Enum.TryParse(nameof(ObjectType.Position), out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperPosition).ObjectId);
        }
    }

    [MetaMemberType(MemberTypes.Role)]
    public IDepartment Department => _factory.Create(WrapperPosition.Department) as IDepartment;

    /// <summary>
    /// ??= builds the collection member once and reuses it, so repeated reads return the Collection
    /// of the same member.
    /// </summary>
    public CommonModel.IModelCollection<IUser> Users => (_usersMember ??= _factory.CreateCollectionMember<WrapperSecurity.Extensions.Model.IUser, IUser>(WrapperPosition.Users, this, nameof(Users))).Collection;
    public CommonModel.IModelCollection<IRole> Roles => (_rolesMember ??= _factory.CreateCollectionMember<WrapperSecurity.Extensions.Model.IRole, IRole>(WrapperPosition.Roles, this, nameof(Roles))).Collection;

    /// <summary>
    /// Cast on every read; it throws InvalidCastException if the wrapped position does not
    /// implement IAbleToHaveId.
    /// </summary>
    public Guid Id => ((CommonModel.IAbleToHaveId)WrapperPosition).Id;

    public WrapperSecurity.Extensions.Model.IPosition WrapperPosition { get; }

    public WrapperSecurity.Extensions.Model.ISecurityElement WrapperSecurityElement => WrapperPosition;

    public CommonModel.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperPosition;

    public CommonModel.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperPosition;

    public WrapperSecurity.Extensions.Model.IAbleToHaveExternalId WrapperAbleToHaveExternalId => WrapperPosition;

    public CommonModel.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperPosition;

    public CommonModel.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperPosition;

    /// <summary>
    /// Unlike the implicit conversions above, this is an explicit cast checked at runtime.
    /// </summary>
    public CommonModel.IDeleteable WrapperDeleteableApiObject => (CommonModel.IDeleteable)WrapperPosition;

    public CommonModel.IAbleToHaveId WrapperAbleToHaveId => WrapperPosition;

    /// <summary>
    /// Maps the wrapped storage type onto this layer's ObjectStorageType through
    /// ToObjectStorageType.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => WrapperPosition.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperPosition.WriteAccess;

    public bool CanMoveTo(IDepartment destinationDepartment)
    {
        // A null destination is passed on as null to the wrapped CanMoveTo.
        return WrapperPosition.CanMoveTo(destinationDepartment?.WrapperDepartment);
    }

    [SuppressMessage("Minor Code Smell", "S1133:Deprecated code should be removed", Justification = "Expected")]
    public override bool WrapperIsAlive()
    {
        // The null-conditional and ?? false make the result false when WrapperPosition is null.
        return ((CommonModel.IAbleToDie)WrapperPosition)?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // Base signing runs first, then the wrapped model object's own SignAllDerived, which is
        // skipped when WrapperPosition is null.
        base.WrapperSignAllDerived();
        ((CommonModel.IModelObject)WrapperPosition)?.SignAllDerived();
    }

    #region EventLog
    private PositionLogger PositionLogger => Registry.EventLoggersSource.PositionLogger;
    #endregion

    #region IApiObject

    public string Name
    {
        get
        {
            return WrapperPosition.Name;
        }
        set
        {
            var oldValue = Name;
            var newValue = value;
            // Unchanged names, compared with ordinal string equality, skip both logging and the
            // write.
            if (oldValue == newValue) return;
            // The callback does the write, using the position and new value the logger passes to
            // it.
            PositionLogger.LogPropertyEditing(
                (position, _, newValueLocal) => position.Name = newValueLocal,
                WrapperPosition,
                StringResources.Name,
                oldValue, newValue);
        }
    }
    #endregion

    [SuppressMessage("ApiDesign", "RS0016:Add public types and members to the declared API", Justification = "Irrelevant")]
    public void Delete() => PositionLogger.LogDeleting(WrapperPosition.Delete, WrapperPosition);

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void MoveTo(IDepartment destinationDepartment)
    {
        // Department is rebuilt by the factory on each read, and == on interface types compares
        // references. The early return therefore fires only when both are null or the factory
        // hands back the same instance.
        var oldDepartment = Department;
        var newDepartment = destinationDepartment;
        if (oldDepartment == newDepartment)
            return;

        // Department names for the log come from casting to IAbleToHaveChangeableName. A null
        // department gives a null name, and a null destination reaches the wrapped MoveTo as null.
        PositionLogger.LogMoving(
            _ => WrapperPosition.MoveTo(destinationDepartment?.WrapperDepartment),
            WrapperPosition,
            ((IAbleToHaveChangeableName)oldDepartment)?.Name,
            ((IAbleToHaveChangeableName)newDepartment)?.Name);
    }

    #region Users Collection

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void AddUser(IUser user)
    {
        PositionLogger.LogUserAdding(
            (position, userToAdd) => position.AddUser(userToAdd),
            WrapperPosition,
            user?.WrapperUser);
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public bool RemoveUser(IUser user)
    {
        // result starts false and is set only inside the callback, so false comes back whenever
        // the logger does not run it.
        bool result = false;
        PositionLogger.LogUserRemoving(
            (position, userToRemove) => { result = position.RemoveUser(userToRemove); },
            WrapperPosition,
            user?.WrapperUser);

        return result;
    }

    #endregion

    #region Roles Collection

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void AddRole(IRole role)
    {
        PositionLogger.LogRoleAdding(
            (position, roleToAdd) => position.AddRole(roleToAdd),
            WrapperPosition,
            role?.WrapperRole);
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public bool RemoveRole(IRole role)
    {
        // Same pattern as RemoveUser: false unless the callback runs and the wrapped RemoveRole
        // reports true.
        bool result = false;
        PositionLogger.LogRoleRemoving(
            (position, roleToRemove) => result = position.RemoveRole(roleToRemove),
            WrapperPosition,
            role?.WrapperRole);

        return result;
    }

    #endregion
}
