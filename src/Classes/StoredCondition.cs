/*
 * Wraps a stored search condition for the API. The name, the condition and the owner scope are
 * read from and written to the wrapped condition, and related objects are turned into API objects
 * by a factory on each read. The constructor subscribes to the wrapped condition and sets the
 * identifier from its ObjectId when ObjectType has a StoredCondition member. Members that hide the
 * base class's versions also expose the wrapped condition as the name, changeable-name and
 * deletable source, and Delete goes straight to it.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using WrapperFullMdm = Welletec.Polynom.Wrapper.FullMdm;
using WrapperCommon = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using EngineCommon = Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Extensions;
    using Extensions.Manual;
    using FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class StoredCondition : ApiObject, IStoredCondition
    {
        private readonly IFullMdmFactory _factory;

        public StoredCondition(WrapperProperties.Search.IStoredCondition wrapperStoredCondition,
            IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperStoredCondition = wrapperStoredCondition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperStoredCondition, new SubscriptionInfo(SubscriptionPriority.Normal));

            if (Enum.TryParse<WrapperFullMdm.Enums.ObjectType>(nameof(StoredCondition), out var thisType))
            {
                Identifier = new ApiObjectIdentifier(thisType, WrapperStoredCondition.ObjectId);
            }

        }
        public string Name
        {
            get => WrapperStoredCondition.Name;
            set => WrapperStoredCondition.Name = value;
        }
        /// <summary>
        /// The factory result is cast with as, so a created object that is not an IUserOptions
        /// yields null rather than an exception.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public WrapperFullMdm.Interfaces.IUserOptions UserOptions => _factory.Create(WrapperStoredCondition.UserOptions) as WrapperFullMdm.Interfaces.IUserOptions;

        public WrapperFullMdm.Interfaces.ICondition Condition
        {
            get => _factory.Create(WrapperStoredCondition.Condition) as ICondition;
            // A null condition clears the wrapped condition; otherwise its underlying
            // WrapperCondition is stored.
            set => WrapperStoredCondition.Condition = value?.WrapperCondition;
        }

        /// <summary>
        /// These hide base-class members of the same name, so calls made through a base-class
        /// reference still reach the base versions.
        /// </summary>
        public new WrapperCommon.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperStoredCondition;
        public new WrapperCommon.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperStoredCondition;
        public new WrapperCommon.IDeleteable WrapperDeleteableApiObject => WrapperStoredCondition;

        public override WrapperFullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperStoredCondition.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperStoredCondition.WriteAccess;

        public void Delete() => WrapperStoredCondition.Delete();

        public override bool WrapperIsAlive() => WrapperStoredCondition?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperStoredCondition?.SignAllDerived();
        }

        public WrapperProperties.Search.IStoredCondition WrapperStoredCondition { get; }

        public IPropertyOwnerScope OwnerScope
        {
            // A direct cast is used, so a factory result that is not an IPropertyOwnerScope throws
            // InvalidCastException.
            get => (IPropertyOwnerScope)Registry.Factory.Create(WrapperStoredCondition.OwnerScope);
            // The value must be non-null and its WrapperPropertyOwnerScope must be an IOwnerScope;
            // otherwise the dereference or the cast throws.
            set => WrapperStoredCondition.OwnerScope = (WrapperProperties.Scopes.IOwnerScope)value.WrapperPropertyOwnerScope;
        }
    }
}
