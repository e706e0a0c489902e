/*
 * EnumBoolItem wraps a Properties-layer enum bool item: it forwards reads to the wrapped item and
 * sends every change through the enum bool item logger taken from the registry. The constructor
 * stores the wrapped item, subscribes it at highest priority and sets an API identifier. Setting
 * Value skips assignments equal to the current value. Otherwise the write is handed to the logger
 * as a callback, together with the old and new values. Delete is likewise a callback given to the
 * logger's delete logging, naming the item and its property definition.
 */
using System;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.MemberMsgEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership.MemberMsgEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership.Sections;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.Identification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.MemberDefaults;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StorageMembers.MemberMsgEvents.Variability;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Default;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.StorageMembers.MemberMsgEvents.Ownership;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <inheritdoc cref="Interfaces.IEnumBoolItem" />
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
// ReSharper disable RedundantExtendsListEntry
// ReSharper disable PartialTypeWithSinglePart
internal partial class EnumBoolItem : EnumWithDescriptionItem, Interfaces.IEnumBoolItem
{
    #region Fields 

    private readonly Interfaces.IFullMdmFactory _factory;

    #endregion

    #region Constructors

    public EnumBoolItem(IEnumBoolItem wrapperEnumBoolItem,
        Interfaces.IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperEnumBoolItem, factory, registry, subscriptionsManager, objectIdMapper)
    {
        // This must come before the subscription and identifier lines below, because both read
        // WrapperEnumBoolItem.
        WrapperEnumBoolItem = wrapperEnumBoolItem;
        _factory = factory;

        MainPropertySubscriber.SubscribeTo(WrapperEnumBoolItem, new SubscriptionInfo(SubscriptionPriority.Highest));

        // The identifier is set only when the class name parses as an ObjectType member; if
        // parsing fails, Identifier is not assigned here.
        if (Enum.TryParse<Enums.ObjectType>(nameof(EnumBoolItem), out var type))
            Identifier = new ApiObjectIdentifier(type, WrapperEnumBoolItem.ObjectId);
    }

    #endregion

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary> 
    public IEnumBoolItem WrapperEnumBoolItem { get; }

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary> 
    public IEnumWithDescriptionItem WrapperEnumWithDescriptionItem => WrapperEnumBoolItem;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary> 
    public IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperEnumBoolItem;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary> 
    public IDeleteable WrapperDeleteableApiObject => WrapperEnumBoolItem;

    /// <summary>
    /// The inner entity from the wrapper::Properties (BaseProperties).
    /// </summary> 
    public IAbleToHaveId WrapperAbleToHaveId => WrapperEnumBoolItem;

    public override Enums.ObjectStorageType WrapperStorageType => WrapperEnumBoolItem.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperEnumBoolItem.WriteAccess;

    /// <summary>
    /// A null wrapped item counts as not alive, so this returns false instead of throwing.
    /// </summary>
    public override bool WrapperIsAlive() => WrapperEnumBoolItem?.IsAlive ?? false;

    /// <summary>
    /// The base class signs its derived items first, then the wrapped item signs its own; a null
    /// wrapped item is skipped.
    /// </summary>
    public override void WrapperSignAllDerived()
    {
        base.WrapperSignAllDerived();
        WrapperEnumBoolItem?.SignAllDerived();
    }

    #region methods

    #region Attributes

    /// <summary>
    /// Read from the registry on each access, so it is whatever logger the registry holds at call
    /// time.
    /// </summary>
    private EnumBoolItemLogger EnumBoolItemLogger => Registry.EventLoggersSource.EnumBoolItemLogger;

    [MetaMemberType(MemberTypes.Attribute)]
    public bool Value
    {
        get => WrapperEnumBoolItem.Value;
        [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
        set
        {
            // Both values are captured before logging, so the logger receives the pre-change value
            // even though the callback overwrites it.
            var currentValue = Value;
            var newValue = value;
            // Equal values return early, so assigning true to a true Value writes nothing and
            // calls no logger.
            if (currentValue == newValue)
                return;

            // The write is wrapped in a lambda, so it runs only when the logger invokes it; a
            // change from false to true is passed as currentValue false, newValue true.
            Registry.EventLoggersSource.EnumBoolItemLogger.LogValueChanging(
                () =>
                {
                    WrapperEnumBoolItem.Value = newValue;
                },
                owner: WrapperEnumBoolItem, member: WrapperEnumBoolItem.PropertyDefinition, currentValue, newValue);
        }
    }

    #endregion Attributes

    /// <inheritdoc cref="IDeleteable.Delete()" />
    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    public override void Delete()
        => EnumBoolItemLogger.LogDeleting((_, enumItem) =>
            {
                // The item deleted is the one the logger passes as the callback's second argument;
                // the first argument is ignored.
                enumItem.Delete();
            },
            owner: WrapperEnumBoolItem, member: WrapperEnumBoolItem.PropertyDefinition);

    #endregion methods
}
