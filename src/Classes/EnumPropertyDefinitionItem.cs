/*
 * Adapts one item from an enum property definition's item list, held by a lower layer, to this
 * layer's API model. The constructor stores the wrapped item, subscribes to it and derives the API
 * identifier from the class name. Storage type, write access, liveness and signing all read from
 * or forward to that wrapped item, so this object holds no state of its own beyond the wrapper and
 * factory references.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrappedModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Stored;
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Common.SpecificationsGeneration;
using Welletec.Polynom.Engine.Common.Types;
using Welletec.Polynom.Engine.Concurrency;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.StorageService.Searching;
using Welletec.Polynom.StorageService.Operations;
using Welletec.Polynom.Api.Service.Searching;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Api.Exceptions;
using Welletec.Polynom.Common.Serialization;
using Welletec.Polynom.Common.Subscriptions;
using WrappedRowProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using WrappedSimpleRow = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;
using WrappedEnum = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Storage.Model;
using Welletec.Polynom.Wrapper.Tickets.Model;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EnumPropertyDefinitionItem : SimpleRowPropertyDefinitionItem, IEnumPropertyDefinitionItem
    {
        private readonly IFullMdmFactory _factory;

        public EnumPropertyDefinitionItem(WrappedEnum.IEnumPropertyDefinitionItem wrapperEnumPropertyDefinitionItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperEnumPropertyDefinitionItem, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumPropertyDefinitionItem = wrapperEnumPropertyDefinitionItem;
            _factory = factory;

            // Subscribing hooks the wrapped item into MainPropertySubscriber at normal priority in
            // the default mode, as the definition and value adapters also do.
            MainPropertySubscriber.SubscribeTo(WrapperEnumPropertyDefinitionItem, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);

            // Only an ObjectType member with this class's exact name sets Identifier; a failed
            // parse leaves it unassigned here.
            if (Enum.TryParse(nameof(EnumPropertyDefinitionItem), out ObjectType enumValue))
            {
                Identifier = new ApiObjectIdentifier(enumValue, WrapperEnumPropertyDefinitionItem.ObjectId);
            }
        }

        public WrappedEnum.IEnumPropertyDefinitionItem WrapperEnumPropertyDefinitionItem { get; }
        /// <summary>
        /// These properties return the one wrapped item, typed as each lower-layer interface it
        /// implements.
        /// </summary>
        public WrappedSimpleRow.ISimpleRowPropertyDefinitionItem WrapperSimpleRowPropertyDefinitionItem => WrapperEnumPropertyDefinitionItem;
        public WrappedRowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperEnumPropertyDefinitionItem;
        public IDeleteable WrapperDeleteableApiObject => WrapperEnumPropertyDefinitionItem;
        public WrappedModel.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumPropertyDefinitionItem;

        #region ISimpleRowPropertyDefinitionItem

        /// <summary>
        /// The wrapped item's storage type is converted to this layer's ObjectStorageType on every
        /// read, not cached.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperEnumPropertyDefinitionItem.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperEnumPropertyDefinitionItem.WriteAccess;

        #endregion

        #region IAbleToDie

        /// <summary>
        /// A null wrapped item is reported as not alive rather than throwing.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperEnumPropertyDefinitionItem?.IsAlive ?? false;
        }

        #endregion

        #region IModelObject

        /// <summary>
        /// Base signing runs first; the wrapped item then signs its own derived objects, and it is
        /// skipped when null.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperEnumPropertyDefinitionItem?.SignAllDerived();
        }

        #endregion
    }
}
