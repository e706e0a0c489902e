/*
 * Wraps a wrapper-layer reference right as IReferenceRight. The constructor stores the wrapped
 * right, subscribes the main property subscriber to it and sets an identifier. The remaining
 * members forward to the wrapped right, and Subject is rebuilt through the factory on each read.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperPropertiesModel = Welletec.Polynom.Wrapper.Properties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ReferenceRight : ApiObject, IReferenceRight
    {
        private readonly IFullMdmFactory _factory;

        public ReferenceRight
        (
            WrapperPropertiesModel.Extensions.Model.Catalogization.Security.IReferenceRight wrapperReferenceRight,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
        ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperReferenceRight = wrapperReferenceRight;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperReferenceRight, new SubscriptionInfo(SubscriptionPriority.Normal));
            // The identifier is assigned only if ObjectType has a member named "ReferenceRight".
            if (Enum.TryParse<ObjectType>(nameof(ReferenceRight), out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperReferenceRight.ObjectId);
            }
        }

        /// <summary>
        /// The as cast yields null when the factory's object is not an ISecurityAccessSubject.
        /// </summary>
        public ISecurityAccessSubject Subject => _factory.Create(WrapperReferenceRight.Subject) as ISecurityAccessSubject;

        public WrapperPropertiesModel.Extensions.Model.Catalogization.Security.IReferenceRight WrapperReferenceRight { get; }

        public override ObjectStorageType WrapperStorageType => WrapperReferenceRight.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperReferenceRight.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // Returns false rather than throwing when no wrapped right is held.
            return WrapperReferenceRight?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class is signed before the wrapped right.
            base.WrapperSignAllDerived();
            WrapperReferenceRight?.SignAllDerived();
        }
    }
}
