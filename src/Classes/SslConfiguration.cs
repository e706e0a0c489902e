/*
 * Exposes an SSL configuration from the security layer as an API object. Each public property
 * reads from or writes straight into the wrapped configuration, so this class keeps no copy of the
 * values. The constructor stores the wrapped object, subscribes the main property subscriber to it
 * and builds the identifier from its ObjectId. Liveness checks and derived-signing calls are
 * forwarded to the same wrapped object.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using WrapperFullMdm = Welletec.Polynom.Wrapper.FullMdm;
using WrapperSecurity = Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using WrapperCommon = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using EngineCommon = Welletec.Polynom.Engine.Common.Interfaces;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Extensions;
    using Extensions.Manual;
    using FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal sealed class SslConfiguration : ApiObject, ISslConfiguration
    {
        private readonly IFullMdmFactory _factory;

        public SslConfiguration(WrapperSecurity.ISslConfiguration wrapperSslConfiguration,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperSslConfiguration = wrapperSslConfiguration;
            _factory = factory;
            // Registers the wrapped configuration with the main property subscriber at normal
            // priority. The wrapped object must be non-null at this point, since this call and the
            // identifier below both dereference it.
            MainPropertySubscriber.SubscribeTo(WrapperSslConfiguration, new SubscriptionInfo(SubscriptionPriority.Normal));

            // The class name is parsed into the ObjectType enum by member name, case-sensitively
            // by default. If the enum has no SslConfiguration member, TryParse returns false and
            // this constructor leaves Identifier unassigned.
            if (Enum.TryParse<FullMdm.Enums.ObjectType>(nameof(SslConfiguration), out var thisType))
            {
                Identifier = new ApiObjectIdentifier(thisType, WrapperSslConfiguration.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string CertificatePath
        {
            get => WrapperSslConfiguration.CertificatePath;
            set => WrapperSslConfiguration.CertificatePath = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string CertificatePassphrase
        {
            get => WrapperSslConfiguration.CertificatePassphrase;
            set => WrapperSslConfiguration.CertificatePassphrase = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string ServerName
        {
            get => WrapperSslConfiguration.ServerName;
            set => WrapperSslConfiguration.ServerName = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IgnoreRemoteCertificateChainErrors
        {
            get => WrapperSslConfiguration.IgnoreRemoteCertificateChainErrors;
            set => WrapperSslConfiguration.IgnoreRemoteCertificateChainErrors = value;
        }

        public WrapperSecurity.ISslConfiguration WrapperSslConfiguration { get; }

        public override FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperSslConfiguration.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperSslConfiguration.WriteAccess;

        /// <summary>
        /// The null-conditional access makes a missing wrapped object report false instead of
        /// throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperSslConfiguration?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            // The base part is signed first and the wrapped configuration second; with no wrapped
            // object, only the base part runs.
            base.WrapperSignAllDerived();
            WrapperSslConfiguration?.SignAllDerived();
        }
    }
}
