/*
 * Presents an integer enum property definition as an API object and manages its list of
 * value-description items. It wraps the model definition given to the constructor, subscribes to
 * its update notifications, and exposes its items as a lazily built collection. Adding and
 * removing items go through the property definition logger, which receives a callback doing the
 * actual work on the model definition. Value data is built from an existing item matched on both
 * value and description. The assignment methods convert an item to such data before handing it to
 * the base AssignPropertyValue.
 */
using System;
using System.Linq;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class EnumIntPropertyDefinition : EnumWithDescriptionPropertyDefinition, IEnumIntPropertyDefinition
    {
        /// <summary>
        /// Stays null until Items is first read, then is reused.
        /// </summary>
        private ICollectionWrappingMember<IEnumIntItem>? _itemsMember;
        private readonly IFullMdmFactory _factory;
        public EnumIntPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition wrapperEnumIntPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperEnumIntPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperEnumIntPropertyDefinition = wrapperEnumIntPropertyDefinition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperEnumIntPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.EventWithOutgoingData), SubscriptionMode.ReceiveUpdateNotifications);
            // Identifier is set only when ObjectType has a member with this exact name; otherwise
            // it keeps its previous value.
            if (Enum.TryParse("EnumIntPropertyDefinition", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumIntPropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// The ??= builds the collection member once, over the wrapped definition's Items and under
        /// the name Items, so every later call returns the same collection.
        /// </summary>
        public IModelCollection<IEnumIntItem> Items => (_itemsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem, IEnumIntItem>(WrapperEnumIntPropertyDefinition.Items, this, "Items")).Collection;

        /// <summary>
        /// These properties return the same wrapped definition viewed through each interface it
        /// implements; none of them creates a new object.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition WrapperEnumWithDescriptionPropertyDefinition => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperEnumIntPropertyDefinition;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperEnumIntPropertyDefinition;
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperEnumIntPropertyDefinition.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperEnumIntPropertyDefinition.WriteAccess;
        /// <summary>
        /// The object overloads serve callers of the base type and forward unchanged to the wrapped
        /// definition, like the int overloads below.
        /// </summary>
        public override bool Contains(object value) => WrapperEnumIntPropertyDefinition.Contains(value);
        public override bool Contains(object value, string description) => WrapperEnumIntPropertyDefinition.Contains(value, description);

        public bool Contains(int value) => WrapperEnumIntPropertyDefinition.Contains(value);
        public bool Contains(int value, string description) => WrapperEnumIntPropertyDefinition.Contains(value, description);
#pragma warning disable CS8765
        //WrapperEnumIntPropertyDefinition never = null, cause its type of constructor
        public override bool WrapperIsAlive() => (WrapperEnumIntPropertyDefinition)?.IsAlive ?? false;
#pragma warning restore CS8765
        /// <summary>
        /// Base signing runs first; the wrapped definition is signed only when it implements
        /// IModelObject.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            (WrapperEnumIntPropertyDefinition as IModelObject)?.SignAllDerived();
        }
        #region For Generation

        /// <summary>
        /// Fetched from the registry on every access.
        /// </summary>
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

        /// <summary>
        /// The wrapped model definition; all Wrapper properties above and all item operations work
        /// on it.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition WrapperEnumIntPropertyDefinition { get; }

        /// <inheritdoc/>
        public override IEnumWithDescriptionItem AddItem(object value, string? description = null) => AddItem((int)value, description);

        /// <inheritdoc/>
        public override bool RemoveItem(object value) => RemoveItem((int)value);

        /// <inheritdoc cref="IEnumWithDescriptionPropertyDefinition.CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem)" />
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem value) => CreateEnumIntPropertyValueData((IEnumIntItem)value);    /// <inheritdoc cref="AscendantPropertyDefinition.AddItem" />
        /// <summary>
        /// The null! default lets callers omit the description while the parameter stays
        /// non-nullable in the signature.
        /// </summary>
        public IEnumIntItem AddItem(int value, string description = null!)
        {
            // The logger is given the wrapped definition, the value, the description and a
            // callback that adds the item; the model item it returns is what gets wrapped below.
            var item = PropertyDefinitionLogger.LogAddingEnumIntItem
            (
                (propertyDefinition, newValue, newDescription)
                    => propertyDefinition.AddItem(newValue, newDescription),
                WrapperEnumIntPropertyDefinition,
                value,
                description
            );
            // Every call wraps the model item in a new API object through the registry's factory.
            return Registry.Factory.CreateEnumIntItem(item);
        }

        /// <inheritdoc cref="AscendantPropertyDefinition.RemoveItem" />
        public bool RemoveItem(int value)
        {
            // Matches on value only, so if several items share a value just the first is removed;
            // for example, with two items of value 7, one is left behind.
            var oldItem = WrapperEnumIntPropertyDefinition.Items.FirstOrDefault(t => t.Value == value);
            // No match returns false without calling the logger.
            if (oldItem == null)
                return false;

            PropertyDefinitionLogger.LogRemovingEnumIntItem
            (
                (_, enumItem) => enumItem.Delete(),
                WrapperEnumIntPropertyDefinition,
                oldItem
            );
            return true;
        }

        /// <summary>
        /// Passes the Value member whole, whereas the serialized form below splits it into number
        /// and description; value data of another kind fails the cast with InvalidCastException.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IEnumIntPropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialized as a two-element array of the number and the description; for example, value
        /// 3 with description Three becomes [3, "Three"].
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, new object[] { ((Extensions.SpecInterfaces.IEnumIntPropertyValueData)propertyValue).Value.Value, ((Extensions.SpecInterfaces.IEnumIntPropertyValueData)propertyValue).Value.Description });

        /// <summary>
        /// The serialized item is its value and description.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
        {
            // Reverses the serialized form: element 0 must be a boxed int and element 1 a string,
            // else the casts throw.
            var value = (object[])propertyValue;
            // The pair is resolved against the current Items, so an item removed or renamed since
            // serialization makes this throw.
            return CreateEnumIntPropertyValueData((int)value[0], (string)value[1]);
        }

        /// <inheritdoc cref="IEnumIntPropertyDefinition.CreateEnumIntPropertyValueData(IEnumIntItem)" />
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumIntPropertyValueData CreateEnumIntPropertyValueData(IEnumIntItem value) => CreateEnumIntPropertyValueData(value.Value, value.Description);

        #endregion

        public Extensions.SpecInterfaces.IEnumIntPropertyValueData CreateEnumIntPropertyValueData(int value, string description)
        {
            // The item is the definition's own item with this value and description; a pair not in the list throws.
            var item = System.Linq.Enumerable.First(WrapperEnumIntPropertyDefinition.Items, t => t.Value == value && t.Description == description);
            // The found model item is wrapped anew and put in a proxy together with the common
            // model registry; the proxy supplies the hash and signature passed on.
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueIntProxy(Registry.Factory.CreateEnumIntItem(item), Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.IEnumIntPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Goes from item to value data by its value and description, so the item must still be in
        /// this definition's list with that exact pair.
        /// </summary>
        public Interfaces.IEnumIntPropertyValue AssignEnumIntPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumIntItem value) => AssignEnumIntPropertyValue(owner, contract, CreateEnumIntPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignEnumIntPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumIntItem value) => AssignEnumIntPropertyValue(owner, contract, value);

        /// <summary>
        /// The base assignment returns a general property value, which is cast to the integer enum
        /// kind.
        /// </summary>
        public Interfaces.IEnumIntPropertyValue AssignEnumIntPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IEnumIntPropertyValueData data) => (Interfaces.IEnumIntPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
