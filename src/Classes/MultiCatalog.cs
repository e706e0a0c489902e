/*
 * Exposes a wrapped multi-catalog object through the full MDM model interfaces by forwarding each
 * member to the wrapper held in WrapperMultiCatalog. The constructor stores that wrapper,
 * subscribes to it and builds the API identifier, so every later member works against the same
 * object. Object-valued properties are re-wrapped through the factory on every read, while
 * collection properties build their wrapping member once and reuse it. ClassId and IsEntry edits,
 * and adding or removing appointed concepts, go through event loggers. Table settings and formula
 * evaluation are obtained through Registry.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using System;
using System.ComponentModel;
using CatalogizationMultiCatalog = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalog;
using FormulaIAppointedFormula = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula;
using CatalogizationBaseCatalog = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog;
using ProviderLocateableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject;
using ModelAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using PresentationAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using SecurityCatalogWithSecurity = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogWithSecurity;
using SecurityStructureItemWithSecurity = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity;
using TableStructureItemWithTableSettings = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings;
using FormulaFormulaAppointer = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer;
using ClassIdsAbleToHaveClassId = Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId;
using AppointingConceptAppointer = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer;
using StandardReferencesReferenceEntry = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry;
using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal abstract class MultiCatalog : BaseCatalog, IMultiCatalog
{
    /// <summary>
    /// Lazily built collection wrappers, one per collection property; each stays null until its
    /// property is first read and is then reused, so repeated reads return the same collection
    /// object.
    /// </summary>
    private ICollectionWrappingMember<IAppointedFormula> _appointedFormulasMember;
    private ICollectionWrappingMember<IAppointedFormula> _allAppointedFormulasMember;
    private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
    private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
    private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
    
    private ICollectionWrappingMember<IConcept> _conceptsMember;
    private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;
    private ICollectionWrappingMember<IUser> _usersWithOwnTableSettingsMember;

    private readonly IFullMdmFactory _factory;

    public MultiCatalog(
        CatalogizationMultiCatalog wrapperMultiCatalog,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(wrapperMultiCatalog, factory, registry, subscriptionsManager, objectIdMapper)
    {
        // Assigned only after the base constructor has run, so while the base constructor executes
        // this property is still null; the null-conditional operators in WrapperIsAlive and
        // WrapperSignAllDerived tolerate that.
        WrapperMultiCatalog = wrapperMultiCatalog;
        _factory = factory;

        // Subscribes only once the wrapper is stored, because the subscription is made on
        // WrapperMultiCatalog and would otherwise get null.
        MainPropertySubscriber.SubscribeTo(
            WrapperMultiCatalog,
            new SubscriptionInfo(SubscriptionPriority.EventInitiator));
        // The object type is looked up by its name at run time; if ObjectType has no member named
        // MultiCatalog, TryParse returns false and this constructor leaves Identifier unset.
        if (Enum.TryParse("MultiCatalog", out ObjectType type))
        {
            Identifier = new ApiObjectIdentifier(type, WrapperMultiCatalog.ObjectId); 
        }
    }

    #region IMultiCatalog

    /// <summary>
    /// The ??= builds the collection member on the first read and reuses it afterwards; the
    /// property name passed in identifies which member of this object the collection belongs to.
    /// The other collection properties below follow the same pattern.
    /// </summary>
    public IModelCollection<IAppointedFormula> AppointedFormulas =>
        (_appointedFormulasMember ??=
            _factory.CreateCollectionMember<FormulaIAppointedFormula, IAppointedFormula>(
                WrapperMultiCatalog.AppointedFormulas,
                this, nameof(AppointedFormulas))).Collection;

    public IModelCollection<IAppointedFormula> AllAppointedFormulas =>
        (_allAppointedFormulasMember ??=
            _factory.CreateCollectionMember<FormulaIAppointedFormula, IAppointedFormula>(
                WrapperMultiCatalog.AllAppointedFormulas,
                this, nameof(AllAppointedFormulas))).Collection;

    /// <summary>
    /// Unlike the collections, this is not cached: each read wraps the current wrapper reference
    /// anew, and the as cast yields null if the factory result is not an IReference.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    public IReference Reference => _factory.Create(WrapperMultiCatalog.Reference) as IReference;

    public IModelCollection<IAppointedConcept> AppointedConcepts =>
        (_appointedConceptsMember ??=
            _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperMultiCatalog.AppointedConcepts,
                this, nameof(AppointedConcepts))).Collection;

    public IModelCollection<IAppointedConcept> AllAppointedConcepts =>
        (_allAppointedConceptsMember ??=
            _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperMultiCatalog.AllAppointedConcepts,
                this, nameof(AllAppointedConcepts))).Collection;

    public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts =>
        (_effectiveAppointedConceptsMember ??=
            _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperMultiCatalog.EffectiveAppointedConcepts,
                this, nameof(EffectiveAppointedConcepts))).Collection;

    /// <summary>
    /// Declared with new, so it hides any inherited member of the same name; code that reaches this
    /// object through a base-typed reference does not go through this property.
    /// </summary>
    public new CatalogizationMultiCatalog WrapperMultiCatalog { get; }

    public IModelCollection<IConcept> Concepts =>
        (_conceptsMember ??=
            _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(
                WrapperMultiCatalog.Concepts,
                this, nameof(Concepts))).Collection;

    /// <summary>
    /// Re-wrapped on each read; null results from the as cast when the factory returns something
    /// that is not an IConceptAppointer.
    /// </summary>
    public IConceptAppointer SuperAppointer =>
        _factory.Create(WrapperMultiCatalog.SuperAppointer) as IConceptAppointer;

    public IModelCollection<IConceptAppointer> SubAppointers =>
        (_subAppointersMember ??=
            _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(
                WrapperMultiCatalog.SubAppointers,
                this, nameof(SubAppointers))).Collection;

    /// <summary>
    /// No logging on this setter, unlike ClassId and IsEntry below; the value goes straight to the
    /// wrapper.
    /// </summary>
    public bool IsReverseOrder
    {
        get => WrapperMultiCatalog.IsReverseOrder;
        set => WrapperMultiCatalog.IsReverseOrder = value;
    }

    /// <summary>
    /// The cast selects the table-settings view of the same wrapper object, the one also returned
    /// by WrapperStructureItemWithTableSettings.
    /// </summary>
    public IHierarchicalTableSettings TableSettings =>
        _factory.Create(((TableStructureItemWithTableSettings)WrapperMultiCatalog).TableSettings) as IHierarchicalTableSettings;

    public bool TableSettingsAreOverriddenForCurrentUser
    {
        get => ((TableStructureItemWithTableSettings)WrapperMultiCatalog).TableSettingsAreOverriddenForCurrentUser;
        set => ((TableStructureItemWithTableSettings)WrapperMultiCatalog).TableSettingsAreOverriddenForCurrentUser = value;
    }

    public IUserTableSettings TableSettingsForCurrentUser =>
        _factory.Create(((TableStructureItemWithTableSettings)WrapperMultiCatalog).TableSettingsForCurrentUser) as IUserTableSettings;

    public IModelCollection<IUser> UsersWithOwnTableSettings =>
        (_usersWithOwnTableSettingsMember ??=
            _factory.CreateCollectionMember<Security.Extensions.Model.IUser, IUser>(
                WrapperMultiCatalog.UsersWithOwnTableSettings,
                this, nameof(UsersWithOwnTableSettings))).Collection;
    #endregion

    #region IBaseCatalog
    /// <summary>
    /// This and the following Wrapper properties all return the same WrapperMultiCatalog instance,
    /// each typed as a different wrapper interface, so callers working through any of the
    /// implemented interfaces reach one shared wrapper.
    /// </summary>
    public CatalogizationBaseCatalog WrapperBaseCatalog => WrapperMultiCatalog;
    #endregion

    #region ILocateableApiObject
    public ProviderLocateableApiObject WrapperLocateableApiObject => WrapperMultiCatalog;
    #endregion

    #region IAbleToHaveId
    public ModelAbleToHaveId WrapperAbleToHaveId => WrapperMultiCatalog;
    #endregion

    #region IAbleToHaveName
    public PresentationAbleToHaveName WrapperAbleToHaveName => WrapperMultiCatalog;
    #endregion

    #region ICatalogWithSecurity
    public SecurityCatalogWithSecurity WrapperCatalogWithSecurity => WrapperMultiCatalog;
    #endregion

    #region IStructureItemWithSecurity
    public SecurityStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperMultiCatalog;
    #endregion

    #region IStructureItemWithTableSettings
    public TableStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperMultiCatalog; 
    #endregion

    #region IFormulaAppointer
    public FormulaFormulaAppointer WrapperFormulaAppointer => WrapperMultiCatalog;
    #endregion

    #region IAbleToHaveClassId
    public ClassIdsAbleToHaveClassId WrapperAbleToHaveClassId => WrapperMultiCatalog;
    #endregion

    #region IConceptAppointer
    public AppointingConceptAppointer WrapperConceptAppointer => WrapperMultiCatalog;
    #endregion

    #region IReferenceEntry
    public StandardReferencesReferenceEntry WrapperReferenceEntry => WrapperMultiCatalog;
    #endregion

    #region WrapperHandling
    /// <summary>
    /// The wrapper's own storage type enum is translated into ObjectStorageType by EnumConverter
    /// rather than exposed directly.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperMultiCatalog.StorageType);
    public override bool WrapperWriteAccess => WrapperMultiCatalog.WriteAccess;

    public void RecalculateUniqueIdForInheritors()
    {
        WrapperMultiCatalog.RecalculateUniqueIdForInheritors();
    }

    public string GetEffectiveClassId()
    {
        return WrapperMultiCatalog.GetEffectiveClassId();
    }

    /// <summary>
    /// Null arguments are passed on as null through the ?. operators, so how null input is handled
    /// is left to the wrapper; the returned wrapper object is then wrapped by the factory.
    /// </summary>
    public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
    {
        var formulaIAppointedFormula = WrapperMultiCatalog.AddAppointedFormula(
            formulaTargetQualifier?.WrapperFormulaTargetQualifier,
            formula?.WrapperFormula);

        return _factory.Create(formulaIAppointedFormula) as IAppointedFormula;
    }

    /// <summary>
    /// Maps its arguments exactly like AddAppointedFormula, so it checks the same pair that the add
    /// call would receive.
    /// </summary>
    public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
    {
        return WrapperMultiCatalog.CanAddAppointedFormula(
            formulaTargetQualifier?.WrapperFormulaTargetQualifier,
            formula?.WrapperFormula);
    }

    public IAppointedConcept GetAppointedConcept(IConcept concept)
    {
        var wrapperAppointedConcept = WrapperMultiCatalog.GetAppointedConcept(concept?.WrapperConcept);
        return _factory.Create(wrapperAppointedConcept) as IAppointedConcept;
    }

    public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
    {
        var wrapperOverlappedAppointedConcept = WrapperMultiCatalog.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);
        return _factory.Create(wrapperOverlappedAppointedConcept) as IOverlappedAppointedConcept;
    }

    /// <summary>
    /// Reports false when the wrapper reference is null, instead of throwing.
    /// </summary>
    public override bool WrapperIsAlive()
    {
        return WrapperMultiCatalog?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base class is signed first, then the multi-catalog wrapper; the ?. skips the second
        // step when no wrapper is set.
        base.WrapperSignAllDerived();
        WrapperMultiCatalog?.SignAllDerived();
    }

    #endregion WrapperHandling

    #region Partial extension
    /// <summary>
    /// Explicit implementation that forwards to the public Security property, so both interface
    /// paths return the factory-wrapped security object.
    /// </summary>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    IStructureSecurity IStructureItemWithSecurity.Security => Security;

    /// <summary>
    /// Looked up from Registry on every access rather than stored.
    /// </summary>
    private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;
    #endregion
    #region ICatalog

    /// <summary>
    /// A direct cast, so if the factory returns something other than ICatalogSecurity this throws
    /// InvalidCastException instead of yielding null.
    /// </summary>
    public ICatalogSecurity Security => (ICatalogSecurity) _factory.Create(WrapperMultiCatalog.Security);

    public string ClassId
    {
        get => WrapperMultiCatalog.ClassId;
        set
        {
            // The previous value is read first so that a log entry is written only on an actual
            // change; the assignment below runs either way, so setting the same value is a silent
            // no-op write. The lambda tells the logger how to write a value onto a catalog.
            var prev = ClassId;
            if (prev != value)
                Logger.LogPropertyEditing(
                    (catalog, _, newValue) => catalog.ClassId = newValue,
                    WrapperMultiCatalog,
                    StringResources.ClassIdentifier,
                    prev,
                    value);

            WrapperMultiCatalog.ClassId = value;
        }
    }

    public bool IsEntry
    {
        get => WrapperMultiCatalog.IsEntry;
        set
        {
            // Same pattern as ClassId: log only when the value differs, then always assign.
            var prev = IsEntry;
            if (prev != value)
                Logger.LogPropertyEditing(
                    (catalog, _, newValue) => catalog.IsEntry = newValue,
                    WrapperMultiCatalog,
                    StringResources.QuickAccess,
                    prev,
                    value);

            WrapperMultiCatalog.IsEntry = value;
        }
    }

    public IUserTableSettings GetTableSettingsForUser(IUser user)
    {
        // Casts the table-settings view back to the multi-catalog type; both are the same wrapper
        // object. A null user throws here when WrapperUser is read.
        var multiCatalog = (CatalogizationMultiCatalog) WrapperStructureItemWithTableSettings;
        var wrapperUserTableSettings = multiCatalog.GetRoleUser(user.WrapperUser);
        return Registry.Factory.CreateUserTableSettings(wrapperUserTableSettings);
    }

    public IUserTableSettings CreateTableSettingsForUser(IUser user)
    {
        var multiCatalog = (CatalogizationMultiCatalog) WrapperStructureItemWithTableSettings;
        // Uses EnsureRoleUser where GetTableSettingsForUser uses GetRoleUser; otherwise the two
        // methods follow the same steps.
        var wrapperUserTableSettings = multiCatalog.EnsureRoleUser(user.WrapperUser);
        return Registry.Factory.CreateUserTableSettings(wrapperUserTableSettings);
    }

    public IAsyncOperation EvaluateFormulasAsync()
    {
        // Passes this object itself, not the wrapper, so the async operation works through the
        // model interface.
        return Registry.AsyncOperationRegistry.CreateEvaluateAppointerFormulaAsyncOperation(this);
    }

    public IAppointedConcept AddAppointedConcept(IConcept concept)
    {
        // Declared outside the lambda because the add runs inside the logger's action; the result
        // reaches this method only through this captured local, so it is still null unless the
        // logger invokes the action before returning.
        Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;

        ConceptAppointerLogger.LogAddAppointedConcept(
            () => appointedConcept = WrapperMultiCatalog.AddConcept(concept.WrapperConcept),
            WrapperMultiCatalog,
            concept.WrapperConcept);

        return Registry.Factory.CreateAppointedConcept(appointedConcept);
    }

    public bool RemoveAppointedConcept(IConcept concept)
    {
        // The success flag comes from the logger, which receives the removal as an action, so the
        // result depends on the logger returning what RemoveConcept produced. A null concept
        // throws when WrapperConcept is read.
        return ConceptAppointerLogger.LogRemoveAppointedConcept(
            () => WrapperMultiCatalog.RemoveConcept(concept.WrapperConcept),
            WrapperMultiCatalog,
            concept.WrapperConcept);
    }

    #endregion
}
