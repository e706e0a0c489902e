/*
 * Wraps a model double enumeration item as an API object: it stores the model item, subscribes to
 * it, assigns an identifier, and exposes the same item under the several model interfaces the base
 * types ask for. Storage type, write access and liveness read straight from the model item.
 * Changes to Value and deletion are both passed to the event logger as delegates together with the
 * item and its property definition, so each model write is routed through the logger.
 */
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Serializers;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class EnumDoubleItem
    : EnumWithDescriptionItem, IEnumDoubleItem
{
    #region Additional members

    /// <summary>
    /// FullMDM factory.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    #endregion Additional members

    #region Constructors

    /// <summary>
    /// Creates the API object over the given model enumeration item.
    /// </summary>
    public EnumDoubleItem(
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem wrapperEnumDoubleItem,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperEnumDoubleItem, factory, registry, subscriptionsManager, objectIdMapper)
    {
        // Assigned before subscribing and building the identifier, as both read this get-only
        // property.
        WrapperEnumDoubleItem = wrapperEnumDoubleItem;
        _factory = factory;
        // Ties the main property subscriber to the model item with Highest priority and the zero
        // value of SubscriptionMode.
        MainPropertySubscriber.SubscribeTo(WrapperEnumDoubleItem, new SubscriptionInfo(SubscriptionPriority.Highest), default(SubscriptionMode));
        // Parses the class name as an ObjectType member, case-sensitively; when no member matches,
        // the identifier below is not set here.
        if (Enum.TryParse<ObjectType>(nameof(EnumDoubleItem), out var objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperEnumDoubleItem.ObjectId);
        }
    }

    #endregion Constructors

    #region Instance properties

    /// <summary>
    /// Wrapped model enumeration item.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem WrapperEnumDoubleItem { get; }

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem WrapperEnumWithDescriptionItem => WrapperEnumDoubleItem;

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperEnumDoubleItem;

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperEnumDoubleItem;

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperEnumDoubleItem;

    #endregion Instance properties
}

internal partial class EnumDoubleItem
{
    #region Instance methods

    /// <inheritdoc/>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumDoubleItem.StorageType);

    /// <inheritdoc/>
    public override bool WrapperWriteAccess => WrapperEnumDoubleItem.WriteAccess;

    /// <inheritdoc/>
    public override bool WrapperIsAlive()
    {
        // False when the model item is null.
        return WrapperEnumDoubleItem?.IsAlive ?? false;
    }

    /// <inheritdoc/>
    public override void WrapperSignAllDerived()
    {
        // Base signing runs first; the model item is signed only if it implements IModelObject,
        // since the as-cast yields null otherwise and the call is skipped.
        base.WrapperSignAllDerived();
        (WrapperEnumDoubleItem as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
    }

    #endregion Instance methods
}

internal partial class EnumDoubleItem
{
    #region Instance properties

    /// <summary>
    /// Logger.
    /// </summary>
    private EnumDoubleItemLogger EnumDoubleItemLogger => Registry.EventLoggersSource.EnumDoubleItemLogger;

    #endregion Instance properties

    #region Visible members

    /// <summary>
    /// Gets or sets the value of the available variant.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public double Value
    {
        // Reads go straight to the model item, with no logging.
        get => WrapperEnumDoubleItem.Value;
        set
        {
            var oldValue = Value;
            var newValue = value;
            // Only a real change reaches the logger: setting 2.5 over 2.5 does nothing, while 1.0
            // to 2.5 is logged and written. Because NaN != NaN is true, assigning NaN over NaN
            // still goes through.
            if (oldValue != newValue)
            {
                // The write itself is the lambda, so the model value changes only when the logger
                // invokes it; the logger also gets the item, its property definition and both
                // values.
                EnumDoubleItemLogger.LogValueChanging(() => WrapperEnumDoubleItem.Value = newValue, WrapperEnumDoubleItem, WrapperEnumDoubleItem.PropertyDefinition, oldValue, newValue);
            }
        }
    }

    #endregion Visible members

    #region Invisible members

    /// <inheritdoc/>
    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    public override void Delete()
    {
        // Deletion is handed to the logger as a delegate that ignores its first argument and casts
        // the second to IDeleteable, so the item must implement that interface; the model item and
        // its property definition are passed along as context.
        EnumDoubleItemLogger.LogDeleting(
            (_, enumItem) => ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable)enumItem).Delete(),
            WrapperEnumDoubleItem,
            WrapperEnumDoubleItem.PropertyDefinition);
    }

    #endregion Invisible members
}
