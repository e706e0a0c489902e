/*
 * Presents a wrapper-layer enum string item as a FullMdm object. The constructor follows the usual
 * pattern: store the wrapper, subscribe it with ownership, and set the identifier if ObjectType
 * parses. Reads and liveness checks go to the wrapper. Changes to Value and deletion go through
 * the registry's EnumStringItemLogger instead. The logger receives a delegate that does the actual
 * change, together with the wrapper and its property definition.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using System;

using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class EnumStringItem : EnumWithDescriptionItem, IEnumStringItem
{
    private readonly IFullMdmFactory _factory;

    public EnumStringItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem wrapperEnumStringItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperEnumStringItem, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperEnumStringItem = wrapperEnumStringItem;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperEnumStringItem, new SubscriptionInfo(), SubscriptionMode.Ownership);
        
        if (Enum.TryParse(nameof(ObjectType.EnumStringItem), out ObjectType apiType))
        {
            Identifier = new ApiObjectIdentifier(apiType, WrapperEnumStringItem.ObjectId);
        }
    }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem WrapperEnumStringItem { get; }

    /// <summary>
    /// Each base interface's wrapper property returns this same wrapper object, so all the views
    /// share one instance.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem WrapperEnumWithDescriptionItem => WrapperEnumStringItem;

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperEnumStringItem;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperEnumStringItem;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumStringItem;

    public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumStringItem.StorageType);

    public override bool WrapperWriteAccess => WrapperEnumStringItem.WriteAccess;

    public override bool WrapperIsAlive()
    {
        // A null wrapper reports not alive instead of throwing.
        return WrapperEnumStringItem?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // Base derived objects are marked first, then the wrapper's.
        base.WrapperSignAllDerived();
        WrapperEnumStringItem?.SignAllDerived();
    }

    /// <summary>
    /// The logger is looked up from the registry on every access rather than cached.
    /// </summary>
    private EnumStringItemLogger EnumStringItemLogger => Registry.EventLoggersSource.EnumStringItemLogger;

    #region Attributes
    
    [MetaMemberType(MemberTypes.Attribute)]
    public string Value
    {
        get => WrapperEnumStringItem.Value;
        set
        {
            string oldValue = Value;
            string newValue = value;
            // Equal values skip both logging and writing; for example, assigning "A" when Value is
            // already "A" does nothing.
            if (oldValue != newValue)
            {
                // The logger gets the assignment as a lambda and is the one that runs it, along
                // with the old and new values and the owning property definition.
                EnumStringItemLogger.LogValueChanging(() => WrapperEnumStringItem.Value = newValue, WrapperEnumStringItem, WrapperEnumStringItem.PropertyDefinition, oldValue, newValue);
            }
        }
    }

    #endregion

    #region Methods

    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    public override void Delete() =>
        EnumStringItemLogger.LogDeleting(
            (enumDef, enumItem) =>
            {
                // Of the two arguments the logger supplies, only the item is deleted; the
                // definition argument is not used.
                enumItem.Delete();
            },
            WrapperEnumStringItem, WrapperEnumStringItem.PropertyDefinition);
    #endregion
}
