/*
 * Adapts a wrapper-layer contract property source into the FullMdm API object. Most members
 * forward reads and writes to the wrapped object in WrapperContractPropertySource, and related
 * wrapper objects such as the contract, property source, definitions, formulas and measure units
 * are turned into API types through the factory. The constructor subscribes to the wrapped object,
 * so OnEventProcessingOverride can raise change notifications for DefaultPropertyValue and
 * DefaultMeasureUnit. Writes to those two properties are refused while the owning contract is
 * stored permanently. Formula setting and appointed-formula adding go through event loggers that
 * receive a callback performing the change.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Controller;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using WrapperModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Abstract, so instances come from derived types; the settable flags, DefaultMeasureUnit and
    /// SetDisplayName are virtual so those types can override them.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class ContractPropertySource : ApiObject, IContractPropertySource
    {
        /// <summary>
        /// Cached collection member behind AllFormulas. It stays null until AllFormulas is first
        /// read, and the ??= then reuses it, so every later read returns the same Collection
        /// object.
        /// </summary>
        private ICollectionWrappingMember<IFormula> _allFormulasMember;
        /// <summary>
        /// Cached collection member behind NestedContractPropertySourceWrappers, created lazily and
        /// reused in the same way as _allFormulasMember.
        /// </summary>
        private ICollectionWrappingMember<INestedContractPropertySourceWrapper> _nestedContractPropertySourceWrappersMember;

        /// <summary>
        /// Converts wrapper objects into API objects. Results are cast with as, so a created object
        /// that lacks the requested interface comes back as null rather than throwing.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        public ContractPropertySource(WrapperProperties.Contracts.IContractPropertySource wrapperContractPropertySource, IFullMdmFactory factory, IFullMdmRegistry registry, 
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned first because the subscription and the Identifier below both read
            // WrapperContractPropertySource.
            WrapperContractPropertySource = wrapperContractPropertySource;
            _factory = factory;
            // Routes events published by the wrapped object into OnEventProcessingOverride, with
            // high subscription priority.
            MainPropertySubscriber.SubscribeTo(WrapperContractPropertySource, new SubscriptionInfo(SubscriptionPriority.High), SubscriptionMode.Default);

            // Parses the class name as an ObjectType member. If ObjectType has no member with that
            // exact name, TryParse returns false and Identifier is not assigned here.
            if (Enum.TryParse(nameof(ContractPropertySource), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperContractPropertySource.ObjectId);
        }

        /// <inheritdoc />
        public IContract Contract => _factory.Create(WrapperContractPropertySource.Contract) as IContract;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsMandatoryEnabled => WrapperContractPropertySource.IsMandatoryEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsHiddenEnabled => WrapperContractPropertySource.IsHiddenEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsSpecialEnabled => WrapperContractPropertySource.IsSpecialEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsUniqueEnabled => WrapperContractPropertySource.IsUniqueEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsIndexableEnabled => WrapperContractPropertySource.IsIndexableEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsDynamicEnabled => WrapperContractPropertySource.IsDynamicEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsDisplayedForSelectionEnabled => WrapperContractPropertySource.IsDisplayedForSelectionEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsSetBeforeApplyingEnabled => WrapperContractPropertySource.IsSetBeforeApplyingEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsUsedInModelFamiliesDefaultEnabled => WrapperContractPropertySource.IsUsedInModelFamiliesDefaultEnabled;
        
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsReadOnlyEnabled => WrapperContractPropertySource.IsReadOnlyEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsPublicEnabled => WrapperContractPropertySource.IsPublicEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsDefaultEnabled => WrapperContractPropertySource.IsDefaultEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public int Position
        {
            // Position reads and writes pass straight through to the wrapper, with none of the
            // permanent-storage check used by DefaultPropertyValue.
            get => WrapperContractPropertySource.Position;
            set => WrapperContractPropertySource.Position = value;
        }

        /// <inheritdoc />
        public string AbsoluteCode => WrapperContractPropertySource.AbsoluteCode;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsDefaultIfEmptyEnabled => WrapperContractPropertySource.IsDefaultIfEmptyEnabled;

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Role)]
        public IPropertySource PropertySource => _factory.Create(WrapperContractPropertySource.PropertySource) as IPropertySource;

        /// <inheritdoc />
        public bool IsLinked => WrapperContractPropertySource.IsLinked;

        /// <inheritdoc />
        public WrapperModel.IModelCollection<IFormula> AllFormulas => (_allFormulasMember ??= _factory.CreateCollectionMember<WrapperProperties.Formulas.IFormula, IFormula>(
            WrapperContractPropertySource.AllFormulas, this, nameof(AllFormulas))).Collection;

        /// <inheritdoc />
        public WrapperModel.IModelCollection<INestedContractPropertySourceWrapper> NestedContractPropertySourceWrappers => (_nestedContractPropertySourceWrappersMember ??= _factory.CreateCollectionMember<WrapperProperties.Contracts.INestedContractPropertySourceWrapper, INestedContractPropertySourceWrapper>(
            WrapperContractPropertySource.NestedContractPropertySourceWrappers, this, nameof(NestedContractPropertySourceWrappers))).Collection;

        /// <inheritdoc />
        public Guid Id => WrapperContractPropertySource.Id;

        /// <inheritdoc />
        public WrapperProperties.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => WrapperContractPropertySource;

        /// <inheritdoc />
        public WrapperProperties.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperContractPropertySource;

        /// <inheritdoc />
        public WrapperProperties.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperContractPropertySource;

        /// <inheritdoc />
        public WrapperModel.IAbleToHaveId WrapperAbleToHaveId => WrapperContractPropertySource;

        /// <inheritdoc />
        public WrapperModel.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperContractPropertySource;

        /// <inheritdoc />
        public WrapperProperties.Formulas.IFormulaTargetQualifier WrapperFormulaTargetQualifier => WrapperContractPropertySource;
        /// <inheritdoc />
        public WrapperProperties.Search.ISearchConditionTargetQualifier WrapperSearchConditionTargetQualifier => WrapperContractPropertySource;

        /// <inheritdoc />
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperContractPropertySource.StorageType);

        /// <inheritdoc />
        public override bool WrapperWriteAccess => WrapperContractPropertySource.WriteAccess;

        /// <inheritdoc />
        public string GetAutoGeneratedNamePreview()
        {
            // Delegates entirely to the wrapper; no conversion is needed because the result is a
            // plain string.
            return WrapperContractPropertySource.GetAutoGeneratedNamePreview();
        }

        /// <inheritdoc />
        public IPropertyDefinition GetPropertyDefinition()
        {
            // The wrapper's definition is converted through the factory; the result is null if the
            // created object is not an IPropertyDefinition.
            var propertyDefinition = WrapperContractPropertySource.GetPropertyDefinition();
            return _factory.Create(propertyDefinition) as IPropertyDefinition;
        }

        /// <inheritdoc />
        public IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer)
        {
            // A null formulaAppointer is passed on as a null wrapper appointer rather than
            // throwing here; what the wrapper does with null decides the outcome.
            var formula = WrapperContractPropertySource.GetAppointedFormula(formulaAppointer?.WrapperFormulaAppointer);
            return _factory.Create(formula) as IAppointedFormula;
        }

        /// <inheritdoc />
        public override bool WrapperIsAlive()
        {
            // The ?. and ?? make a missing wrapper count as not alive instead of throwing.
            bool result = WrapperContractPropertySource?.IsAlive ?? false;
            return result;
        }

        /// <inheritdoc />
        public override void WrapperSignAllDerived()
        {
            // Runs the base signing first, then signs the wrapped object's derived members; a null
            // wrapper is skipped.
            base.WrapperSignAllDerived();
            WrapperContractPropertySource?.SignAllDerived();
        }

        /// <inheritdoc />
        public WrapperProperties.Contracts.IContractPropertySource WrapperContractPropertySource { get; }

        /// <inheritdoc />
        public string DisplayName => WrapperContractPropertySource.DisplayName;

        /// <inheritdoc />
        public IPropertyValue DefaultPropertyValue
        {
            // The getter converts through Registry.Factory rather than _factory, and a hard cast
            // is used, so a non-IPropertyValue result throws InvalidCastException.
            get => (IPropertyValue)Registry.Factory.Create(WrapperContractPropertySource.DefaultPropertyValue);
            set
            {                
                // Changing the default value of a source whose contract is stored permanently
                // throws ChangePermanentObjectException before any work is done.
                if (WrapperContractPropertySource.Contract.StorageType == CoreObjectStorageType.Permanent)
                    throw new ChangePermanentObjectException();

                // The definition is cast to the concrete PropertyDefinition to reach its
                // wrapper-level AssignPropertyValue overload, so a different IPropertyDefinition
                // implementation makes the cast throw. A null value is passed as a null wrapper
                // value, and the out result is discarded.
                var propertyDefinition = GetPropertyDefinition();
                ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperContractPropertySource, propertyDefinition.WrapperPropertyDefinition, value?.WrapperPropertyValue, null, out _);
            }
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public virtual IMeasureUnit DefaultMeasureUnit
        {
            // Measure-unit conversion goes through the registry's dedicated CreateMeasureUnit
            // method rather than the general Create.
            get => Registry.Factory.CreateMeasureUnit(WrapperContractPropertySource.DefaultMeasureUnit);
            set
            {
                // Same permanent-contract guard as the DefaultPropertyValue setter; it throws
                // before the wrapper is touched.
                if (WrapperContractPropertySource.Contract.StorageType == CoreObjectStorageType.Permanent)
                    throw new ChangePermanentObjectException();

                // Assigning null clears the wrapper's default measure unit, because
                // value?.WrapperMeasureUnit yields null.
                WrapperContractPropertySource.DefaultMeasureUnit = value?.WrapperMeasureUnit;
            }
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsMandatory
        {
            // This flag and those that follow forward directly to the wrapper in both directions,
            // without the permanent-contract check that guards the default value and measure unit.
            get => WrapperContractPropertySource.IsMandatory;
            set => WrapperContractPropertySource.IsMandatory = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsHidden
        {
            get => WrapperContractPropertySource.IsHidden;
            set => WrapperContractPropertySource.IsHidden = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsSpecial
        {
            get => WrapperContractPropertySource.IsSpecial;
            set => WrapperContractPropertySource.IsSpecial = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsUnique
        {
            get => WrapperContractPropertySource.IsUnique;
            set => WrapperContractPropertySource.IsUnique = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsIndexable
        {
            get => WrapperContractPropertySource.IsIndexable;
            set => WrapperContractPropertySource.IsIndexable = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public virtual bool IsDefaultIfEmpty
        {
            get => WrapperContractPropertySource.IsDefaultIfEmpty;
            set => WrapperContractPropertySource.IsDefaultIfEmpty = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsDynamic
        {
            get => WrapperContractPropertySource.IsDynamic;
            set => WrapperContractPropertySource.IsDynamic = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsPublic
        {
            get => WrapperContractPropertySource.IsPublic;
            set => WrapperContractPropertySource.IsPublic = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsDisplayedForSelection
        {
            get => WrapperContractPropertySource.IsDisplayedForSelection;
            set => WrapperContractPropertySource.IsDisplayedForSelection = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public virtual bool IsSetBeforeApplying
        {
            get => WrapperContractPropertySource.IsSetBeforeApplying;
            set => WrapperContractPropertySource.IsSetBeforeApplying = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public virtual bool IsUsedInModelFamiliesDefault
        {
            get => WrapperContractPropertySource.IsUsedInModelFamiliesDefault;
            set => WrapperContractPropertySource.IsUsedInModelFamiliesDefault = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        public virtual bool IsReadOnly
        {
            get => WrapperContractPropertySource.IsReadOnly;
            set => WrapperContractPropertySource.IsReadOnly = value;
        }

        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Attribute)]
        public virtual bool IsNameManuallySet
        {
            get => WrapperContractPropertySource.IsNameManuallySet;
            set => WrapperContractPropertySource.IsNameManuallySet = value;
        }

        /// <inheritdoc />
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyValueData data) => GetPropertyDefinition().AssignPropertyValue(this, Contract, data);

        /// <inheritdoc />
        public IAsyncOperation SetDefaultMeasureUnitForAllValues() => Registry.AsyncOperationRegistry.CreateSetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation(this);

        /// <inheritdoc />
        public IAsyncOperation SetIsUniqueAsync() => Registry.AsyncOperationRegistry.CreateSetIsUniquePropertyAsyncOperation(this);

        /// <inheritdoc />
        public IAsyncOperation ResetIsUniqueAsync() => Registry.AsyncOperationRegistry.CreateResetIsUniquePropertyAsyncOperation(this);

        /// <inheritdoc />
        public void SetFormula(IPropertyOwner propertyOwner, IFormula formula)
        {
            // Despite the variable name, this is the ownership package's model objects factory,
            // used only to obtain the owner's contract property.
            var formulaAppointer = Registry.PropertiesModelRegistry.OwnershipPackageRegistry.ModelObjectsFactory;
            // Obtains the property linking the owner to this source with FromContractOnly and
            // Undeleting options. A null propertyOwner throws NullReferenceException at this
            // dereference.
            var property = formulaAppointer.CreateContractProperty(propertyOwner.WrapperPropertyOwner, WrapperContractPropertySource, OwnerPropertyOptions.FromContractOnly | OwnerPropertyOptions.Undeleting);

            var oldFormula = property.EvaluationPropertyInfo.Formula;
            // formula must be non-null here, because WrapperFormula is read without a null check.
            var newFormula = formula.WrapperFormula;

            // Static object.Equals treats two nulls as equal, so setting the same formula, or null
            // over null, returns without logging anything.
            if (Equals(oldFormula, newFormula))
                return;

            // The logger receives a callback that ignores its three arguments and reapplies
            // newFormula to the captured property, together with owner, source, old and new
            // formula for the log record.
            Registry.EventLoggersSource.PropertyOwnerLogger.LogSettingFormulaToProperty((_, _, _) => { property.EvaluationPropertyInfo.Formula = newFormula; }, property.PropertyOwner, property.ContractPropertySource, oldFormula, newFormula);

            // The assignment is made directly after logging, so the new formula is in place when
            // SetFormula returns.
            property.EvaluationPropertyInfo.Formula = newFormula;
        }

        /// <inheritdoc />
        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            // Base processing runs first; the checks below only add notifications.
            base.OnEventProcessingOverride(publisher, @event);

            // Any event published by the wrapper's default-value property raises change
            // notifications for both the default measure unit and the default value, so listeners
            // refresh the pair together.
            if (Equals(publisher, WrapperContractPropertySource.DefaultPropertyValueProperty))
            {
                OnPropertyChanged(nameof(DefaultMeasureUnit));
                OnPropertyChanged(nameof(DefaultPropertyValue));
            }

            // A PropertyEvent naming DefaultMeasureUnit raises the same pair. If an event matches
            // both conditions, each notification is raised twice. Other event types give a null
            // name and are ignored.
            if (Equals((@event as WrapperModel.Events.PropertyEvent)?.PropertyName, nameof(DefaultMeasureUnit)))
            {
                OnPropertyChanged(nameof(DefaultMeasureUnit));
                OnPropertyChanged(nameof(DefaultPropertyValue));
            }
        }

        /// <inheritdoc />
        public virtual void SetDisplayName(string newDisplayName) => WrapperContractPropertySource.SetDisplayName(newDisplayName);

        /// <inheritdoc />
        public IAppointedFormula AddAppointedFormula(IFormulaAppointer formulaAppointer, IFormula formula)
        {
            // Adding is done through the formula-appointer event logger, which is handed a
            // callback that performs the addition.
            var eventLogger = Registry.EventLoggersSource.FormulaAppointerLogger;
            // The callback's parameters receive, in order, this source's wrapper, the appointer's
            // wrapper and the formula's wrapper passed after the lambda. A null formula is passed
            // as a null wrapper formula, while a null formulaAppointer throws at the dereference.
            var contractPropertySourceWrapper = eventLogger.LogAddingAppointedFormula(
                (conceptPropertySource, wrapperFormulaAppointer, wrapperFormula) =>
                {
                    // The appointer's wrapper performs the actual addition and returns the new
                    // appointed formula, which the logger hands back.
                    return wrapperFormulaAppointer.AddAppointedFormula(conceptPropertySource, wrapperFormula);
                }, WrapperContractPropertySource, formulaAppointer.WrapperFormulaAppointer, formula?.WrapperFormula);

            // Converts the logger's returned wrapper object to the API type; the result is null if
            // the created object is not an IAppointedFormula.
            return _factory.Create(contractPropertySourceWrapper) as IAppointedFormula;
        }
    }
}
