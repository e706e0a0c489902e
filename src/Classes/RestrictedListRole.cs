/*
 * Wraps an entry from the properties model that links a restricted list and a role, exposing it as
 * an API object with a boolean value. The constructor stores the entry, subscribes the main
 * property subscriber to it and builds the identifier. The Role and RestrictedList getters turn
 * the entry's references into API objects through the factory. Writes to Value are not applied
 * here: they reach the restricted-list event logger as a callback, with the logging call chosen by
 * whether the entry has a role.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Resources;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using IRestrictedListRoleItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem;

    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    internal sealed class RestrictedListRole : ApiObject, IRestrictedListRole
    {
        private readonly IFullMdmFactory _factory;

        public RestrictedListRole(
            IRestrictedListRoleItem wrapperRestrictedListRole,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
        {
            this.WrapperRestrictedListRole = wrapperRestrictedListRole;
            this._factory = factory;
            this.MainPropertySubscriber.SubscribeTo(this.WrapperRestrictedListRole);

            // If the literal does not parse to an ObjectType member, this constructor assigns no
            // Identifier.
            if (Enum.TryParse("RestrictedListRole", out ObjectType objectType))
                this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperRestrictedListRole.ObjectId);
        }

        [MetaMemberType(MemberTypes.Role)]
        public IRole Role 
        { 
            // The factory runs on every read. The `as` cast yields null when the created object is
            // not an IRole.
            get { return this._factory.Create(this.WrapperRestrictedListRole.Role) as IRole; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public IRestrictedList RestrictedList 
        { 
            get { return this._factory.Create(this.WrapperRestrictedListRole.RestrictedList) as IRestrictedList; }
        }

        public IRestrictedListRoleItem WrapperRestrictedListRole { get; }

        public override bool WrapperWriteAccess
        {
            get { return this.WrapperRestrictedListRole.WriteAccess; }
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            // Base signing runs first. The null-conditional call skips the entry's own signing
            // when no entry is held.
            this.WrapperRestrictedListRole?.SignAllDerived();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool Value 
        { 
            get => this.WrapperRestrictedListRole.Value;
            set
            {
                bool oldValue = Value;
                bool newValue = value;
                // Assigning the current value returns here and logs nothing. For example, setting
                // true when Value is already true returns at this point.
                if (oldValue == newValue)
                    return;

                var logger = this.Registry.EventLoggersSource.RestrictedListLogger;
                // With no role, the change is logged as an edit of the default-value property. For
                // example, false to true on an entry without a role goes through
                // LogPropertyEditing, while the same change with a role goes through
                // LogRestrictedListForRoleChanging.
                if (this.WrapperRestrictedListRole.Role is null)
                {           
                    logger.LogPropertyEditing(
                            (restrictedList, _, newValueInner) => this.WrapperRestrictedListRole.Value = newValueInner,
                            restrictedList: this.WrapperRestrictedListRole.RestrictedList,
                            displayPropertyName: StringResources.DefaultValue,
                            oldValue: oldValue,
                            newValue: newValue);
                }
                else
                {
                    logger.LogRestrictedListForRoleChanging(
                            () => this.WrapperRestrictedListRole.Value = newValue,
                            restrictedList: this.WrapperRestrictedListRole.RestrictedList,
                            role: this.WrapperRestrictedListRole.Role,
                            oldValue: oldValue,
                            newValue: newValue);
                }
            }
        }
    }
}
