/*
 * Adapts an inner enum-string property definition to the FullMdm interface, and every Wrapper*
 * view and override forwards to the wrapped definition it is built with. Items are added by
 * passing a lambda that calls AddItem on the wrapped definition to the property-definition event
 * logger. Items are removed by finding the first wrapped item with a matching value and passing
 * its deletion to the logger. Value data is built by finding the wrapped item with the exact value
 * and description, wrapping it in a string proxy and handing it to the factory; assignment then
 * goes through the base AssignPropertyValue. The object-typed overrides cast their arguments and
 * call the string or FullMdm-item overloads.
 */
using System;
using System.Linq;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class EnumStringPropertyDefinition : EnumWithDescriptionPropertyDefinition, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringPropertyDefinition
    {
        /// <summary>
        /// The inner definition that all the Wrapper* interface views below return, each typed as
        /// one of its inner interfaces.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition WrapperEnumStringPropertyDefinition { get; }

        /// <summary>
        /// Left null until Items is first read, then reused, which is why it is not readonly.
        /// </summary>
        private ICollectionWrappingMember<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem> _itemsMember;
        private readonly IFullMdmFactory _factory;

        public EnumStringPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition wrapperEnumStringPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperEnumStringPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumStringPropertyDefinition = wrapperEnumStringPropertyDefinition;
            _factory = factory;

            // Subscribes the base's MainPropertySubscriber to the wrapped definition at the
            // highest priority.
            MainPropertySubscriber.SubscribeTo(WrapperEnumStringPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Highest), SubscriptionMode.Default);

            ObjectType objectType;
            // Identifier is set only if this literal name parses as an ObjectType member;
            // otherwise it keeps whatever the base gave it.
            if (Enum.TryParse("EnumStringPropertyDefinition", out objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumStringPropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// The ?? assignment builds the collection member once, binding the wrapped Items to this
        /// object under the name "Items"; later reads return the same member's Collection.
        /// </summary>
        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem> Items => (_itemsMember ?? (_itemsMember = _factory.CreateCollectionMember<global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem>(WrapperEnumStringPropertyDefinition.Items, this, "Items"))).Collection;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition WrapperEnumWithDescriptionPropertyDefinition => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperEnumStringPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperEnumStringPropertyDefinition;

        public override ObjectStorageType WrapperStorageType
        {
            // The inner storage type is mapped to ObjectStorageType by EnumConverter on each read.
            get { return EnumConverter.ToObjectStorageType(WrapperEnumStringPropertyDefinition.StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return WrapperEnumStringPropertyDefinition.WriteAccess; }
        }

        public override bool Contains(object value)
        {
            // The cast makes the call go to the Contains(object) declared on the inner
            // enum-with-description interface, so a non-string value reaches the inner check as it
            // is.
            return ((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition)WrapperEnumStringPropertyDefinition).Contains(value);
        }

        public override bool Contains(object value, string description)
        {
            return ((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition)WrapperEnumStringPropertyDefinition).Contains(value, description);
        }

        /// <summary>
        /// The string overloads call the wrapped definition's own Contains directly, with no cast.
        /// </summary>
        public bool Contains(string value)
        {
            return WrapperEnumStringPropertyDefinition.Contains(value);
        }
        
        public bool Contains(string value, string description)
        {
            return WrapperEnumStringPropertyDefinition.Contains(value, description);
        }

        public override bool WrapperIsAlive()
        {
            // A missing wrapped definition counts as not alive rather than throwing.
            return WrapperEnumStringPropertyDefinition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base signs its derived objects first, then the wrapped definition is signed if
            // present.
            base.WrapperSignAllDerived();

            WrapperEnumStringPropertyDefinition?.SignAllDerived();
        }

        /// <summary>
        /// Read from the registry's event loggers on each use, not cached.
        /// </summary>
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

        #region Добавление и удаление элементов

        public override IEnumWithDescriptionItem AddItem(object value, string description = null)
        {
            // A non-string value throws InvalidCastException here; a null value passes on as a
            // null string.
            return AddItem((string)value, description);
        }

        public override bool RemoveItem(object value)
        {
            // Same cast rule as AddItem: a non-string throws, and null is looked up as a null
            // value.
            return RemoveItem((string)value);
        }

        #endregion

        #region Назначение и создание значения свойства

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem value)
        {
            // An item that is not a FullMdm enum-string item fails this cast.
            return CreateEnumStringPropertyValueData((global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem)value);
        }

        #endregion

        #region Поэлементный доступ к элементам

        public global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem AddItem(string value, string description = null)
        {
            // The logger gets the wrapped definition, value and description and calls the lambda
            // with them. The inner item it returns is wrapped by the registry factory into the
            // FullMdm item type.
            var item = PropertyDefinitionLogger.LogAddingEnumStringItem((propertyDefinition, newValue, newDescription) => propertyDefinition.AddItem(newValue, newDescription), WrapperEnumStringPropertyDefinition, value, description);

            return Registry.Factory.CreateEnumStringItem(item);
        }

        public bool RemoveItem(string value)
        {
            #region Поиск нужного элемента перечисления для удаления

            // Matches by value only, so the description is ignored, and when values repeat only
            // the first match is removed. For example, with items ("a","x") and ("a","y"),
            // RemoveItem("a") deletes ("a","x").
            var removingItem = WrapperEnumStringPropertyDefinition.Items.FirstOrDefault(t => t.Value == value); 

            // An absent value returns false, and nothing is logged.
            if (removingItem == null)
                return false;

            #endregion

            // The deletion runs inside the lambda passed to the logger, which receives the wrapped
            // definition and the found item.
            PropertyDefinitionLogger.LogRemovingEnumStringItem((_, enumItem) => enumItem.Delete(), WrapperEnumStringPropertyDefinition, removingItem);

            return true;
        }

        #endregion

        #region Назначение и создание значения свойства

        /// <summary>
        /// The plain conversion passes the item itself as the API value.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IEnumStringPropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization flattens the item into a two-element array of value then description, the
        /// layout that ToApiPropValueDataDeserializeInternal reads back by index.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, new object[] { ((Extensions.SpecInterfaces.IEnumStringPropertyValueData)propertyValue).Value.Value, ((Extensions.SpecInterfaces.IEnumStringPropertyValueData)propertyValue).Value.Description });

        /// <summary>
        /// The serialized item is its value and description.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
        {
            // Expects an object[] with the value at index 0 and the description at index 1; any
            // other shape throws on the cast or the index.
            var value = (object[])propertyValue;
            return CreateEnumStringPropertyValueData((string)value[0], (string)value[1]);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumStringPropertyValueData CreateEnumStringPropertyValueData(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumStringItem value)
        {
            // The FullMdm item is reduced to its value and description, which are then matched
            // against this definition's own items.
            return CreateEnumStringPropertyValueData(value.Value, value.Description);
        }

        #endregion

        public Extensions.SpecInterfaces.IEnumStringPropertyValueData CreateEnumStringPropertyValueData(string value, string description)
        {
            // The item is the definition's own item with this value and description; a pair not in the list throws.
            var item = System.Linq.Enumerable.First(WrapperEnumStringPropertyDefinition.Items, t => t.Value == value && t.Description == description);
            // The proxy pairs the rewrapped item with the common model registry and supplies the
            // hash and signature used below.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueStringProxy(Registry.Factory.CreateEnumStringItem(item), Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IEnumStringPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Builds value data from the item first, then assigns it through the data overload.
        /// </summary>
        public Interfaces.IEnumStringPropertyValue AssignEnumStringPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumStringItem value) => AssignEnumStringPropertyValue(owner, contract, CreateEnumStringPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignEnumStringPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumStringItem value) => AssignEnumStringPropertyValue(owner, contract, value);

        /// <summary>
        /// The base result is cast to the enum-string value type and throws if the base returns
        /// another kind.
        /// </summary>
        public Interfaces.IEnumStringPropertyValue AssignEnumStringPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IEnumStringPropertyValueData data) => (Interfaces.IEnumStringPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
