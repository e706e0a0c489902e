/*
 * Wraps a properties-model concept property source for the FullMdm API. Reads go straight to the
 * wrapped object. Most writes go through the concept event logger, which receives a lambda that
 * makes the change, the owning concept, the wrapped source, a resource label, and the old and new
 * values. The constructor stores the wrapped object, subscribes the main property subscriber to it
 * and, when one exists, to its default value property, and then tries to build an identifier.
 * Every setter and SetDisplayName does nothing when the new value equals the current one.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Api.Service.Internal.EventLog;
    using Api.Service.Lattices.Logbook;
    using Common;
    using Engine.Core.Exceptions;
    using Extensions;
    using Extensions.Manual;
    using Interfaces;
    using Polynom.Common.Subscriptions;
    using Polynom.Engine.Core.Entity;
    using Properties.Extensions.Model.Concepts.Customizing;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welletec.Polynom.Wrapper.FullMdm.Resources;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ConceptPropertySource : ContractPropertySource, Interfaces.IConceptPropertySource
    {
        /// <summary>
        /// Kept so that Concept can turn the wrapped concept into an API object.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        
        #region Members

        #region Is inherited

        /// <summary>
        /// Read straight from the wrapped source; there is no setter and no logging.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsInherited => WrapperConceptPropertySource.IsInherited;

        #endregion

        #region Concept

        /// <summary>
        /// Because of the as-cast, this is null whenever the factory returns something that does
        /// not implement IConcept.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IConcept Concept =>
            _factory.Create(WrapperConceptPropertySource.Concept) as IConcept;

        #endregion

        #endregion

        /// <summary>
        /// This and the Wrapper properties below all return the same WrapperConceptPropertySource
        /// instance, each typed as a different model interface it implements.
        /// </summary>
        public Properties.Extensions.Model.Contracts.IContractPropertySource WrapperContractPropertySource => WrapperConceptPropertySource;

        public Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => WrapperConceptPropertySource;

        public Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperConceptPropertySource;

        public Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperConceptPropertySource;

        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperConceptPropertySource;

        public Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperConceptPropertySource;

        public Properties.Extensions.Model.Formulas.IFormulaTargetQualifier WrapperFormulaTargetQualifier => WrapperConceptPropertySource;

        public Properties.Extensions.Model.Search.ISearchConditionTargetQualifier WrapperSearchConditionTargetQualifier => WrapperConceptPropertySource;

        /// <summary>
        /// The wrapped storage type is converted to the API enum through the ToObjectStorageType
        /// extension on each read.
        /// </summary>
        public override Enums.ObjectStorageType WrapperStorageType => WrapperConceptPropertySource.StorageType
            .ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperConceptPropertySource.WriteAccess;

        /// <summary>
        /// Forwards directly to the wrapped source. Unlike SetDisplayName, it skips the equality
        /// check, the logger and the permanent-contract check.
        /// </summary>
        public void SetDisplayNameIncludingInheritors(string newDisplayName)
        {
            WrapperConceptPropertySource.SetDisplayNameIncludingInheritors(newDisplayName);
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapped source reads as not alive instead of throwing.
            return WrapperConceptPropertySource?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class signs its derived state first, then the wrapped source signs its own;
            // the null-conditional skips the second step when there is no wrapped source.
            base.WrapperSignAllDerived();
            WrapperConceptPropertySource?.SignAllDerived();
        }

        /// <summary>
        /// Looked up from the registry on every access, not cached, so it follows whatever logger
        /// the registry currently holds.
        /// </summary>
        private ConceptLogger ConceptLogger => Registry.EventLoggersSource.ConceptLogger;

        public ConceptPropertySource(
            Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource wrapperConceptPropertySource,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperConceptPropertySource, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // The get-only property can only be set here, and it must be set before the
            // subscription calls below because they read it.
            WrapperConceptPropertySource = wrapperConceptPropertySource;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(
                WrapperConceptPropertySource,
                new SubscriptionInfo(SubscriptionPriority.Normal),
                SubscriptionMode.Default);

            // The default value property is optional, so it is subscribed to only when present;
            // all subscriptions use normal priority and the default mode.
            if (WrapperConceptPropertySource.DefaultPropertyValueProperty != null)
            {
                MainPropertySubscriber.SubscribeTo(
                    WrapperConceptPropertySource.DefaultPropertyValueProperty,
                    new SubscriptionInfo(SubscriptionPriority.Normal),
                    SubscriptionMode.Default);
            }

            // The class name is parsed as an ObjectType member. If the enum has no member named
            // ConceptPropertySource, this constructor leaves Identifier unassigned.
            if (System.Enum.TryParse(nameof(ConceptPropertySource), out Enums.ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperConceptPropertySource.ObjectId);
            }
        }

        #region Properties

        /// <summary>
        /// Every boolean setter in this region follows one pattern. It reads the current value
        /// through its own getter and returns without logging if the value is unchanged. Otherwise
        /// it hands the logger a lambda that assigns the value on the wrapped source, so the write
        /// happens only when the logger runs it. For example, setting true when the wrapped value
        /// is already true logs nothing and writes nothing.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsMandatory
        {
            get => WrapperConceptPropertySource.IsMandatory;
            set
            {
                // Read through the getter, so the comparison uses the wrapped object's live state,
                // not a cached copy.
                var previousValue = IsMandatory;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            // The lambda's newValue is its own parameter, supplied by the logger,
                            // and its middle argument is ignored.
                            conceptPropertySource.IsMandatory = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.IsMandatory,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsHidden
        {
            get => WrapperConceptPropertySource.IsHidden;
            set
            {
                var previousValue = IsHidden;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsHidden = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.IsHidden,
                        previousValue,
                        newValue);
                }
            }
        }

        /// <summary>
        /// The label passed to the logger for this property is the Slide resource.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsSpecial
        {
            get => WrapperConceptPropertySource.IsSpecial;
            set
            {
                var previousValue = IsSpecial;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            // Assigns IsSpecial on the source the logger passes in, which is the
                            // WrapperConceptPropertySource given below.
                            conceptPropertySource.IsSpecial = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.Slide,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsUnique
        {
            get => WrapperConceptPropertySource.IsUnique;
            set
            {
                var previousValue = IsUnique;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsUnique = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.IsUnique,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsIndexable
        {
            get => WrapperConceptPropertySource.IsIndexable;
            set
            {
                var previousValue = IsIndexable;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsIndexable = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.IsIndexable,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsDefaultIfEmpty
        {
            get => WrapperConceptPropertySource.IsDefaultIfEmpty;
            set
            {
                var previousValue = IsDefaultIfEmpty;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsDefaultIfEmpty = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.IsDefaultIfEmpty,
                        previousValue,
                        newValue);
                }
            }
        }

        /// <summary>
        /// The label passed to the logger for this property is the Additional resource.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsDynamic
        {
            get => WrapperConceptPropertySource.IsDynamic;
            set
            {
                var previousValue = IsDynamic;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsDynamic = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.Additional,
                        previousValue,
                        newValue);
                }
            }
        }

        /// <summary>
        /// Unlike the boolean properties, this value is held as an API wrapper object, so the
        /// getter and the lambda convert between the API type and the model type.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override IMeasureUnit DefaultMeasureUnit
        {
            // Reads through WrapperContractPropertySource, which is the same wrapped instance, and
            // wraps the model unit through the registry factory on every read.
            get => Registry.Factory.CreateMeasureUnit(WrapperContractPropertySource.DefaultMeasureUnit);
            set
            {
                var previousValue = DefaultMeasureUnit;
                var newValue = value;
                // Both operands are typed as the IMeasureUnit interface, so != compares
                // references, not unit contents.
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing<IMeasureUnit>(
                        (conceptPropertySource, _, newValue) =>
                        {
                            // This check runs inside the lambda, so it is evaluated when the
                            // logger applies the change. It tests the storage type of the
                            // contract, not of this property source, and throws rather than
                            // writing when that type is Permanent.
                            if (WrapperContractPropertySource.Contract.StorageType == CoreObjectStorageType.Permanent)
                            {
                                throw new ChangePermanentObjectException();
                            }

                            // A null unit is passed through as null, which clears the default unit
                            // on the wrapped source.
                            conceptPropertySource.DefaultMeasureUnit = newValue?.WrapperMeasureUnit;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.DefaultMeasureUnit,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsDisplayedForSelection
        {
            get => WrapperConceptPropertySource.IsDisplayedForSelection;
            set
            {
                var previousValue = IsDisplayedForSelection;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsDisplayedForSelection = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.DisplayedForSelection,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsSetBeforeApplying
        {
            get => WrapperConceptPropertySource.IsSetBeforeApplying;
            set
            {
                var previousValue = IsSetBeforeApplying;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsSetBeforeApplying = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.SetBeforeApplying,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsUsedInModelFamiliesDefault
        {
            get => WrapperConceptPropertySource.IsUsedInModelFamiliesDefault;
            set
            {
                var previousValue = IsUsedInModelFamiliesDefault;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsUsedInModelFamiliesDefault = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.UsedInModelFamiliesDefault,
                        previousValue,
                        newValue);
                }
            }
        }

        /// <summary>
        /// The label passed to the logger for this property is the DisallowChanges resource.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsReadOnly
        {
            get => WrapperConceptPropertySource.IsReadOnly;
            set
            {
                var previousValue = IsReadOnly;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsReadOnly = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.DisallowChanges,
                        previousValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override bool IsNameManuallySet
        {
            get => WrapperConceptPropertySource.IsNameManuallySet;
            set
            {
                var previousValue = IsNameManuallySet;
                var newValue = value;
                if (previousValue != newValue)
                {
                    ConceptLogger.LogConceptPropertySourcePropertyEditing(
                        (conceptPropertySource, _, newValue) =>
                        {
                            conceptPropertySource.IsNameManuallySet = newValue;
                        },
                        WrapperConceptPropertySource.Concept,
                        WrapperConceptPropertySource,
                        StringResources.NameManuallySet,
                        previousValue,
                        newValue);
                }
            }
        }

        #endregion

        /// <summary>
        /// Set once in the constructor. Every Wrapper view above returns this same object.
        /// </summary>
        public Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource WrapperConceptPropertySource { get; }

        /// <summary>
        /// Builds a new list on each access. It asks the wrapped source for statistics recursively,
        /// including deleted items, with every delete-statistic option, and wraps each item through
        /// the registry factory.
        /// </summary>
        public IReadOnlyList<IStatisticItem> Statistic =>
            WrapperConceptPropertySource.GetStatistic(
                    Common.Extensions.Statistic.StatisticOptions.Recursively|Common.Extensions.Statistic.StatisticOptions.IncludeDeleted,
                    ConceptPropertySourceDeleteStatisticOptions.All,
                    Registry.PropertiesModelRegistry)
                .Items
                .Select(
                    item =>
                    {
                        return Registry.Factory.CreateStatisticItem(item);
                    })
                .ToList();

        /// <summary>
        /// The otherEnd argument comes first in this signature, but the call below passes thisEnd
        /// first. Both items are dereferenced without checks, so neither may be null.
        /// </summary>
        public void AssignLinkedProperty(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem)
        {
            // Fetched from the factory on each call and passed through unchanged as the last
            // argument of the link call.
            var hasLogging = Registry.Factory.GetCheckLinkScopesFunc();
            
            // Sets the link on the definition end of the underlying property source, recording
            // this wrapped concept property source as the owner of the link.
            WrapperConceptPropertySource.PropertySource.LinkDefinitionEnd.SetLinkedPropertyElement(
                thisEndLinkableItem.WrapperLinkable,
                otherEndLinkableItem.WrapperLinkable,
                WrapperConceptPropertySource,
                hasLogging);
        }

        /// <summary>
        /// Overrides the base to route renames through the concept logger. Strings compare by value
        /// here, so renaming to the same text logs nothing.
        /// </summary>
        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public override void SetDisplayName(string newDisplayName)
        {
            var previousValue = WrapperConceptPropertySource.DisplayName;
            if (previousValue != newDisplayName)
            {
                // As with DefaultMeasureUnit, the permanent-contract check sits inside the lambda
                // and throws ChangePermanentObjectException instead of renaming when the contract
                // is Permanent.
                ConceptLogger.LogConceptPropertySourcePropertyEditing(
                    (conceptPropertySource, _, newValue) =>
                    {
                        if (WrapperContractPropertySource.Contract.StorageType == CoreObjectStorageType.Permanent)
                        {
                            throw new ChangePermanentObjectException();
                        }

                        conceptPropertySource.SetDisplayName(newValue);
                    },
                    WrapperConceptPropertySource.Concept,
                    WrapperConceptPropertySource,
                    StringResources.Name,
                    previousValue,
                    newDisplayName);
            }
        }
    }
}
