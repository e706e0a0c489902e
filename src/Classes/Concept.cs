/*
 * Adapts a concept from the properties model to the FullMdm API interface. Reads and queries go to
 * the wrapped concept, and each wrapped result is turned back into an API object by the injected
 * factory or by the registry's factory. Collection properties are built on first read and cached
 * in private fields, so later reads reuse the same collection member. Changes to name, code and
 * description, deletion, and adding or removing property sources all go through the concept event
 * logger, which receives a delegate that performs the change. The constructor stores the wrapped
 * concept, subscribes to it and sets the identifier.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal partial class Concept : ApiObject, IConcept
    {
        #region Collections 

        /// <summary>
        /// Cached collection members: each field starts null, is created on the first read of its
        /// matching property through the ??= pattern, and is then reused for every later read.
        /// </summary>
        private ICollectionWrappingMember<IPropertySource> _allPropertySourcesMember = null;

        private ICollectionWrappingMember<IContractPropertySource> _contractPropertySourcesMember = null;

        private ICollectionWrappingMember<IPropertySource> _propertySourcesMember = null;

        private ICollectionWrappingMember<IConceptAppointer> _appointersMember = null;

        private ICollectionWrappingMember<ILinkDefinitionEnd> _linkDefinitionEndsMember = null;

        private ICollectionWrappingMember<IConcept> _subConceptsMember = null;

        private ICollectionWrappingMember<IConceptPropertySource> _conceptPropertySourcesMember = null;

        private ICollectionWrappingMember<IConcept> _allSuperConceptsMember = null;

        private ICollectionWrappingMember<IConcept> _allSubConceptsMember = null;

        #endregion

        /// <summary>
        /// Factory that builds the cached collection members and converts single wrapped results;
        /// some other methods use Registry.Factory instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        public Concept(Properties.Extensions.Model.Concepts.IConcept wrapperConcept, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Must be assigned before the subscription below, because WrapperConcept is the
            // subscription target.
            WrapperConcept = wrapperConcept;
            _factory = factory;

            // Registers the base class's main subscriber on the wrapped concept with low priority
            // and the default mode.
            MainPropertySubscriber.SubscribeTo(WrapperConcept, new SubscriptionInfo(SubscriptionPriority.Low), SubscriptionMode.Default);

            // Parses the literal "Concept" as an ObjectType member of the same name. If no such
            // member exists, TryParse returns false, no exception is thrown and Identifier is not
            // set here.
            if (Enum.TryParse(nameof(Concept), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperConcept.ObjectId);
            }
        }

        /// <summary>
        /// The first read creates a collection member over WrapperConcept.AllPropertySources,
        /// tagged with this owner and the property name, and stores it. Every later read returns
        /// the cached member's Collection, so a new source collection on the wrapped concept would
        /// not be picked up.
        /// </summary>
        public IModelCollection<IPropertySource> AllPropertySources =>
            (_allPropertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Search.IPropertySource, IPropertySource>(WrapperConcept.AllPropertySources, this, nameof(AllPropertySources))).Collection;

        public IModelCollection<IContractPropertySource> ContractPropertySources =>
            (_contractPropertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Contracts.IContractPropertySource, IContractPropertySource>(WrapperConcept.ContractPropertySources, this, nameof(ContractPropertySources))).Collection;

        public IModelCollection<IPropertySource> PropertySources =>
            (_propertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Search.IPropertySource, IPropertySource>(WrapperConcept.PropertySources, this, nameof(PropertySources))).Collection;

        public IModelCollection<IConceptAppointer> Appointers =>
            (_appointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(WrapperConcept.Appointers, this, nameof(Appointers))).Collection;

        public IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds =>
            (_linkDefinitionEndsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Links.ILinkDefinitionEnd, ILinkDefinitionEnd>(WrapperConcept.LinkDefinitionEnds, this, nameof(LinkDefinitionEnds))).Collection;


        /// <summary>
        /// Not cached: each read asks the factory again. The as-cast yields null when the factory
        /// returns null or an object that is not an IConcept.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IConcept SuperConcept =>
            _factory.Create(WrapperConcept.SuperConcept) as IConcept;

        public IModelCollection<IConcept> SubConcepts =>
            (_subConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperConcept.SubConcepts, this, nameof(SubConcepts))).Collection;

        public IModelCollection<IConceptPropertySource> ConceptPropertySources =>
            (_conceptPropertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource, IConceptPropertySource>(WrapperConcept.ConceptPropertySources, this, nameof(ConceptPropertySources))).Collection;

        /// <summary>
        /// Read straight from the wrapped concept on each access, with no local copy.
        /// </summary>
        public string AbsoluteCode =>
            WrapperConcept.AbsoluteCode;

        /// <summary>
        /// AllSuperConcepts and AllSubConcepts follow the same lazy pattern as the other
        /// collections, each with its own cached field.
        /// </summary>
        public IModelCollection<IConcept> AllSuperConcepts =>
            (_allSuperConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperConcept.AllSuperConcepts, this, nameof(AllSuperConcepts))).Collection;

        public IModelCollection<IConcept> AllSubConcepts =>
            (_allSubConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperConcept.AllSubConcepts, this, nameof(AllSubConcepts))).Collection;

        public Guid Id => WrapperConcept.Id;

        /// <summary>
        /// Set once in the constructor. Every Wrapper* property below exposes this same object
        /// through one of the interfaces it implements.
        /// </summary>
        public Properties.Extensions.Model.Concepts.IConcept WrapperConcept { get; }

        public Properties.Extensions.Model.Contracts.IContract WrapperContract => WrapperConcept;

        public Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperConcept;

        public Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperConcept;

        public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperConcept;

        public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperConcept;

        public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperConcept;

        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperConcept;

        public Properties.Extensions.Model.Scopes.ILinkScope WrapperLinkScope => WrapperConcept;

        public Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperConcept;

        public IDeleteable WrapperDeleteableApiObject => WrapperConcept;

        /// <summary>
        /// Converts the wrapped storage type to the API enum on each read with ToObjectStorageType.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperConcept.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperConcept.WriteAccess;

        public bool Contains(IPropertyOwner propertyOwner)
        {
            // A null owner is passed on as null by ?. rather than failing here, so the wrapped
            // Contains decides the outcome.
            return WrapperConcept.Contains(propertyOwner?.WrapperPropertyOwner);
        }

        public bool CanCreatePropertySource(IPropertyDefinition definition)
        {
            return WrapperConcept.CanCreatePropertySource(definition?.WrapperPropertyDefinition);
        }

        public bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource)
        {
            // Both arguments are unwrapped with ?., so either may be null when it reaches the
            // wrapped check.
            return WrapperConcept.CanCreatePropertySource(linkDefinitionEnd?.WrapperLinkDefinitionEnd, linkedConceptPropertySource?.WrapperConceptPropertySource);
        }

        public IConceptPropertySource GetConceptPropertySource(IPropertySource propertySource)
        {
            // Unwraps the argument, queries the wrapped concept, and converts the result through
            // the factory. The as-cast turns a mismatched or null result into null.
            var wrapperConceptPropertySource = WrapperConcept.GetConceptPropertySource(propertySource?.WrapperPropertySource);
            return _factory.Create(wrapperConceptPropertySource) as IConceptPropertySource;
        }

        public IContractRealization GetContractRealization(IPropertyOwner propertyOwner)
        {
            // Same unwrap, query and rewrap steps as GetConceptPropertySource, applied to the
            // owner's contract realization.
            var wrapperContractRealization = WrapperConcept.GetContractRealization(propertyOwner?.WrapperPropertyOwner);
            return _factory.Create(wrapperContractRealization) as IContractRealization;
        }

        public bool IsKindOf(IConcept otherConcept)
        {
            // Compares the two wrapped concepts; a null other concept is passed as null.
            return WrapperConcept.IsKindOf(otherConcept?.WrapperConcept);
        }

        public IAppointedConcept GetAppointedConcept(IGroup group)
        {
            var wrapperAppointedConcept = WrapperConcept.GetAppointedConcept(group?.WrapperGroup);
            return _factory.Create(wrapperAppointedConcept) as IAppointedConcept;
        }

        public IContractPropertySource GetContractPropertySource(IPropertySource propertySource)
        {
            var wrapperContractPropertySource = WrapperConcept.GetContractPropertySource(propertySource?.WrapperPropertySource);
            return _factory.Create(wrapperContractPropertySource) as IContractPropertySource;
        }

        /// <summary>
        /// Reports not alive instead of throwing when no wrapped concept is present.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperConcept?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            // The base class signs its derived data first; the wrapped concept is signed
            // afterwards only if it exists.
            base.WrapperSignAllDerived();

            WrapperConcept?.SignAllDerived();
        }

        #region Generated Code

        /// <summary>
        /// Looked up from the registry on each access, not cached.
        /// </summary>
        private ConceptLogger ConceptLogger => Registry.EventLoggersSource.ConceptLogger;

        public string Name
        {
            get => WrapperConcept.Name;
            set
            {
                var oldValues = Name;
                var newValues = value;

                // Ordinal string comparison: setting the current value, for example "Pump" onto
                // "Pump", logs nothing and changes nothing. The setter itself never writes
                // WrapperConcept.Name; the change is made by the lambda that the logger runs on
                // the concept it is given.
                if (oldValues != newValues)
                {
                    ConceptLogger.LogPropertyEditing(
                        (concept, _, newValue) => concept.Name = newValue,
                        WrapperConcept,
                        StringResources.Name,
                        oldValues,
                        newValues);
                }
            }
        }

        public string Code
        {
            get => WrapperConcept.Code;
            set
            {
                var oldValues = Code;
                var newValues = value;

                // Same flow as Name: the logger's lambda assigns Code, and an unchanged value
                // skips both the logging and the change.
                if (oldValues != newValues)
                {
                    ConceptLogger.LogPropertyEditing(
                        (concept, _, newValue) => concept.Code = newValue,
                        WrapperConcept,
                        StringResources.Code,
                        oldValues,
                        newValues);
                }
            }
        }

        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => WrapperConcept.Description;
            set
            {
                var oldValues = Description;
                var newValues = value;

                if (oldValues != newValues)
                {
                    // Marked as rich text. It is logged without old and new values, unlike Name
                    // and Code.
                    ConceptLogger.LogPropertyEditingWithoutValues(
                        (concept, _, newValue) => concept.Description = newValue,
                        WrapperConcept,
                        StringResources.Description,
                        oldValues,
                        newValues);

                    // Description is also assigned directly here, after the logging call, which
                    // the Name and Code setters do not do.
                    WrapperConcept.Description = value;
                }
            }
        }

        public IConceptPropertySource GetConceptPropertySource(string propDefCode)
        {
            // A null or empty code returns null without querying the wrapped concept.
            if (ReferenceEquals(propDefCode, null) || propDefCode == string.Empty)
            {
                return null;
            }

            var wrapperConceptPropertySource = WrapperConcept.GetConceptPropertySource(propDefCode);
            return _factory.Create(wrapperConceptPropertySource) as IConceptPropertySource;
        }

        public IPropertySource GetPropertySource(string propDefCode)
        {
            // Same guard as the code-based GetConceptPropertySource: an empty code returns null
            // before any lookup.
            if (ReferenceEquals(propDefCode, null) || propDefCode == string.Empty)
            {
                return null;
            }

            var wrapperPropertySource = WrapperConcept.GetPropertySource(propDefCode);
            return _factory.Create(wrapperPropertySource) as IPropertySource;
        }

        public IConceptPropertySource GetConceptPropertySource(IPropertyDefinition propertyDefinition)
        {
            if (ReferenceEquals(propertyDefinition, null))
            {
                return null;
            }

            // Several concept property sources can exist for one definition. The first one that is
            // not linked is taken, and null is returned if all are linked or none exist.
            var wrapperConceptPropertySource = WrapperConcept.GetConceptPropertySources(propertyDefinition.WrapperPropertyDefinition)
                .FirstOrDefault(source => !source.IsLinked);

            // Uses the registry's dedicated factory method rather than _factory.Create with a
            // cast.
            return !ReferenceEquals(wrapperConceptPropertySource, null)
                ? Registry.Factory.CreateConceptPropertySource(wrapperConceptPropertySource)
                : null;
        }

        public IConcept CreateSubConcept(string name, string code = null, string description = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // Returns null instead of throwing when there is no wrapped concept.
            if (ReferenceEquals(WrapperConcept, null))
            {
                return null;
            }

            // A supplied id for which HasId() holds selects the overload that takes an explicit
            // id; otherwise the wrapped concept assigns one.
            var wrapperConcept = id.HasId() ? WrapperConcept.CreateSubConcept(id.Value, name, code) : WrapperConcept.CreateSubConcept(name, code);

            // Only null leaves the description untouched; an empty string is still assigned.
            if (description != null)
            {
                wrapperConcept.Description = description;
            }

            return Registry.Factory.CreateConcept(wrapperConcept);
        }
       
        /// <summary>
        /// Recomputed on every read. It asks for the deleting statistic using the common model
        /// registry and its id generator, and casts the result to CustomStatistic, which throws
        /// InvalidCastException for any other type. It then maps each item through the registry
        /// factory into a new list.
        /// </summary>
        public IReadOnlyList<IStatisticItem> Statistic =>
            ((CustomStatistic)WrapperConcept.GetStatistic(
                StatisticOptions.Deleting,
                Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator,
                Registry.PropertiesModelRegistry.CommonModelRegistry))
                .Items
                .Select(item => Registry.Factory.CreateStatisticItem(item))
                .ToList();

        public bool CanCreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd)
        {
            // Both arguments are dereferenced directly, so neither may be null. Note that the
            // argument order passed to the wrapped call differs from this method's parameter
            // order.
            return WrapperConcept.CanCreatePropertySource(linkDefinitionEnd.WrapperLinkDefinitionEnd, definition.WrapperPropertyDefinition);
        }

        public IPropertySource CreatePropertySource(IPropertyDefinition definition, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // Refuses creation when there is no contract or its storage type is Permanent. The
            // check runs before the logger is involved.
            if (ReferenceEquals(WrapperContract, null) || WrapperContract.StorageType == CoreObjectStorageType.Permanent)
            {
                throw new Exception();
            }

            // The creation runs inside the logger delegate, with the API storage type converted
            // back through FromObjectStorageType. The value the logger returns is the new wrapped
            // source that gets rewrapped below.
            var wrapperPropertySource = ConceptLogger.LogAddingPropertySource(_ =>
                      WrapperContract.CreatePropertySource(
                          definition?.WrapperPropertyDefinition,
                          storageType.FromObjectStorageType()),
                  WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        public IPropertySource CreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // Same Permanent guard as the definition-only overload.
            if (ReferenceEquals(WrapperContract, null) || WrapperContract.StorageType == CoreObjectStorageType.Permanent)
            {
                throw new Exception();
            }

            // Passes both the link end and the definition to the contract's creation call, inside
            // the logger.
            var wrapperPropertySource = ConceptLogger.LogAddingPropertySource(_ =>
                        WrapperContract.CreatePropertySource(
                            linkDefinitionEnd?.WrapperLinkDefinitionEnd,
                            definition?.WrapperPropertyDefinition,
                            storageType.FromObjectStorageType()),
                    WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        public IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // Same Permanent guard, here for a source created from a link end and a linked concept
            // property source.
            if (ReferenceEquals(WrapperContract, null) || WrapperContract.StorageType == CoreObjectStorageType.Permanent)
            {
                throw new Exception();
            }

            var wrapperPropertySource = ConceptLogger.LogAddingPropertySource(_ =>
                         WrapperContract.CreatePropertySource(
                             linkDefinitionEnd?.WrapperLinkDefinitionEnd,
                             linkedConceptPropertySource?.WrapperConceptPropertySource,
                             storageType.FromObjectStorageType()),
                     WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        public IEnumerable<T> GetEnumerable<T>()
            where T : class, IPropertyOwner
        {
            // The wrapped concept acts as the scope; enumeration of owners of type T is done
            // entirely by the registry's property owner scope registry.
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperConcept);
        }

        public IModelCollection<T> ToCollection<T>()
            where T : class, IPropertyOwner
        {
            // Same scope as GetEnumerable, but the registry returns a model collection instead of
            // a plain sequence.
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperConcept);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false)
            where T : class, IPropertyOwner
        {
            // Passes this API object rather than the wrapped concept, unlike GetEnumerable and
            // ToCollection.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// Unwraps the other scope, computes the set difference on the wrapped scopes, and rewraps
        /// the result. A null scope throws on dereference, and a non-scope result makes the cast
        /// throw InvalidCastException.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// Same unwrap, combine and cast steps as Except, using intersection.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// Same unwrap, combine and cast steps as Except, using union.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The API options enum is converted to the wrapped enum before the call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

        public void Delete()
        {
            // The wrapped deletion runs inside the logging call, so the logger controls when it
            // happens.
            ConceptLogger.LogDeleting(
                () => WrapperConcept.Delete(),
                WrapperConcept);
        }

        public bool DeletePropertySource(IPropertySource propertySource)
        {
            // Captured by the delegate below. It stays false unless the logger runs the delegate
            // and the wrapped deletion returns true.
            var result = false;

            ConceptLogger.LogRemovingPropertySource(
                source =>
                {
                    // This check runs inside the delegate, so ChangePermanentObjectException is
                    // raised from within the logging call rather than before it.
                    if (WrapperConcept.StorageType == CoreObjectStorageType.Permanent)
                    {
                        throw new ChangePermanentObjectException();
                    }

                    // The source here is the third argument passed to the logger, which is the
                    // unwrapped property source or null.
                    result = WrapperConcept.DeletePropertySource(source);
                },
                WrapperConcept,
                propertySource?.WrapperPropertySource);

            return result;
        }

        #endregion
    }
}
