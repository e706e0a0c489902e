/*
 * Builds the API-side wrapper around a model bool enumeration property value and exposes its
 * current value and item. The constructor stores the wrapped model value and the factory, ties the
 * main property subscriber to that value, and derives an identifier from the class name. The data
 * part turns the wrapped value into an API item through the registry's factory on each read, and
 * reads the item from the wrapped value viewed as IEnumBoolValue. The two base-typed properties
 * return the same wrapped object under wider model interfaces.
 */
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.Bool;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

internal partial class EnumBoolPropertyValue
    : IEnumBoolPropertyValue
{
    #region Additional members

    /// <summary>
    /// FullMDM factory.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    #endregion Additional members

    #region Constructors

    /// <summary>
    /// Creates the API object over the given model property value.
    /// </summary>
    public EnumBoolPropertyValue(
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue wrapperEnumBoolPropertyValue,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperEnumBoolPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
    {
        // Must come first: the subscription and the identifier below both read
        // WrapperEnumBoolPropertyValue, which is get-only and would still be null if this
        // assignment moved after them.
        WrapperEnumBoolPropertyValue = wrapperEnumBoolPropertyValue;
        // The same factory is also handed to the base constructor above; this copy is the one kept
        // by this class.
        _factory = factory;
        // Ties the main property subscriber to the wrapped model value from construction on, with
        // Highest priority and the zero value of SubscriptionMode.
        MainPropertySubscriber.SubscribeTo(WrapperEnumBoolPropertyValue, new SubscriptionInfo(SubscriptionPriority.Highest), default(SubscriptionMode));
        // The class name itself is parsed as an ObjectType member name; TryParse is case-sensitive
        // here, so the enum needs a member spelled exactly EnumBoolPropertyValue.
        if (Enum.TryParse<ObjectType>(nameof(EnumBoolPropertyValue), out var objectType))
        {
            // Reached only when parsing succeeds; it pairs the parsed type with the wrapped
            // value's ObjectId, otherwise Identifier stays as the base constructor left it.
            Identifier = new ApiObjectIdentifier(objectType, WrapperEnumBoolPropertyValue.ObjectId);
        }
    }

    #endregion Constructors

    #region Instance properties

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue WrapperEnumWithDescriptionPropertyValue => WrapperEnumBoolPropertyValue;

    /// <inheritdoc/>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperEnumBoolPropertyValue;

    #endregion Instance properties
}

internal partial class EnumBoolPropertyValue
    : IEnumBoolPropertyValueData
{
    #region Visible members

    /// <summary>
    /// Possible value.
    /// </summary>
    public Interfaces.IEnumBoolItem Value => Registry.Factory.CreateEnumBoolItem(WrapperEnumBoolPropertyValue.Value);

    /// <inheritdoc/>
    Welletec.Polynom.Common.Values.EnumWithDescription.Bool.IEnumBoolItem IEnumBoolPropertyValueData.Value => Value;

    #endregion Visible members

    #region Instance properties

    /// <inheritdoc/>
    public Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Item => ((IEnumBoolValue)WrapperEnumBoolPropertyValue).Item;

    #endregion Instance properties
}
