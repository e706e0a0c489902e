/*
 * Adapts a wrapped definition of a double-valued enumeration with descriptions into the full MDM
 * API object. Identity, access, membership checks and liveness are forwarded to the wrapped
 * definition, and its items are exposed through a collection member that is built on first use.
 * Adding and removing items both go through the property definition event logger, which is given a
 * lambda that changes the wrapped definition. Value data is built by finding the definition's own
 * matching item, wrapping it in a proxy and passing that to the registry factory. Serialization
 * flattens value data into a value and description pair, and assignment funnels into the base
 * AssignPropertyValue.
 */
#nullable enable

using System;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Exceptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

#pragma warning disable CS8604, CS8602, CS8604, CS8618
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class EnumDoublePropertyDefinition : EnumWithDescriptionPropertyDefinition,
        IEnumDoublePropertyDefinition
    {
        /// <summary>
        /// Kept only to build the Items collection member; item and value data creation go through
        /// Registry.Factory instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until Items is first read, then reused, so every read of Items returns the same
        /// collection.
        /// </summary>
        private ICollectionWrappingMember<IEnumDoubleItem> _itemsMember;

        public EnumDoublePropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition wrapperEnumDoublePropertyDefinition,
            IFullMdmFactory factory, Extensions.Manual.IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperEnumDoublePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Set before subscribing and before building the identifier, since both steps read
            // this property.
            WrapperEnumDoublePropertyDefinition = wrapperEnumDoublePropertyDefinition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperEnumDoublePropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Highest), default);

            // The object type is parsed from its name; if ObjectType has no such member,
            // Identifier is not assigned here.
            if (Enum.TryParse("EnumDoublePropertyDefinition", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumDoublePropertyDefinition.ObjectId);
        }
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumDoublePropertyDefinition.StorageType);
        public override bool WrapperWriteAccess => WrapperEnumDoublePropertyDefinition.WriteAccess;
        public IModelCollection<IEnumDoubleItem> Items
        {
            get
            {
                // The ??= builds the member from the wrapped items only once, binding it to this
                // object under the property name.
                _itemsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.BaseProperties.RowProperties.
                    WithDescription.Double.IEnumDoubleItem,IEnumDoubleItem>(WrapperEnumDoublePropertyDefinition.Items, this, nameof(Items));
                return _itemsMember.Collection;
            }
        }
        public Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition WrapperEnumDoublePropertyDefinition { get; }
        public Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition
            WrapperEnumWithDescriptionPropertyDefinition => WrapperEnumDoublePropertyDefinition;
        public Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperEnumDoublePropertyDefinition;
        public Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperEnumDoublePropertyDefinition;
        public IDeleteable WrapperDeleteableApiObject => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperEnumDoublePropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperEnumDoublePropertyDefinition;
        /// <summary>
        /// Both object overloads and both double overloads hand the check straight to the wrapped
        /// definition.
        /// </summary>
        public override Boolean Contains(Object value) => WrapperEnumDoublePropertyDefinition.Contains(value);
        public override Boolean Contains(Object value, String description) => WrapperEnumDoublePropertyDefinition.Contains(value, description);
        public Boolean Contains(Double value) => WrapperEnumDoublePropertyDefinition.Contains(value);
        public Boolean Contains(Double value, String description) => WrapperEnumDoublePropertyDefinition.Contains(value, description);
        /// <summary>
        /// The null-conditional makes a missing wrapped definition count as not alive instead of
        /// throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperEnumDoublePropertyDefinition?.IsAlive == true;
        public override void WrapperSignAllDerived()
        {
            // Base derived objects are signed first, then the wrapped definition.
            base.WrapperSignAllDerived();
            WrapperEnumDoublePropertyDefinition?.SignAllDerived();
        }
        /// <summary>
        /// Looked up through the registry on every access rather than cached.
        /// </summary>
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

        /// <summary>
        /// The cast unboxes, so value must be a boxed double; a boxed int or float throws
        /// InvalidCastException.
        /// </summary>
        public override IEnumWithDescriptionItem AddItem(Object value, String description = null) => AddItem((double)value, description);

        public override bool RemoveItem(Object value) => RemoveItem((double)value);

        /// <summary>
        /// The item must be an IEnumDoubleItem, or the cast throws.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem value)
            => CreateEnumDoublePropertyValueData((IEnumDoubleItem)value);

        public IEnumDoubleItem AddItem(Double value, String description = null)
        {
            // The logger receives the wrapped definition, value and description along with a
            // lambda that adds the item to that definition, and it returns the new wrapped item.
            var newWrapperItem = PropertyDefinitionLogger.LogAddingEnumDoubleItem(
                (propertyDefinition, newValue, newDescription) => propertyDefinition.AddItem(newValue, newDescription),
                WrapperEnumDoublePropertyDefinition, value, description);
            // The wrapped item is turned into an API item by the registry factory.
            return Registry.Factory.CreateEnumDoubleItem(newWrapperItem);
        }

        public Boolean RemoveItem(Double value)
        {
            // Uses AreAboutEqual rather than ==, so removal does not demand the exact match that
            // CreateEnumDoublePropertyValueData does; only the first matching item is removed.
            var item = WrapperEnumDoublePropertyDefinition.Items.FirstOrDefault(t => value.AreAboutEqual(t.Value));
            // No match returns false, and nothing is logged or deleted.
            if (item == null)
                return false;
            // The deletion happens inside the lambda, by casting the wrapped item to IDeleteable.
            PropertyDefinitionLogger.LogRemovingEnumDoubleItem((propertyDefinition,
                        enumItem) => ((IDeleteable)enumItem).Delete(),
                    WrapperEnumDoublePropertyDefinition, item);
            return true;
        }

        /// <summary>
        /// The data's Value item is passed unchanged, in contrast to the serialized form below.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IEnumDoublePropertyValueData)propertyValue).Value);

        /// <summary>
        /// The serialized form is a two-element array; an item with value 2.5 and description "a"
        /// becomes { 2.5, "a" }.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, new object[] { ((Extensions.SpecInterfaces.IEnumDoublePropertyValueData)propertyValue).Value.Value, ((Extensions.SpecInterfaces.IEnumDoublePropertyValueData)propertyValue).Value.Description });

        /// <summary>
        /// The serialized item is its value and description.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
        {
            // Expects the array made by ToApiPropValueDataSerialize: a boxed double first, then a
            // string.
            var value = (object[])propertyValue;
            return CreateEnumDoublePropertyValueData((double)value[0], (string)value[1]);
        }

        /// <summary>
        /// The lookup below matches on both the value and the description, so the item must still
        /// be in the definition's list.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumDoublePropertyValueData CreateEnumDoublePropertyValueData(IEnumDoubleItem value)
            => CreateEnumDoublePropertyValueData(value.Value, value.Description);

        /// <summary>
        /// Values are compared with exact == here, so a value that has drifted by rounding finds no
        /// item.
        /// </summary>
        public Extensions.SpecInterfaces.IEnumDoublePropertyValueData CreateEnumDoublePropertyValueData(double value, string description)
        {
            // The item is the definition's own item with this value and description; a pair not in the list throws.
            var item = System.Linq.Enumerable.First(WrapperEnumDoublePropertyDefinition.Items, t => t.Value == value && t.Description == description);
            // The proxy pairs the API item built by the factory with the common model registry,
            // and its hash and signature are used below.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueDoubleProxy(Registry.Factory.CreateEnumDoubleItem(item), Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IEnumDoublePropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Turns the item into value data and then assigns it through the data overload.
        /// </summary>
        public Interfaces.IEnumDoublePropertyValue AssignEnumDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumDoubleItem value) => AssignEnumDoublePropertyValue(owner, contract, CreateEnumDoublePropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignEnumDoublePropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumDoubleItem value) => AssignEnumDoublePropertyValue(owner, contract, value);

        /// <summary>
        /// The base assignment result is cast to the double-specific value type.
        /// </summary>
        public Interfaces.IEnumDoublePropertyValue AssignEnumDoublePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IEnumDoublePropertyValueData data) => (Interfaces.IEnumDoublePropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
#pragma warning restore CS8604, CS8602, CS8604
