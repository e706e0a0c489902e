/*
 * Adapts a lower-layer enum property definition and its list of items to this layer's API model.
 * It also turns enum values into the data objects used to store and assign them. Items are wrapped
 * lazily in one collection member that is then reused, and AddItem adds to the wrapped definition
 * before wrapping the result through the factory. Assignment goes from a string to property value
 * data via CreateEnumPropertyValueData, then through the base AssignPropertyValue. The deserialize
 * hook builds its data by the same route.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrappedModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrappedCodification = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using WrappedCatalogization = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using WrappedPresentation = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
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
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Searching;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Api.Exceptions;
using Welletec.Polynom.Common.Serialization;
using Welletec.Polynom.Common.Subscriptions;
using WrappedRowProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using WrappedSimpleRow = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;
using WrappedEnum = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using WrappedOwnership = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using WrappedPropertyDefinitions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Storage.Model;
using Welletec.Polynom.Wrapper.Tickets.Model;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EnumPropertyDefinition : SimpleRowPropertyDefinition, IEnumPropertyDefinition
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until Items is first read; afterwards it holds the single collection member that
        /// Items reuses.
        /// </summary>
        private ICollectionWrappingMember<IEnumPropertyDefinitionItem>? _itemsMember;

        public EnumPropertyDefinition(WrappedEnum.IEnumPropertyDefinition wrapperEnumPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperEnumPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumPropertyDefinition = wrapperEnumPropertyDefinition;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperEnumPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);

            // Identifier is set only when ObjectType has a member named exactly after this class.
            // Otherwise TryParse returns false and Identifier is not assigned here.
            if (Enum.TryParse(nameof(EnumPropertyDefinition), out ObjectType enumValue))
            {
                Identifier = new ApiObjectIdentifier(enumValue, WrapperEnumPropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// The ??= builds the member on the first read only, so later reads return the same
        /// Collection instead of wrapping WrapperEnumPropertyDefinition.Items again. The member is
        /// created with this definition passed in and under the name Items.
        /// </summary>
        public IModelCollection<IEnumPropertyDefinitionItem> Items => (_itemsMember ??= _factory.CreateCollectionMember<WrappedEnum.IEnumPropertyDefinitionItem, IEnumPropertyDefinitionItem>(WrapperEnumPropertyDefinition.Items, this, nameof(Items))).Collection;

        public WrappedEnum.IEnumPropertyDefinition WrapperEnumPropertyDefinition { get; }
        /// <summary>
        /// Each of these properties returns the one wrapped definition, typed as one of the
        /// lower-layer interfaces it implements.
        /// </summary>
        public WrappedSimpleRow.ISimpleRowPropertyDefinition WrapperSimpleRowPropertyDefinition => WrapperEnumPropertyDefinition;
        public WrappedRowProperties.IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperEnumPropertyDefinition;
        public WrappedPropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperEnumPropertyDefinition;
        public IDeleteable WrapperDeleteableApiObject => WrapperEnumPropertyDefinition;
        public WrappedCodification.ICodeableApiObject WrapperCodeableApiObject => WrapperEnumPropertyDefinition;
        public WrappedCodification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperEnumPropertyDefinition;
        public WrappedCatalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperEnumPropertyDefinition;
        public WrappedOwnership.IPropertyQualifier WrapperPropertyQualifier => WrapperEnumPropertyDefinition;
        public WrappedModel.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumPropertyDefinition;
        public WrappedPresentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperEnumPropertyDefinition;
        public WrappedPresentation.IAbleToHaveName WrapperAbleToHaveName => WrapperEnumPropertyDefinition;
        public WrappedPresentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperEnumPropertyDefinition;
        
        #region ISimpleRowPropertyDefinition

        public override ObjectStorageType WrapperStorageType => WrapperEnumPropertyDefinition.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperEnumPropertyDefinition.WriteAccess;

        /// <summary>
        /// The wrapped definition creates the item first and the factory then wraps it. The as cast
        /// yields null if the factory's result is not an IEnumPropertyDefinitionItem.
        /// </summary>
        public IEnumPropertyDefinitionItem AddItem(string item)
        {
            var method = WrapperEnumPropertyDefinition.AddItem(item);
            return _factory.Create(method) as IEnumPropertyDefinitionItem;
        }
        #endregion

        #region IAbleToDie

        public override bool WrapperIsAlive()
        {
            // A null wrapped definition reads as not alive rather than throwing.
            return WrapperEnumPropertyDefinition?.IsAlive ?? false;
        }

        #endregion

        #region IModelObject

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the wrapped definition signs its own derived objects; a
            // null wrapped definition is skipped.
            base.WrapperSignAllDerived();
            WrapperEnumPropertyDefinition?.SignAllDerived();
        }

        #endregion

        #region Undefined

        
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

        #endregion

        /// <summary>
        /// The cast requires enum value data: any other IPropertyValueData throws
        /// InvalidCastException before CreateApiPropValueData sees its Value.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IEnumPropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serializing yields exactly what ToApiPropValueData yields for the same value.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// The input is used only through its ToString text, so the string "Red" becomes an enum
        /// item named "Red". A null input throws NullReferenceException.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateEnumPropertyValueData(propertyValue.ToString());

        public Extensions.SpecInterfaces.IEnumPropertyValueData CreateEnumPropertyValueData(string value)
        {
            // The string is wrapped in an EnumItem and then in a proxy tied to the common model
            // registry. The proxy supplies the hash and signature passed to the factory below.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumPropertyValueProxy(new Welletec.Polynom.Common.EnumItem(value), Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IEnumPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// For example, AssignEnumPropertyValue(owner, contract, "Red") builds data for an EnumItem
        /// of "Red" through CreateEnumPropertyValueData. It then hands that data to the overload
        /// that assigns it and casts the result.
        /// </summary>
        public Interfaces.IEnumPropertyValue AssignEnumPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignEnumPropertyValue(owner, contract, CreateEnumPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignEnumPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignEnumPropertyValue(owner, contract, value);

        /// <summary>
        /// AssignPropertyValue performs the assignment. Its result is cast to IEnumPropertyValue,
        /// which throws InvalidCastException if the assigned value is of another type.
        /// </summary>
        public Interfaces.IEnumPropertyValue AssignEnumPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IEnumPropertyValueData data) => (Interfaces.IEnumPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
