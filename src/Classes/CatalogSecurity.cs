/*
 * Wraps a catalog security object and exposes it as ICatalogSecurity. The constructor stores the
 * wrapped object, subscribes the main property subscriber to it and sets Identifier. Adding and
 * removing rights do not change anything here directly. Each returns an async operation built by
 * Registry.AsyncOperationRegistry from this wrapper and the given subject.
 */
#nullable enable

using System.Runtime.CompilerServices;
using System;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using ISystemComponentModelINotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using IIFullMdmObjectIdMapper = Welletec.Polynom.Wrapper.FullMdm.IObjectIdMapper;
using IIApiObject = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class CatalogSecurity : StructureSecurity, ICatalogSecurity
    {
        /// <summary>
        /// Stored in the constructor but not read by any member in this class.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity WrapperCatalogSecurity { get; }

        /// <summary>
        /// The same object as WrapperCatalogSecurity, seen through its IStructureSecurity
        /// interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureSecurity WrapperStructureSecurity => WrapperCatalogSecurity;

        public override bool WrapperWriteAccess => WrapperCatalogSecurity.WriteAccess;

        /// <summary>
        /// The wrapped object is assigned before the subscription and Identifier steps, which both
        /// read it. Identifier is set only when "CatalogSecurity" parses as an ObjectType.
        /// </summary>
        public CatalogSecurity(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity wrapperCatalogSecurity, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IIFullMdmObjectIdMapper objectIdMapper) :
            base(wrapperCatalogSecurity, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperCatalogSecurity = wrapperCatalogSecurity;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperCatalogSecurity, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);
            if (Enum.TryParse<Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType>("CatalogSecurity", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperCatalogSecurity.ObjectId);
            }
        }

        /// <summary>
        /// Hands this wrapper and the subject to the registry, which builds the removal operation.
        /// </summary>
        public IAsyncOperation RemoveRightAsync(ISecurityAccessSubject subject)
        {
            return Registry.AsyncOperationRegistry.CreateRemoveCatalogRightAsyncOperation(this, subject);
        }

        /// <summary>
        /// The returned operation is typed to yield the IStructureRight that is added.
        /// </summary>
        public IAsyncOperation<IStructureRight> AddRightAsync(ISecurityAccessSubject subject)
        {
            return Registry.AsyncOperationRegistry.CreateAddCatalogRightAsyncOperation(this, subject);
        }
    }
}
