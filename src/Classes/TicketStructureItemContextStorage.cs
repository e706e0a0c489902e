/*
 * Exposes an inner ticket structure-item context storage object through the FullMdm API by
 * delegating every member to it. Plain values such as IsRoot, IsOverriden and
 * CanEditBusinessProcess are read and written straight through to the inner object. Object-valued
 * members are handed to the factory and cast to the matching API interface. The constructor must
 * run first: it stores the inner object, subscribes to it and, when the type name parses as an
 * ObjectType, builds the identifier from the inner object's id.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class TicketStructureItemContextStorage : ApiObject, ITicketStructureItemContextStorage
    {
        /// <summary>
        /// Turns each inner model object returned by the storage into its API wrapper; shared by
        /// every object-valued getter and by CreateApprovementStage.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Built on the first read of ApprovementStages and reused afterwards, so every later read
        /// returns the same wrapping collection.
        /// </summary>
        private ICollectionWrappingMember<IApprovementStage> _approvementStagesMember;

        public TicketStructureItemContextStorage(Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage wrapperTicketStructureItemContextStorage, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            :
            base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned before the subscription and the identifier are set up, because both of them
            // read this property.
            WrapperTicketStructureItemContextStorage = wrapperTicketStructureItemContextStorage;
            _factory = factory;

            // Подписываемся на изменения интерфейсного объекта, чтобы прокидывать события подписчикам вертки
            MainPropertySubscriber.SubscribeTo(WrapperTicketStructureItemContextStorage, new SubscriptionInfo(SubscriptionPriority.VeryHigh), SubscriptionMode.SuspendExecution);

            // The parse goes by member name; if ObjectType has no member with this name,
            // Identifier is not set by this constructor.
            if (Enum.TryParse("TicketStructureItemContextStorage", out ObjectType objectType))
            {
                Identifier =
                    new ApiObjectIdentifier(
                        objectType,
                        wrapperTicketStructureItemContextStorage.ObjectId);
            }
        }

        public IStructureItem StructureItem
        {
            get
            {
                // A new factory call runs on every read, and the as cast yields null when the
                // factory result does not implement IStructureItem.
                return _factory.Create(WrapperTicketStructureItemContextStorage.StructureItem) as IStructureItem;
            }
        }

        public IStructureItem InheritedFrom
        {
            get
            {
                return _factory.Create(WrapperTicketStructureItemContextStorage.InheritedFrom) as IStructureItem;
            }
        }

        public bool IsRoot
        {
            get { return WrapperTicketStructureItemContextStorage.IsRoot; }
        }

        public bool IsOverriden
        {
            get { return WrapperTicketStructureItemContextStorage.IsOverriden; }
            set { WrapperTicketStructureItemContextStorage.IsOverriden = value; }
        }

        public IAccountableSecurityElementsContainer Container
        {
            get
            {
                return _factory.Create(WrapperTicketStructureItemContextStorage.Container) as IAccountableSecurityElementsContainer;
            }
        }

        public IModelCollection<IApprovementStage> ApprovementStages
        {
            get
            {
                // The ??= assignment builds the member only once, from the inner collection, with
                // this object as owner and the property name; later reads only return its
                // Collection.
                return (_approvementStagesMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage, IApprovementStage>(WrapperTicketStructureItemContextStorage.ApprovementStages, this, "ApprovementStages")).Collection;
            }
        }

        public bool CanEditBusinessProcess
        {
            get { return WrapperTicketStructureItemContextStorage.CanEditBusinessProcess; }
            set { WrapperTicketStructureItemContextStorage.CanEditBusinessProcess = value; }
        }

        public Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage WrapperTicketStructureItemContextStorage { get; }

        #region IAccountableSecurityElementsContainerOwner
        /// <summary>
        /// Returns the same inner storage object, viewed as the container owner.
        /// </summary>
        public Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainerOwner WrapperAccountableSecurityElementsContainerOwner
        {
            get { return WrapperTicketStructureItemContextStorage; }
        }
        #endregion

        public override bool WrapperWriteAccess
        {
            // The explicit cast throws InvalidCastException if the inner object does not implement
            // IStoreable.
            get { return ((IStoreable)WrapperTicketStructureItemContextStorage).WriteAccess; }
        }

        public IApprovementStage CreateApprovementStage(string name)
        {
            // The stage is created in the inner model first, and only then wrapped for the caller
            // by the factory.
            var storageApprovementStage = WrapperTicketStructureItemContextStorage.CreateApprovementStage(name);

            return _factory.Create(storageApprovementStage) as IApprovementStage;
        }

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the inner object is signed; the ?. skips the inner call
            // when no inner object was given.
            base.WrapperSignAllDerived();

            WrapperTicketStructureItemContextStorage?.SignAllDerived();
        }
    }
}
