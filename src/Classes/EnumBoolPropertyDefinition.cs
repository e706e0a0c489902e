using System;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.MemberMsgEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.MemberMsgEvents.MemberCommon;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership.MemberMsgEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership.Sections;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.Identification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.MemberDefaults;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.Variability;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Default;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.StorageMembers.MemberMsgEvents.Ownership;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <inheritdoc cref="Interfaces.IEnumBoolPropertyDefinition" />
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
// ReSharper disable RedundantExtendsListEntry
// ReSharper disable PartialTypeWithSinglePart
internal partial class EnumBoolPropertyDefinition : EnumWithDescriptionPropertyDefinition, Interfaces.IEnumBoolPropertyDefinition
{
    #region Fields 

    /// <summary>
    /// Created lazily on the first read of Items and then reused, so every caller shares one
    /// collection member.
    /// </summary>
    private ICollectionWrappingMember<Interfaces.IEnumBoolItem> _itemsMember;
    private readonly Interfaces.IFullMdmFactory _factory;

    #endregion

    #region Constructors

    public EnumBoolPropertyDefinition(IEnumBoolPropertyDefinition wrapperEnumBoolPropertyDefinition,
        Interfaces.IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperEnumBoolPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperEnumBoolPropertyDefinition = wrapperEnumBoolPropertyDefinition;
        _factory = factory;

        // Highest priority lets this wrapper react to changes in the inner definition before
        // lower-priority subscribers.
        MainPropertySubscriber.SubscribeTo(WrapperEnumBoolPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Highest));

