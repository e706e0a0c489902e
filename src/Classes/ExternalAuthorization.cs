/*
 * Exposes an external authorization from the security model through the FullMdm API. Usage and Url
 * can be read and written. LastTimestamp and SyncProcessState are read-only, and
 * BrokerConfiguration is wrapped through the factory on each read. The constructor stores the
 * wrapper, subscribes MainPropertySubscriber to it and sets the identifier. The override members
 * report storage type, write access and liveness from the same wrapper.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal sealed class ExternalAuthorization : Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IExternalAuthorization, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Only BrokerConfiguration uses it, to wrap the related configuration object.
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;

        public ExternalAuthorization(Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization wrapperExternalAuthorization, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            this.WrapperExternalAuthorization = wrapperExternalAuthorization;
            _factory = factory;
            Welletec.Polynom.Common.Subscriptions.SubscriberExtensions.SubscribeTo(
                this.MainPropertySubscriber,
                this.WrapperExternalAuthorization,
                new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectTypeValue;
            // Identifier is set only if ObjectType has a member named ExternalAuthorization.
            if (Enum.TryParse("ExternalAuthorization", out objectTypeValue))
            {
                this.Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(objectTypeValue, this.WrapperExternalAuthorization.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool Usage
        {
            get { return this.WrapperExternalAuthorization.Usage; }
            // Setters write straight to the wrapped object, with no check or change notification
            // in this class.
            set { this.WrapperExternalAuthorization.Usage = value; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public System.DateTime LastTimestamp
        {
            get { return this.WrapperExternalAuthorization.LastTimestamp; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool SyncProcessState
        {
            get { return this.WrapperExternalAuthorization.SyncProcessState; }
        }

        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBrokerConfiguration BrokerConfiguration
        {
            // Cast with as, so a factory result that is not an IBrokerConfiguration comes back as
            // null.
            get { return _factory.Create(this.WrapperExternalAuthorization.BrokerConfiguration) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBrokerConfiguration; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string Url
        {
            get { return this.WrapperExternalAuthorization.Url; }
            set { this.WrapperExternalAuthorization.Url = value; }
        }

        public Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization WrapperExternalAuthorization { get; }

        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType
        {
            // The storage type is read through IStoreable and translated to the FullMdm enum by
            // EnumConverter.
            get { return EnumConverter.ToObjectStorageType(((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperExternalAuthorization).StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperExternalAuthorization).WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapper makes ?. yield null, which ?? turns into false.
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)this.WrapperExternalAuthorization)?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base derived values are signed first, then the wrapped object's; a null wrapper is
            // skipped.
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)this.WrapperExternalAuthorization)?.SignAllDerived();
        }
    }
}
