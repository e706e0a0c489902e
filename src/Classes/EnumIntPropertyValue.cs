/*
 * Adapts a lower-layer enum-int property value to this layer's API object model. The constructor
 * keeps the wrapped value, subscribes to it and sets the API identifier from the class name. Every
 * other member reads through to that wrapped value or forwards to it. Value is rebuilt through the
 * registry's factory on each read, so it reflects the wrapped value at that moment rather than a
 * copy taken at construction.
 */
using System;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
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
using Welletec.Polynom.Wrapper.Properties;
using WrappedInt = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using WrappedWithDescription = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using WrappedOwnership = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Storage.Model;
using Welletec.Polynom.Wrapper.Tickets.Model;
using IEnumWithDescriptionItem = Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class EnumIntPropertyValue : EnumWithDescriptionPropertyValue, IEnumIntPropertyValue, IEquatable<EnumIntPropertyValue>
    {
        private readonly IFullMdmFactory _factory;

        public EnumIntPropertyValue(WrappedInt.IEnumIntPropertyValue wrapperEnumIntPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperEnumIntPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumIntPropertyValue = wrapperEnumIntPropertyValue;
            _factory = factory;

            // The wrapped value is registered with MainPropertySubscriber at normal priority in
            // the default mode, in the same way the definition and item adapters register theirs.
            MainPropertySubscriber.SubscribeTo(WrapperEnumIntPropertyValue, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);

            // The ObjectType member is found by this class's exact name. If ObjectType has no
            // member with that name, TryParse returns false and Identifier is not assigned here.
            if (Enum.TryParse(nameof(EnumIntPropertyValue), out ObjectType enumValue))
            {
                Identifier = new ApiObjectIdentifier(enumValue, WrapperEnumIntPropertyValue.ObjectId);
            }
        }

        public WrappedInt.IEnumIntPropertyValue WrapperEnumIntPropertyValue { get; }
        /// <summary>
        /// These properties hand out the same wrapped object, typed as each lower-layer interface
        /// it implements, so callers that know only a base interface still reach it.
        /// </summary>
        public WrappedWithDescription.IEnumWithDescriptionPropertyValue WrapperEnumWithDescriptionPropertyValue => WrapperEnumIntPropertyValue;
        public WrappedOwnership.IPropertyValue WrapperPropertyValue => WrapperEnumIntPropertyValue;
        
        #region ISimpleRowPropertyValue

        public override ObjectStorageType WrapperStorageType => WrapperEnumIntPropertyValue.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperEnumIntPropertyValue.WriteAccess;

        /// <summary>
        /// Equality is delegated to the wrapped values: two adapters are equal when their wrapped
        /// objects are. A null other passes null to the wrapped Equals.
        /// </summary>
        public bool Equals(EnumIntPropertyValue? other)
        {
            return WrapperEnumIntPropertyValue.Equals(other?.WrapperEnumIntPropertyValue);
        }
        #endregion

        #region IAbleToDie

        /// <summary>
        /// A missing wrapped value counts as not alive, so false is returned instead of throwing.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperEnumIntPropertyValue?.IsAlive ?? false;
        }

        #endregion

        #region IModelObject

        /// <summary>
        /// Base signing runs first, then the wrapped value signs its own derived objects; a null
        /// wrapped value is skipped.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperEnumIntPropertyValue?.SignAllDerived();
        }

        #endregion

        #region IEnumIntPropertyValue

        /// <summary>
        /// Nothing is cached: each read asks the registry's factory for an item built from the
        /// wrapped value's current Value.
        /// </summary>
        public IEnumIntItem Value => Registry.Factory.CreateEnumIntItem(WrapperEnumIntPropertyValue.Value);

        /// <summary>
        /// The explicit interface members forward to the public Value and Item, so each interface
        /// view returns what the class's own members return.
        /// </summary>
        Welletec.Polynom.Common.Values.EnumWithDescription.Int.IEnumIntItem IEnumIntPropertyValueData.Value => Value;

        #endregion

        #region IEnumWithDescriptionPropertyValue

        IEnumWithDescriptionItem IEnumWithDescriptionValue.Item => Item;

        #endregion
    }
}
