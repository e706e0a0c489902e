/*
 * Wraps a serial-numbers storage model as an API object exposing four integer numbers: group,
 * catalog, reference and vault. Each getter reads its value straight from the wrapped object,
 * while each setter goes through the wrapped object's SerialNumberOwner, naming the number with a
 * SerialNumberFlags value. Liveness and derived-value signing are forwarded to the wrapped object.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    // ReSharper disable once RedundantUsingDirective; Нужно для корректного формирования XML-описаний.
    using System;
    using System.Drawing.Design;

    using Welletec.Polynom.Api.Service;
    using Welletec.Polynom.Api.Service.Extensions;
    using Welletec.Polynom.Common;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Engine.Common;
    using Welletec.Polynom.Engine.Common.Interfaces;
    using Welletec.Polynom.Engine.Concurrency.Diagnostics;
    using Welletec.Polynom.Engine.Concurrency.Interfaces;
    using Welletec.Polynom.Engine.Core;
    using Welletec.Polynom.Engine.Core.Entity;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
    using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
    using ISerialNumbers = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISerialNumbers;

    /// <summary>
    /// Storage type, write access, liveness and signing all defer to WrapperSerialNumbers.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SerialNumbers : ApiObject, ISerialNumbers
    {
        // Поля
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Сылка на базовое представление хранилища серийных номеров.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers WrapperSerialNumbers { get; }

        /// <inheritdoc />
        public override ObjectStorageType WrapperStorageType => WrapperSerialNumbers.StorageType.ToObjectStorageType();

        /// <summary>
        /// Taken from the wrapped object on each read rather than stored.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSerialNumbers.WriteAccess;

        /// <summary>
        /// WrapperSerialNumbers is assigned before the subscription and identifier lines, which
        /// both read it.
        /// </summary>
        public SerialNumbers(Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers wrapperSerialNumbers, IFullMdmFactory factory,
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperSerialNumbers = wrapperSerialNumbers;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperSerialNumbers);
            // Identifier is assigned only if ObjectType has a member named SerialNumbers;
            // otherwise it is left unchanged.
            if (Enum.TryParse("SerialNumbers", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperSerialNumbers.ObjectId);
        }

        /// <inheritdoc />
        public override bool WrapperIsAlive() => WrapperSerialNumbers?.IsAlive ?? false;

        /// <inheritdoc />
        public override void WrapperSignAllDerived()
        {
            // Base signing runs first, then the wrapped object's; a null wrapped object is skipped
            // by ?., just as WrapperIsAlive then reports false.
            base.WrapperSignAllDerived();
            WrapperSerialNumbers?.SignAllDerived();
        }

        /// <summary>
        /// Reading and writing take different paths: the getter reads GroupNumber from the wrapped
        /// object, while the setter asks its SerialNumberOwner to set the number chosen by
        /// SerialNumberFlags.ModGroup, so a later read comes from the wrapped object, not from the
        /// value passed.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int GroupNumber
        {
            get => WrapperSerialNumbers.GroupNumber;
            set => WrapperSerialNumbers.SerialNumberOwner.SetSerialNumber(SerialNumberFlags.ModGroup, value);
        }
        
        /// <summary>
        /// Same split as GroupNumber, with SerialNumberFlags.ModCatalog choosing the number.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int CatalogNumber
        {
            get => WrapperSerialNumbers.CatalogNumber;
            set => WrapperSerialNumbers.SerialNumberOwner.SetSerialNumber(SerialNumberFlags.ModCatalog, value);
        }
        
        /// <summary>
        /// Same split as GroupNumber, with SerialNumberFlags.ModReference choosing the number.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int ReferenceNumber
        {
            get => WrapperSerialNumbers.ReferenceNumber;
            set => WrapperSerialNumbers.SerialNumberOwner.SetSerialNumber(SerialNumberFlags.ModReference, value);
        }
        
        /// <summary>
        /// Same split as GroupNumber, with SerialNumberFlags.ModVault choosing the number.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int VaultNumber
        {
            get => WrapperSerialNumbers.VaultNumber;
            set => WrapperSerialNumbers.SerialNumberOwner.SetSerialNumber(SerialNumberFlags.ModVault, value);
        }
    }
}
