/*
 * Exposes a wrapped viewpoint catalog through the IViewpointCatalog model interface by forwarding
 * every member to the WrapperViewpointCatalog object set in the other half of this class.
 * Collection members are built lazily through _factory on first read and cached in a private
 * field, so later reads return the Collection of that same member object. Single references and
 * method results are passed through _factory.Create on each call and cast to the expected
 * interface. Scalar properties read and write the wrapped object directly. The Wrapper* properties
 * hand out that same wrapped object typed as each of its interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class ViewpointCatalog : BaseCatalog, IViewpointCatalog
    {
        /// <summary>
        /// Assigned in the constructor in the other half of this class; every lazy collection
        /// getter and every method below that wraps a result goes through it.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Null until AppointedFormulas is first read. The getter then asks the factory for a
        /// member bound to the wrapped AppointedFormulas, this owner and the property name, stores
        /// it here and returns its Collection. Each later ...Member field works the same way for
        /// its own property.
        /// </summary>
        private ICollectionWrappingMember<IAppointedFormula> _appointedFormulasMember;
        public IModelCollection<IAppointedFormula> AppointedFormulas => 
            (_appointedFormulasMember ?? (_appointedFormulasMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula,
                IAppointedFormula>(WrapperViewpointCatalog.AppointedFormulas, this, nameof(AppointedFormulas)))).Collection;

        /// <summary>
        /// Kept apart from the AppointedFormulas member because the two properties read different
        /// collections on the wrapped catalog, even though both yield IAppointedFormula items.
        /// </summary>
        private ICollectionWrappingMember<IAppointedFormula> _allAppointedFormulasMember;
        public IModelCollection<IAppointedFormula> AllAppointedFormulas => 
            (_allAppointedFormulasMember ?? (_allAppointedFormulasMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula,
                IAppointedFormula>(WrapperViewpointCatalog.AllAppointedFormulas, this, nameof(AllAppointedFormulas)))).Collection;

        private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
        public IModelCollection<IAppointedConcept> AppointedConcepts => 
            (_appointedConceptsMember ?? (_appointedConceptsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept,
                IAppointedConcept>(WrapperViewpointCatalog.AppointedConcepts, this, nameof(AppointedConcepts)))).Collection;

        private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => 
            (_allAppointedConceptsMember ?? (_allAppointedConceptsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept,
                IAppointedConcept>(WrapperViewpointCatalog.AllAppointedConcepts, this, nameof(AllAppointedConcepts)))).Collection;

        /// <summary>
        /// Same lazy pattern. This is a third view over appointed concepts, drawn from
        /// EffectiveAppointedConcepts on the wrapped catalog and cached independently of the two
        /// above.
        /// </summary>
        private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => 
            (_effectiveAppointedConceptsMember ?? (_effectiveAppointedConceptsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept,
                IAppointedConcept>(WrapperViewpointCatalog.EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts)))).Collection;

        private ICollectionWrappingMember<IConcept> _conceptsMember;
        public IModelCollection<IConcept> Concepts => 
            (_conceptsMember ?? (_conceptsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept,
                IConcept>(WrapperViewpointCatalog.Concepts, this, nameof(Concepts)))).Collection;

        /// <summary>
        /// Not cached: every read calls _factory.Create again, and the 'as' cast yields null if the
        /// created object is not an IConceptAppointer.
        /// </summary>
        public IConceptAppointer SuperAppointer => _factory.Create(WrapperViewpointCatalog.SuperAppointer) as IConceptAppointer;

        private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;
        public IModelCollection<IConceptAppointer> SubAppointers => 
            (_subAppointersMember ?? (_subAppointersMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer,
                IConceptAppointer>(WrapperViewpointCatalog.SubAppointers, this, nameof(SubAppointers)))).Collection;

        /// <summary>
        /// No local copy: both accessors go straight to the wrapped catalog.
        /// </summary>
        public bool IsReverseOrder { get => WrapperViewpointCatalog.IsReverseOrder; set => WrapperViewpointCatalog.IsReverseOrder = value; }

        /// <summary>
        /// Tagged as a role for the meta-member attribute. Like SuperAppointer, it is wrapped anew
        /// on each read and is null if the result is not an IReference.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IReference Reference => _factory.Create(WrapperViewpointCatalog.Reference) as IReference;

        private ICollectionWrappingMember<IViewpointGroup> _viewpointGroupsMember;
        public IModelCollection<IViewpointGroup> ViewpointGroups => 
            (_viewpointGroupsMember ?? (_viewpointGroupsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroup,
                IViewpointGroup>(WrapperViewpointCatalog.ViewpointGroups, this, nameof(ViewpointGroups)))).Collection;

        /// <summary>
        /// Three table-settings views come from the wrapped object: the shared settings here, the
        /// per-user override flag below and the current user's own settings. The two settings
        /// objects are re-wrapped through the factory on every read.
        /// </summary>
        public IHierarchicalTableSettings TableSettings => _factory.Create(WrapperViewpointCatalog.TableSettings) as IHierarchicalTableSettings;

        public bool TableSettingsAreOverriddenForCurrentUser { get => WrapperViewpointCatalog.TableSettingsAreOverriddenForCurrentUser; set => WrapperViewpointCatalog.TableSettingsAreOverriddenForCurrentUser = value; }

        public IUserTableSettings TableSettingsForCurrentUser => _factory.Create(WrapperViewpointCatalog.TableSettingsForCurrentUser) as IUserTableSettings;

        /// <summary>
        /// Lists users holding their own table settings. GetTableSettingsForUser and
        /// CreateTableSettingsForUser in the other half read or add such per-user entries.
        /// </summary>
        private ICollectionWrappingMember<IUser> _usersWithOwnTableSettingsMember;
        public IModelCollection<IUser> UsersWithOwnTableSettings => 
            (_usersWithOwnTableSettingsMember ?? (_usersWithOwnTableSettingsMember = _factory.CreateCollectionMember<
                Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser,
                IUser>(WrapperViewpointCatalog.UsersWithOwnTableSettings, this, nameof(UsersWithOwnTableSettings)))).Collection;

        /// <summary>
        /// Every Wrapper* property from here down returns the one WrapperViewpointCatalog instance,
        /// only typed as a different interface. Code using any of them, such as
        /// WrapperStructureItemWithTableSettings or WrapperPropertyOwnerScope in the other half,
        /// therefore talks to the same object.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroupOwner WrapperViewpointGroupOwner => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogWithSecurity WrapperCatalogWithSecurity => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperViewpointCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperViewpointCatalog;

        /// <summary>
        /// Converts the wrapped object's StorageType into the ObjectStorageType enum through
        /// EnumConverter. Because it overrides a base member, base-class code sees the wrapped
        /// value.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperViewpointCatalog.StorageType);

        public override bool WrapperWriteAccess => WrapperViewpointCatalog.WriteAccess;

        /// <summary>
        /// Plain pass-through; nothing is returned, so nothing needs wrapping.
        /// </summary>
        public void RecalculateUniqueIdForInheritors()
        {
              WrapperViewpointCatalog.RecalculateUniqueIdForInheritors();
        }
                    
        public string GetEffectiveClassId()
        {
            return WrapperViewpointCatalog.GetEffectiveClassId();
        }
                    
        /// <summary>
        /// Each model argument is unwrapped with ?., so a null argument reaches the wrapped call as
        /// null instead of throwing here. The result is re-wrapped by the factory and becomes null
        /// if it is not an IAppointedFormula.
        /// </summary>
        public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            var result = WrapperViewpointCatalog.AddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
            return _factory.Create(result) as IAppointedFormula;
        }
                    
        /// <summary>
        /// Takes the same unwrapped arguments as AddAppointedFormula, so a caller can check the
        /// exact pair before adding it.
        /// </summary>
        public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            return WrapperViewpointCatalog.CanAddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
        }
                    
        public IAppointedConcept GetAppointedConcept(IConcept concept)
        {
            var result = WrapperViewpointCatalog.GetAppointedConcept(concept?.WrapperConcept);
            return _factory.Create(result) as IAppointedConcept;
        }
                    
        /// <summary>
        /// The appointed concept is unwrapped through WrapperAppointedConcept, and the result is
        /// wrapped back as IOverlappedAppointedConcept, or null on a type mismatch.
        /// </summary>
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            var result = WrapperViewpointCatalog.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);
            return _factory.Create(result) as IOverlappedAppointedConcept;
        }
                    
        /// <summary>
        /// Membership is decided by the wrapped catalog; a null owner is passed on as null.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner)
        {
            return WrapperViewpointCatalog.Contains(propertyOwner?.WrapperPropertyOwner);
        }

        /// <summary>
        /// Comparing with true turns the nullable result into false both when the wrapped catalog
        /// is null and when it reports it is not alive.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperViewpointCatalog?.IsAlive == true;
        }

        /// <summary>
        /// Base work runs first, then the wrapped catalog is signed; the ?. skips that second step
        /// when there is no wrapped object.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperViewpointCatalog?.SignAllDerived();
        }
    }
}
