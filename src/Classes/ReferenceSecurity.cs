/*
 * Exposes one reference-security record from the properties wrapper layer as an API object,
 * forwarding reads, liveness and derived-value signing to the wrapped IWrapperReferenceSecurity.
 * The constructor subscribes the main property subscriber to the wrapper and attaches a member
 * subscriber to the wrapper reference's Data. Rights changes seen there raise a property-changed
 * notification for CurrentUserCanEditReferenceStructure. Rights is built through the factory on
 * first read and reused afterwards, while adding and removing rights are handed to the registry's
 * async operation registry.
 */
using System;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security;
using IReferenceRight = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IReferenceRight;
using IReferenceSecurity = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IReferenceSecurity;
using IWrapperReferenceSecurity = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity;
using IWrapperReferenceRight = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceRight;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ReferenceSecurity : ApiObject, IReferenceSecurity
    {
        private readonly IFullMdmFactory _factory;
        private ICollectionWrappingMember<IReferenceRight> _rightsMember;
        /// <summary>
        /// Turns events from the wrapper reference's Data into a change notification for
        /// CurrentUserCanEditReferenceStructure; kept as a field because the event condition defers
        /// to its MemberEventCondition.
        /// </summary>
        private readonly MemberEventHandler _catalogsMemberSubscriber;
    
        public ReferenceSecurity(IWrapperReferenceSecurity wrapperReferenceSecurity, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperReferenceSecurity = wrapperReferenceSecurity;
            _factory = factory;
         
            MainPropertySubscriber.SubscribeTo(WrapperReferenceSecurity, new SubscriptionInfo());
    
            // If ObjectType has no member with this name, TryParse returns false and no Identifier
            // is assigned here.
            if (Enum.TryParse("ReferenceSecurity", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperReferenceSecurity.ObjectId);
            }
    
            _catalogsMemberSubscriber = new MemberEventHandler(SubscriptionsManager, new SubscriptionInfo(),  CatalogsMemberSubscriberEventHandler)
            {
                EventCondition = CatalogsMemberSubscriberEventHandlerCondition,
            };
            // Publishers are attached only after the handler is stored in
            // _catalogsMemberSubscriber, which the event condition reads.
            _catalogsMemberSubscriber.SetPublishers(new[]
            {
                WrapperReferenceSecurity.Reference.Data,
            }, SubscriptionMode.Normal);
        }
    
        /// <summary>
        /// The collection member is created on first access and cached in _rightsMember, so later
        /// reads return the collection of that same member.
        /// </summary>
        public IModelCollection<IReferenceRight> Rights => (_rightsMember ??= _factory.CreateCollectionMember<IWrapperReferenceRight, IReferenceRight>(WrapperReferenceSecurity.Rights, this, nameof(Rights))).Collection;
    
        [MetaMemberType(MemberTypes.Role)]
        public IReference Reference => _factory.Create(WrapperReferenceSecurity.Reference) as IReference;
    
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool CurrentUserCanEditReferenceStructure => WrapperReferenceSecurity.CurrentUserCanEditReferenceStructure;
    
        public IWrapperReferenceSecurity WrapperReferenceSecurity { get; }
    
        public override ObjectStorageType WrapperStorageType => WrapperReferenceSecurity.StorageType.ToObjectStorageType();
    
        public override bool WrapperWriteAccess => WrapperReferenceSecurity.WriteAccess;
    
        /// <summary>
        /// Reports not alive when the wrapper is null rather than throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperReferenceSecurity?.IsAlive ?? false;
    
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperReferenceSecurity?.SignAllDerived();
        }
    
        private bool CatalogsMemberSubscriberEventHandlerCondition(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event anEvent)
        {
            // Any RightChangedEvent passes regardless of the member filter; every other event goes
            // to the handler's default member condition.
            if (anEvent is RightChangedEvent) return true;
    
            return _catalogsMemberSubscriber.MemberEventCondition(publisher, subscriber, info, anEvent);
        }
    
        private void CatalogsMemberSubscriberEventHandler(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event @event)
        {
            // The event is not inspected: each event that passes the condition raises the same
            // notification, and the getter then reads the current value from the wrapper.
            OnPropertyChanged(nameof(CurrentUserCanEditReferenceStructure));
        }
    
        public IAsyncOperation<IReferenceRight> AddRightAsync(ISecurityAccessSubject subject)
        {
            // Nothing is added here; the method only returns the operation the async operation
            // registry creates for this object and subject.
            return Registry.AsyncOperationRegistry.CreateAddReferenceRightAsyncOperation(this, subject);
        }
    
        public IAsyncOperation RemoveRightAsync(ISecurityAccessSubject subject)
        {
            return Registry.AsyncOperationRegistry.RemoveAddReferenceRightAsyncOperation(this, subject);
        }
    }
}
