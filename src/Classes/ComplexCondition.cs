/*
 * Wraps a lower-level complex search condition as an API object that groups child conditions under
 * an And or Or intersection. The constructor stores the wrapped condition, subscribes to its
 * property changes and sets an identifier, and every later member reads or writes through that
 * wrapped object. When the wrapped condition has a link definition end, changes to the
 * intersection type and to the child list are passed as callbacks to the link definition logger,
 * which carries out the change; otherwise the wrapped condition is changed directly. New simple
 * children are built by the condition registry and then attached to the wrapped list.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using System;
using ModelCore = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using ISearchConditionTargetQualifier = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISearchConditionTargetQualifier;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S110:Inheritance tree of classes should not be too deep", Justification = "<Pending>")]
internal class ComplexCondition : Condition,
    Interfaces.IComplexCondition,
    IDeleteableApiObject,
    Interfaces.IPropertyOwnerScope,
    Interfaces.IAbleToHaveId
{
    #region Private fields
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// Stays null until Conditions is first read, then holds the collection member built at that
    /// point.
    /// </summary>
    private ICollectionWrappingMember<ICondition> _conditionsMember;
    #endregion

    #region .ctor
    public ComplexCondition(Properties.Extensions.Model.Search.IComplexCondition wrapperComplexCondition, IFullMdmFactory factory, Extensions.Manual.IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperComplexCondition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperComplexCondition = wrapperComplexCondition;
        _factory = factory;
        // Subscribes to the wrapped condition with very high priority so its property changes
        // reach this wrapper.
        MainPropertySubscriber.SubscribeTo(WrapperComplexCondition, new SubscriptionInfo(SubscriptionPriority.VeryHigh));
        // Identifier is set only if ObjectType has a member named ComplexCondition; otherwise this
        // constructor leaves it unassigned.
        if (Enum.TryParse("ComplexCondition", out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperComplexCondition.ObjectId);
        }
    }
    #endregion
    #region IComplexCondition Members

    /// <summary>
    /// The first read builds a collection member over the wrapped Conditions, with this object as
    /// owner and "Conditions" as member name; later reads reuse the cached member and return its
    /// Collection.
    /// </summary>
    public IModelCollection<ICondition> Conditions => (_conditionsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Search.ICustomCondition, ICondition>(WrapperComplexCondition.Conditions, this, nameof(Conditions))).Collection;
    #endregion

    #region Common Properties

    public Properties.Extensions.Model.Search.IComplexCondition WrapperComplexCondition { get; }

    /// <summary>
    /// Hides the base WrapperCondition and returns the same wrapped object, typed as a custom
    /// condition.
    /// </summary>
    public new ICustomCondition WrapperCondition => WrapperComplexCondition;

    public IDeleteable WrapperDeleteableApiObject => WrapperComplexCondition;

    public Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperComplexCondition;

    public ModelCore.IAbleToHaveId WrapperAbleToHaveId => WrapperComplexCondition;

    public override ObjectStorageType WrapperStorageType => WrapperComplexCondition.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperComplexCondition.WriteAccess;

    #endregion

    #region Methods

    /// <summary>
    /// Returns false when no wrapped condition is held.
    /// </summary>
    public override bool WrapperIsAlive() => WrapperComplexCondition?.IsAlive ?? false;

    public override void WrapperSignAllDerived()
    {
        // The base class is signed first, then the wrapped condition; the wrapped call is skipped
        // when it is null.
        base.WrapperSignAllDerived();
        WrapperComplexCondition?.SignAllDerived();

    }

    /// <summary>
    /// Looked up from the registry on every use rather than cached.
    /// </summary>
    private LinkDefinitionLogger LinkDefinitionLogger => Registry.EventLoggersSource.LinkDefinitionLogger;

    #endregion

    #region Settable Properties

    public IntersectionType IntersectionType
    {
        // The wrapped flag stores true for And and false for Or.
        get => WrapperComplexCondition.IntersectionType ? IntersectionType.And : IntersectionType.Or;
        set
        {
            var oldValue = WrapperComplexCondition.IntersectionType;
            var newValue = value == IntersectionType.And;
            // Setting the current value is a no-op. For example, assigning Or while the flag is
            // false gives oldValue false and newValue false, so nothing is written or logged.
            if (oldValue != newValue)
            {
                var linkDefinitionEnd = WrapperComplexCondition.LinkDefinitionEnd;
                if (linkDefinitionEnd is not null)
                {
                    // The assignment is passed as a lambda so the logger performs it, together
                    // with the old and new flag values.
                    LinkDefinitionLogger.LogLinkDefinitionEndScopePropertiesIntersectionChanging(
                        () => WrapperComplexCondition.IntersectionType = newValue,
                        linkDefinitionEnd,
                        oldValue,
                        newValue);
                }
                else
                {
                    WrapperComplexCondition.IntersectionType = newValue;
                }
            }
        }
    }

    #endregion

    #region Additional Methods
    public Interfaces.ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, Int32 operation, IPropertyValueData data, Interfaces.ILinkDefinitionEnd linkDefinitionEnd = null, Int32 options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient)
    {
        // Registry arguments default to no link definition end, zero options, no id and transient
        // storage.
        var condition = Registry.ConditionRegistry.CreateSimpleCondition(contract, definition, operation, data, linkDefinitionEnd, options, id, storageType);
        // Attaches the child straight to the wrapped list, bypassing AddCondition, so no link
        // definition logging happens here.
        WrapperComplexCondition.AddCondition(condition.WrapperSimpleCondition);
        return condition;
    }

    public Interfaces.ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier, Int32 operation, IPropertyValueData data, Int32 options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient)
    {
        var condition = Registry.ConditionRegistry.CreateSimpleCondition(searchConditionTargetQualifier, operation, data, options, id, storageType);
        WrapperComplexCondition.AddCondition(condition.WrapperSimpleCondition);
        return condition;
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void AddCondition(ICondition condition)
    {
        var linkDefinitionEnd = WrapperComplexCondition.LinkDefinitionEnd;
        // Only simple children are logged. A complex child is added directly even when a link
        // definition end exists.
        if (linkDefinitionEnd is not null &&
            condition.WrapperCondition is Properties.Extensions.Model.Search.ISimpleCondition simpleCondition)
        {
            LinkDefinitionLogger.LogLinkDefinitionEndScopeAddingProperty(
                () => WrapperComplexCondition.AddCondition(condition.WrapperCondition),
                linkDefinitionEnd,
                simpleCondition);
        }
        else
        {
            WrapperComplexCondition.AddCondition(condition?.WrapperCondition);
        }
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public Boolean RemoveCondition(ICondition condition)
    {
        var linkDefinitionEnd = WrapperComplexCondition.LinkDefinitionEnd;
        if (linkDefinitionEnd is not null &&
            condition.WrapperCondition is Properties.Extensions.Model.Search.ISimpleCondition simpleCondition)
        {
            // Removal runs inside the logging call, and the value that call returns is passed back
            // to the caller.
            return LinkDefinitionLogger.LogLinkDefinitionEndScopeRemovingProperty(
                () => WrapperComplexCondition.RemoveCondition(condition.WrapperCondition),
                linkDefinitionEnd,
                simpleCondition);
        }

        // Returns the wrapped RemoveCondition result.
        return WrapperComplexCondition.RemoveCondition(condition?.WrapperCondition);
    }
    #endregion
}