        // The object type comes from parsing the class name; if no enum member matches, Identifier
        // stays unset and nothing throws.
        if (Enum.TryParse<Enums.ObjectType>(nameof(EnumBoolPropertyDefinition), out var type))
            Identifier = new ApiObjectIdentifier(type, WrapperEnumBoolPropertyDefinition.ObjectId);
    }

    #endregion
    #region fields and properties

    /// <inheritdoc cref="Interfaces.IEnumBoolPropertyDefinition.Items" />
    public IModelCollection<Interfaces.IEnumBoolItem> Items => (_itemsMember ??= _factory.CreateCollectionMember<
        Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolItem, Interfaces.IEnumBoolItem>(
        WrapperEnumBoolPropertyDefinition.Items, this, nameof(Items))).Collection;


    public IEnumWithDescriptionPropertyDefinition WrapperEnumWithDescriptionPropertyDefinition => WrapperEnumBoolPropertyDefinition;

    public IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperEnumBoolPropertyDefinition;

    public IPropertyDefinition WrapperPropertyDefinition => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IDeleteable WrapperDeleteableApiObject => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public ICodeableApiObject WrapperCodeableApiObject => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IBaseGroupMember WrapperBaseGroupMember => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IPropertyQualifier WrapperPropertyQualifier => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IAbleToHaveId WrapperAbleToHaveId => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IAbleToHaveName WrapperAbleToHaveName => WrapperEnumBoolPropertyDefinition;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary>
    public IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperEnumBoolPropertyDefinition;

    public override Enums.ObjectStorageType WrapperStorageType => WrapperEnumBoolPropertyDefinition.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperEnumBoolPropertyDefinition.WriteAccess;

    #endregion

    #region methods

    /// <summary>
    /// The object overloads pass the value straight to the inner definition without casting, so a
    /// non-bool value reaches it unchanged.
    /// </summary>
    public override bool Contains(object value) => WrapperEnumBoolPropertyDefinition.Contains(value);
    public override bool Contains(object value, string description) => WrapperEnumBoolPropertyDefinition.Contains(value, description);
    public bool Contains(bool value) => WrapperEnumBoolPropertyDefinition.Contains(value);
    public bool Contains(bool value, string description) => WrapperEnumBoolPropertyDefinition.Contains(value, description);


    /// <summary>
    /// A missing inner definition counts as not alive instead of throwing.
    /// </summary>
    public override bool WrapperIsAlive() => WrapperEnumBoolPropertyDefinition?.IsAlive ?? false;

    public override void WrapperSignAllDerived()
    {
        // The base class signs its derived state before the inner definition does.
        base.WrapperSignAllDerived();
        WrapperEnumBoolPropertyDefinition?.SignAllDerived();
    }

    #region Attributes

    private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition WrapperEnumBoolPropertyDefinition { get; }

    #endregion Attributes

    #region Operations/methods overloading

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(Interfaces.IEnumWithDescriptionItem value)
    {
        // The cast throws InvalidCastException when the item passed in is a description item but
        // not a bool item.
        return this.CreateEnumBoolPropertyValueData(value: (Interfaces.IEnumBoolItem)value);
    }

    public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IEnumBoolPropertyValueData)propertyValue).Value);

    public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, new object[] { ((Extensions.SpecInterfaces.IEnumBoolPropertyValueData)propertyValue).Value.Value, ((Extensions.SpecInterfaces.IEnumBoolPropertyValueData)propertyValue).Value.Description });

    /// <summary>
    /// The serialized item is its value and description.
    /// </summary>
    public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
    {
        var value = (object[])propertyValue;
        return CreateEnumBoolPropertyValueData((bool)value[0], (string)value[1]);
    }

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public IEnumBoolPropertyValueData CreateEnumBoolPropertyValueData(Interfaces.IEnumBoolItem value)
    {
        // Only the item's value and description are used, so the new value data is built from
        // those two fields rather than tied to the item object.
        return this.CreateEnumBoolPropertyValueData(value: value.Value, description: value.Description);
    }
    #endregion Operations

    #endregion methods

    /// <summary>
    /// Adds an item to the enum.
    /// </summary>
    /// <param name="value">An item value.</param>
    /// <param name="description">An item description (optional).</param>
    /// <returns>An added item.</returns>
    public override Interfaces.IEnumWithDescriptionItem AddItem(object value, string? description = null) => AddItem((bool)value, description);

    /// <summary>
    /// Removes a specific item from the enumeration.
    /// </summary>
    /// <param name="value">The value used to search the corresponding item for removal.</param>
    /// <returns>An operation result where true means success.</returns>
    public override bool RemoveItem(object value) => RemoveItem((bool)value);

    /// <summary>
    /// Adds an item to the enum.
    /// </summary>
    /// <param name="value">An item value.</param>
    /// <param name="description">An item description (optional).</param>
    /// <returns>An added item.</returns>
    public Interfaces.IEnumBoolItem AddItem(bool value, string? description = null)
    {
        // The add happens inside the logger callback, so the inner item is created only as part of
        // the logged operation; the result is then wrapped for the API.
        var enumBoolItem = PropertyDefinitionLogger.LogAddingEnumBoolItem(
            addingFunc: (propertyDefinition, newValue, newDescription) => propertyDefinition.AddItem(newValue, newDescription),
            propertyDefinition: WrapperEnumBoolPropertyDefinition,
            value: value, description: description);
        // A new wrapper is built on each call through the registry's factory rather than the
        // _factory field.
        return Registry.Factory.CreateEnumBoolItem(enumBoolItem);
    }

    /// <summary>
    /// Removes a specific item from the enumeration.
    /// </summary>
    /// <param name="value">The value used to search the corresponding item for removal.</param>
    /// <returns>An operation result where true means success.</returns>
    public bool RemoveItem(bool value)
    {
        // Only the first item with a matching value is removed; if two items share a value, the
        // later ones stay.
        var item = WrapperEnumBoolPropertyDefinition.Items.FirstOrDefault(t => t.Value == value);
        // A missing value is reported by returning false, with nothing logged and no exception.
        if (item == null)
            return false;

        // Removal deletes the inner item inside the logger callback, so the deletion is recorded
        // in the event log.
        PropertyDefinitionLogger.LogRemovingEnumBoolItem(
            removingAction: (_, enumItem) => enumItem.Delete(),
            propertyDefinition: WrapperEnumBoolPropertyDefinition, itemToRemove: item);
        return true;
    }

    public Extensions.SpecInterfaces.IEnumBoolPropertyValueData CreateEnumBoolPropertyValueData(bool value, string description)
    {
        // The item is the definition's own item with this value and description; a pair not in the list throws.
        var item = System.Linq.Enumerable.First(WrapperEnumBoolPropertyDefinition.Items, t => t.Value == value && t.Description == description);
        var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueBoolProxy(Registry.Factory.CreateEnumBoolItem(item), Registry.PropertiesModelRegistry.CommonModelRegistry);
        // The value is new, so it is assigned from its proxy rather than looked up by hash.
        return (Extensions.SpecInterfaces.IEnumBoolPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
    }

    public Interfaces.IEnumBoolPropertyValue AssignEnumBoolPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumBoolItem value) => AssignEnumBoolPropertyValue(owner, contract, CreateEnumBoolPropertyValueData(value));

    /// <summary>
    /// IWideOperation offers no way to enlist the assignment, so it is made at once.
    /// </summary>
    public void AssignEnumBoolPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Interfaces.IEnumBoolItem value) => AssignEnumBoolPropertyValue(owner, contract, value);

    public Interfaces.IEnumBoolPropertyValue AssignEnumBoolPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IEnumBoolPropertyValueData data) => (Interfaces.IEnumBoolPropertyValue)AssignPropertyValue(owner, contract, data);
}
