/*
 * Wraps a broker configuration object from the security model and exposes it as a model object.
 * VirtualHost and UseSsl pass reads and writes straight through to the wrapped object, while
 * SslConfiguration is rebuilt through the factory on every read. The constructor stores the
 * wrapped object, subscribes the main property subscriber to it, and sets an identifier from this
 * class's name. Liveness, storage type, write access, connection checks and derived-signing all
 * delegate to the wrapped object.
 */
using System;
using Welletec.Polynom.Common.Dates;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Event;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.AccessControl;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Visibility;
using Welletec.Polynom.Wrapper.Security;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.RecycleBin;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal sealed class RabbitMqConfiguration : BrokerConfiguration, IRabbitMqConfiguration
    {
        /// <summary>
        /// Used only by SslConfiguration to turn the wrapped SSL configuration into a model-level
        /// object.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        #region constructors

        public RabbitMqConfiguration(Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration wrapperRabbitMqConfiguration, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperRabbitMqConfiguration, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Assigned first because the subscription and the identifier below both read this
            // property.
            WrapperRabbitMqConfiguration = wrapperRabbitMqConfiguration;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperRabbitMqConfiguration);
            // The class name is looked up as an ObjectType member, so Identifier is set here only
            // if ObjectType has a member spelled exactly "RabbitMqConfiguration"; otherwise it
            // keeps whatever the base constructor left.
            if (Enum.TryParse(nameof(RabbitMqConfiguration), out ObjectType objectType))
            {
            Identifier = new ApiObjectIdentifier(objectType, WrapperRabbitMqConfiguration.ObjectId);
            }
        }

        #endregion

        #region instance Properties

        [MetaMemberType(MemberTypes.Attribute)]
        public string VirtualHost
        {
            get => WrapperRabbitMqConfiguration.VirtualHost;
            set => WrapperRabbitMqConfiguration.VirtualHost = value;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool UseSsl
        {
            get => WrapperRabbitMqConfiguration.UseSsl;
            set => WrapperRabbitMqConfiguration.UseSsl = value;
        }

        /// <summary>
        /// The factory is called again on each read, and the "as" cast yields null if the factory
        /// returns something that is not an ISslConfiguration.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ISslConfiguration SslConfiguration => _factory.Create(WrapperRabbitMqConfiguration.SslConfiguration) as ISslConfiguration;

        #endregion


        #region Wrapping External AP Core implementation

        #region instance Properties

        public Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration WrapperRabbitMqConfiguration { get; }

        /// <summary>
        /// Returns the same wrapped object typed as its broker interface, so no second field is
        /// held.
        /// </summary>
        public Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IBrokerConfiguration WrapperBrokerConfiguration => WrapperRabbitMqConfiguration;

        public override ObjectStorageType WrapperStorageType => WrapperRabbitMqConfiguration.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperRabbitMqConfiguration.WriteAccess;

        /// <summary>
        /// Delegates directly to the wrapped object and is tagged with the Unsafe operation option.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public bool CheckConnection() => WrapperRabbitMqConfiguration.CheckConnection();

        #endregion

        #region instance Methods

        public override bool WrapperIsAlive()
        {
            // A null wrapped object counts as not alive instead of throwing.
            return WrapperRabbitMqConfiguration?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class signs first, then the wrapped object.
            base.WrapperSignAllDerived();
            WrapperRabbitMqConfiguration?.SignAllDerived();
        }


        #endregion

        #endregion
    }
}
