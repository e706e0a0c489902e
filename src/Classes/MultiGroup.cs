/*
 * Wraps a multi group model object and exposes it through the API interfaces. The constructor
 * stores the wrapped group, subscribes to it and builds the object identifier, so every member
 * below can rely on WrapperMultiGroup being set. Collection properties build their wrapping member
 * through the factory on first read and cache it in a field, while single-object properties ask
 * the factory for a wrapper on every read. The setters of IsEntry, ClassId and IconCode skip
 * unchanged values and pass real changes to the logger as a lambda that writes the wrapped group.
 * Adding or removing appointed concepts goes through the concept appointer logger, and deletion
 * goes through the general logger.
 */
#pragma warning disable CA1822
#pragma warning disable CA1002
#pragma warning disable CA1861
#pragma warning disable CA1069
#pragma warning disable CA1045
#pragma warning disable CA1044
#pragma warning disable CA1062
#pragma warning disable CA1716
using Welletec.Polynom.Api.Service.Internal.EventLog;
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <summary>
/// Each of the Wrapper* properties below returns the same wrapped IMultiGroup object, only typed as
/// a different model interface.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class MultiGroup : BaseGroup, IMultiGroup, IFormulaAppointer
{
    /// <summary>
    /// Each of these cache fields stays null until its property is first read; after that the same
    /// member, and so the same Collection instance, is returned on every later read.
    /// </summary>
    private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
    private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
    private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
    private ICollectionWrappingMember<IConcept> _conceptsMember;
    private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;
    private ICollectionWrappingMember<IAppointedFormula> _appointedFormulasMember;
    private ICollectionWrappingMember<IAppointedFormula> _allAppointedFormulasMember;
    private ICollectionWrappingMember<IUser> _usersWithOwnTableSettingsMember;
    private ICollectionWrappingMember<IMultiCatalogedItem> _multiCatalogedItemsMember;
    /// <summary>
    /// The constructor keeps its own reference to the factory for creating wrappers and collection
    /// members; some methods use Registry.Factory instead.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    public MultiGroup(Properties.Extensions.Model.Catalogization.IMultiGroup wrapperMultiGroup, IFullMdmFactory factory,
        IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperMultiGroup, factory, registry, subscriptionsManager, objectIdMapper)
    {
        // Assigned before SubscribeTo and the identifier step, because both read
        // WrapperMultiGroup.
        WrapperMultiGroup = wrapperMultiGroup;
        _factory = factory;

        MainPropertySubscriber.SubscribeTo(WrapperMultiGroup, new SubscriptionInfo(SubscriptionPriority.Maximum), SubscriptionMode.Filtered);
        // nameof gives the literal "MultiGroup", so Identifier is set here only when ObjectType
        // has a member of that name; otherwise this constructor leaves Identifier as the base
        // constructor set it.
        if (Enum.TryParse<ObjectType>(nameof(MultiGroup), out var objectType))
        {
            this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperMultiGroup.ObjectId);
        }
    }

    /// <summary>
    /// The ??= makes the first read create the member from WrapperMultiGroup.AppointedConcepts and
    /// store it; a second read skips the factory and returns the cached member's Collection.
    /// </summary>
    public IModelCollection<IAppointedConcept> AppointedConcepts => (_appointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperMultiGroup.AppointedConcepts, this, nameof(AppointedConcepts))).Collection;
    public IModelCollection<IAppointedConcept> AllAppointedConcepts => (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperMultiGroup.AllAppointedConcepts, this, nameof(AllAppointedConcepts))).Collection;
    public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperMultiGroup.EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts))).Collection;
    public IModelCollection<IConcept> Concepts => (_conceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperMultiGroup.Concepts, this, nameof(Concepts))).Collection;
    /// <summary>
    /// Not cached: every read asks the factory again, and the as cast yields null when the result
    /// is not an IConceptAppointer.
    /// </summary>
    public IConceptAppointer SuperAppointer => _factory.Create(WrapperMultiGroup.SuperAppointer) as IConceptAppointer;
    public IModelCollection<IConceptAppointer> SubAppointers => (_subAppointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(WrapperMultiGroup.SubAppointers, this, nameof(SubAppointers))).Collection;

    /// <summary>
    /// Reads and writes go straight to the wrapped group, with no change check or logger call,
    /// unlike IsEntry.
    /// </summary>
    public bool IsReverseOrder
    {
        get => WrapperMultiGroup.IsReverseOrder;
        set => WrapperMultiGroup.IsReverseOrder = value;
    }

    public IModelCollection<IAppointedFormula> AppointedFormulas => (_appointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperMultiGroup.AppointedFormulas, this, nameof(AppointedFormulas))).Collection;
    public IModelCollection<IAppointedFormula> AllAppointedFormulas => (_allAppointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperMultiGroup.AllAppointedFormulas, this, nameof(AllAppointedFormulas))).Collection;
    /// <summary>
    /// Like SuperAppointer, a wrapper is requested on each read, and it is null when the factory
    /// result is not an IHierarchicalTableSettings.
    /// </summary>
    public IHierarchicalTableSettings TableSettings => _factory.Create(WrapperMultiGroup.TableSettings) as IHierarchicalTableSettings;

    public bool TableSettingsAreOverriddenForCurrentUser
    {
        get => WrapperMultiGroup.TableSettingsAreOverriddenForCurrentUser;
        set => WrapperMultiGroup.TableSettingsAreOverriddenForCurrentUser = value;
    }

    public IUserTableSettings TableSettingsForCurrentUser => _factory.Create(WrapperMultiGroup.TableSettingsForCurrentUser) as IUserTableSettings;
    public IModelCollection<IUser> UsersWithOwnTableSettings => (_usersWithOwnTableSettingsMember ??= _factory.CreateCollectionMember<Security.Extensions.Model.IUser, IUser>(WrapperMultiGroup.UsersWithOwnTableSettings, this, nameof(UsersWithOwnTableSettings))).Collection;
    public IModelCollection<IMultiCatalogedItem> MultiCatalogedItems => (_multiCatalogedItemsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Catalogization.IMultiCatalogedItem, IMultiCatalogedItem>(WrapperMultiGroup.MultiCatalogedItems, this, nameof(MultiCatalogedItems))).Collection;
    /// <summary>
    /// Set once in the constructor and never reassigned.
    /// </summary>
    public Properties.Extensions.Model.Catalogization.IMultiGroup WrapperMultiGroup { get; }
    public Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => WrapperMultiGroup;
    /// <summary>
    /// Unlike its neighbours this uses an explicit cast, so it throws InvalidCastException if the
    /// wrapped group does not implement ILocateableApiObject.
    /// </summary>
    public Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => (Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperMultiGroup;
    public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperMultiGroup;
    public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperMultiGroup;
    public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperMultiGroup;
    public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperMultiGroup;
    public Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry => WrapperMultiGroup;
    public Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperMultiGroup;
    public IDeleteable WrapperDeleteableApiObject => WrapperMultiGroup;
    public Properties.Extensions.Model.Catalogization.Security.IGroupWithSecurity WrapperGroupWithSecurity => WrapperMultiGroup;
    public Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperMultiGroup;
    public Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperMultiGroup;
    public Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperMultiGroup;
    public Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperMultiGroup;
    public Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon => WrapperMultiGroup;
    /// <summary>
    /// The wrapped storage type is mapped to the API ObjectStorageType by EnumConverter rather than
    /// returned as is.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperMultiGroup.StorageType);
    public override bool WrapperWriteAccess => WrapperMultiGroup.WriteAccess;
    /// <summary>
    /// Looked up through Registry on every access instead of being stored in a field.
    /// </summary>
    private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

    /// <summary>
    /// Each read wraps WrapperGroupWithSecurity.Security in a new group-security object from
    /// Registry.Factory.
    /// </summary>
    public IGroupSecurity Security => Registry.Factory.CreateGroupSecurity(WrapperGroupWithSecurity.Security);

    public bool IsEntry
    {
        get => WrapperMultiGroup.IsEntry;
        set
        {
            // The old value is read through the getter, so the comparison is against the wrapped
            // group's current state.
            var oldValue = IsEntry;
            var newValue = value;
            // Setting the same value does nothing; for example, setting true while IsEntry is
            // already true makes no logger call.
            if (oldValue != newValue)
            {
                // The lambda's second parameter is ignored; the lambda assigns the new value to
                // the object it receives, and the logger is given WrapperMultiGroup as that
                // object.
                Logger.LogPropertyEditing(
                    (catalogNode, _, newValue) => catalogNode.IsEntry = newValue,
                    WrapperMultiGroup,
                    StringResources.QuickAccess,
                    oldValue, newValue);
            }
        }
    }

    public string ClassId
    {
        get => WrapperMultiGroup.ClassId;
        set
        {
            var oldValue = ClassId;
            var newValue = value;
            // String != compares values, so "A" to "A" is skipped while null to an empty string
            // counts as a change and reaches the logger.
            if (oldValue != newValue)
            {
                Logger.LogPropertyEditing(
                    (catalogNode, _, newValue) => catalogNode.ClassId = newValue,
                    WrapperMultiGroup,
                    StringResources.ClassIdentifier,
                    oldValue,
                    newValue);
            }
        }
    }

    public int IconCode
    {
        get => WrapperMultiGroup.IconCode;
        set
        {
            var oldValue = IconCode;
            var newValue = value;
            if (oldValue != newValue)
            {
                // Only IconCode has this fallback: with no Logger the code is written directly,
                // whereas IsEntry and ClassId call Logger without a null check.
                if (Logger != null)
                {
                    Logger.LogPropertyEditing(
                        (group, _, newValue) => group.IconCode = newValue,
                        WrapperMultiGroup,
                        StringResources.IconCode,
                        oldValue,
                        newValue);
                }
                else
                {
                    WrapperMultiGroup.IconCode = newValue;
                }
            }
        }
    }

    public IAppointedConcept AddAppointedConcept(IConcept concept)
    {
        // Captured by the lambda below; it stays null unless the action passed to the logger is
        // invoked, and that null is then what CreateAppointedConcept receives.
        Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;


        // Unlike GetAppointedConcept, concept is dereferenced without ?., so the caller must pass
        // a non-null concept.
        ConceptAppointerLogger.LogAddAppointedConcept(() => { appointedConcept = WrapperMultiGroup.AddConcept(concept.WrapperConcept); }, WrapperMultiGroup, concept.WrapperConcept);

        return Registry.Factory.CreateAppointedConcept(appointedConcept);
    }

    public bool RemoveAppointedConcept(IConcept concept)
    {
        // The result is whatever the logger returns for the removal action; concept must be
        // non-null here too.
        return ConceptAppointerLogger.LogRemoveAppointedConcept(() => WrapperMultiGroup.RemoveConcept(concept.WrapperConcept), WrapperMultiGroup, concept.WrapperConcept);
    }

    public IAppointedConcept GetAppointedConcept(IConcept concept)
    {
        // A null concept is passed on as a null wrapped concept rather than rejected.
        var appointedConcept = WrapperMultiGroup.GetAppointedConcept(concept?.WrapperConcept);
        return _factory.Create(appointedConcept) as IAppointedConcept;
    }

    public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
    {
        var overlappedAppointedConcept = WrapperMultiGroup.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);
        return _factory.Create(overlappedAppointedConcept) as IOverlappedAppointedConcept;
    }

    /// <summary>
    /// Formulas are not evaluated here; the registry builds an async operation for this appointer
    /// and the caller drives it.
    /// </summary>
    public IAsyncOperation EvaluateFormulasAsync()
    {
        return Registry.AsyncOperationRegistry.CreateEvaluateAppointerFormulaAsyncOperation(this);
    }

    public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier,
        IFormula formula)
    {
        // Null arguments reach the wrapped group as nulls; the result is null when the factory's
        // wrapper is not an IAppointedFormula.
        var appointedFormula = WrapperMultiGroup.AddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
        return _factory.Create(appointedFormula) as IAppointedFormula;
    }

    /// <summary>
    /// Takes the same arguments as AddAppointedFormula and only reports the wrapped group's answer,
    /// changing nothing.
    /// </summary>
    public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
    {
        return WrapperMultiGroup.CanAddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
    }

    public IUserTableSettings GetTableSettingsForUser(IUser user)
    {
        // Calls GetRoleUser, whereas CreateTableSettingsForUser calls EnsureRoleUser; both wrap
        // the result through Registry.Factory, and user must be non-null.
        var userTableSettings = WrapperStructureItemWithTableSettings.GetRoleUser(user.WrapperUser);
        return Registry.Factory.CreateUserTableSettings(userTableSettings);
    }

    public IUserTableSettings CreateTableSettingsForUser(IUser user)
    {
        var userTableSettings = WrapperStructureItemWithTableSettings.EnsureRoleUser(user.WrapperUser);
        return Registry.Factory.CreateUserTableSettings(userTableSettings);
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem)
    {
        // Calls the wrapped group directly with no logger, unlike Delete; a null item is passed on
        // as null.
        return WrapperMultiGroup.RemoveMultiCatalogedItem(multiCatalogedItem?.WrapperMultiCatalogedItem);
    }

    public void RecalculateUniqueIdForInheritors()
    {
        WrapperMultiGroup.RecalculateUniqueIdForInheritors();
    }

    public string GetEffectiveClassId()
    {
        return WrapperMultiGroup.GetEffectiveClassId();
    }

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    IStructureSecurity IStructureItemWithSecurity.Security => Security;

    public void Delete()
    {
        // Deletion runs inside the logger call as a lambda.
        Logger.LogDeleting(() =>
            WrapperMultiGroup.Delete(), WrapperMultiGroup);
    }

    public override bool WrapperIsAlive()
    {
        // A null wrapped group is reported as not alive instead of throwing.
        return WrapperMultiGroup?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base class signs its part first; the ?. then skips the wrapped group when it is
        // null.
        base.WrapperSignAllDerived();
        WrapperMultiGroup?.SignAllDerived();
    }
}
#pragma warning restore CA1069
#pragma warning restore CA1062
#pragma warning restore CA1822
#pragma warning restore CA1002
#pragma warning restore CA1861
#pragma warning restore CA1045
#pragma warning restore CA1044
#pragma warning restore CA1716
