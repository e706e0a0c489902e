/*
 * Exposes a security-model role as an API object, built on SecurityAccessSubject with the same
 * wrapped role passed to the base. The role's users, all users and positions are offered as
 * collections. A family of Wrapper properties hands out that one role under each interface it
 * implements. Renames, deletion and user membership changes are passed as callbacks to the role or
 * user event logger rather than executed directly. Position membership is changed through the
 * position's own wrapped object.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Api.Service.Internal.EventLog;
    using Welletec.Polynom.Wrapper.FullMdm.Resources;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using ISecurityRole = Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole;
    using ISecurityUser = Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser;
    using ISecurityPosition = Welletec.Polynom.Wrapper.Security.Extensions.Model.IPosition;
    using ISecurityAccessSubject = Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityAccessSubject;
    using ISecurityElement = Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityElement;
    using IAbleToHaveExternalId = Welletec.Polynom.Wrapper.Security.Extensions.Model.IAbleToHaveExternalId;
    using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
    using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
    using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
    using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
    using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
    using IDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;

    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    internal class Role : SecurityAccessSubject, IRole
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Each collection member is created on the first read of its property and then reused, so
        /// later reads return the collection of that same member object.
        /// </summary>
        private ICollectionWrappingMember<IUser> _usersMember;
        private ICollectionWrappingMember<IUser> _allUsersMember;
        private ICollectionWrappingMember<IPosition> _positionsMember;

        public Role(
            ISecurityRole wrapperRole,
            IFullMdmFactory factory, 
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
        : base(wrapperRole, factory, registry, subscriptionsManager, objectIdMapper)
        {
            this.WrapperRole = wrapperRole;
            this._factory = factory;
            this.MainPropertySubscriber.SubscribeTo(this.WrapperRole);

            if (Enum.TryParse("Role", out ObjectType objectType))
                this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperRole.ObjectId);
        }

        public IModelCollection<IUser> Users
        {
            get { return (this._usersMember ??= this._factory.CreateCollectionMember<ISecurityUser, IUser>(this.WrapperRole.Users, this, nameof(Users))).Collection; }
        }

        public IModelCollection<IUser> AllUsers
        {
            get { return (this._allUsersMember ??= this._factory.CreateCollectionMember<ISecurityUser, IUser>(this.WrapperRole.AllUsers, this, nameof(AllUsers))).Collection; }
        }

        public IModelCollection<IPosition> Positions
        {
            get { return (this._positionsMember ??= this._factory.CreateCollectionMember<ISecurityPosition, IPosition>(this.WrapperRole.Positions, this, nameof(Positions))).Collection; }
        }

        public ISecurityRole WrapperRole { get; }

        public ISecurityAccessSubject WrapperSecurityAccessSubject => this.WrapperRole;

        public ISecurityElement WrapperSecurityElement => this.WrapperRole;

        public IAbleToHaveDescription WrapperAbleToHaveDescription => this.WrapperRole;

        public ICodeableApiObject WrapperCodeableApiObject => this.WrapperRole;

        public IAbleToHaveExternalId WrapperAbleToHaveExternalId => this.WrapperRole;

        public IAbleToHaveId WrapperAbleToHaveId => this.WrapperRole;

        public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => this.WrapperRole;

        public IAbleToHaveName WrapperAbleToHaveName => this.WrapperRole;

        /// <summary>
        /// Unlike the other views, this one needs an explicit cast. The cast throws
        /// InvalidCastException if the wrapped role does not implement IDeleteable.
        /// </summary>
        public IDeleteable WrapperDeleteableApiObject => (IDeleteable)this.WrapperRole;

        public override ObjectStorageType WrapperStorageType => this.WrapperRole.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => this.WrapperRole.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // Reports false rather than throwing when no wrapped role is held.
            return this.WrapperRole?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            this.WrapperRole?.SignAllDerived();
        }

        /// <summary>
        /// Both loggers are looked up from the registry on every access rather than stored.
        /// </summary>
        private RoleLogger RoleLogger => this.Registry.EventLoggersSource.RoleLogger;

        private UserLogger UserLogger => this.Registry.EventLoggersSource.UserLogger;

        public string Name
        {
            get => this.WrapperRole.Name;
            set
            {
                string oldValue = this.Name;
                string newValue = value;
                // String equality compares by value, so assigning the same name returns early and
                // logs nothing.
                if (oldValue == newValue)
                    return;

                // The rename is not done here. It happens in the callback handed to the role
                // logger, which writes the name onto the role the callback receives, alongside the
                // display name and both values.
                this.RoleLogger.LogPropertyEditing(
                    (role, _, newValue) => role.Name = newValue,
                    this.WrapperRole, StringResources.Name, oldValue, newValue);
            }
        }

        public void AddPosition(IPosition position)
        {
            // The link is changed from the position's side, and no logger is involved, unlike
            // AddUser. A null position throws NullReferenceException here.
            position.WrapperPosition.AddRole(this.WrapperRole);
        }

        public bool RemovePosition(IPosition position)
        {
            return position.WrapperPosition.RemoveRole(this.WrapperRole);
        }

        public void Delete()
        {
            // The method group binds Delete to the current wrapped role, and the deletion is
            // handed to the role logger instead of being called here.
            RoleLogger.LogDeleting(this.WrapperRole.Delete, this.WrapperRole);
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void AddUser(IUser user)
        {
            // A null user becomes a null core user through the null-conditional access, rather
            // than failing in this method.
            this.UserLogger.LogRoleAdding((coreUser, role) => role.AddUser(coreUser), user?.WrapperUser, this.WrapperRole);
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public bool RemoveUser(IUser user)
        {
            // The result starts false and changes only inside the callback. If the logger never
            // runs the callback, the method reports false; otherwise it returns what the wrapped
            // role's RemoveUser returned.
            bool result = false;
            this.UserLogger.LogRoleRemoving(
                (coreUSer, role) => result = role.RemoveUser(coreUSer),
                user?.WrapperUser, this.WrapperRole);
                                          
            return result;
        }
    }
}
