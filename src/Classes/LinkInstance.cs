/*
 * Adapts a wrapper-layer link instance to the FullMdm ILinkInstance model interface by holding the
 * wrapper object and forwarding almost every member to it. Arguments are unwrapped through their
 * Wrapper* properties, and results are turned back into model objects by the factory with `as`
 * casts, so a result of the wrong type comes back as null. Most collection properties build their
 * wrapping member on first read and cache it in a field. Contract realization, formula evaluation
 * and dynamic properties go through Registry.PropertyOwnerBehavior rather than the wrapper itself.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkInstance : ApiObject, ILinkInstance
    {
        #region Fields and Constructor

        /// <summary>
        /// Turns wrapper-layer objects into model objects for the role properties, the cached
        /// collections and most method results.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Each collection member below starts null and is created on the first read of its
        /// matching property. Later reads reuse it, so repeated reads return the same Collection.
        /// </summary>
        private ICollectionWrappingMember<IContract> _realizedContractsMember;
        private ICollectionWrappingMember<IContract> _allContractsMember;
        private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
        private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
        private ICollectionWrappingMember<IProperty> _propertiesMember;
        private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;

        /// <summary>
        /// The base class receives the subscriptions manager, id mapper and registry, and exposes
        /// them as SubscriptionsManager and Registry.
        /// </summary>
        public LinkInstance(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance wrapperLinkInstance, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperLinkInstance = wrapperLinkInstance;
            _factory = factory;

            // Subscribes the inherited MainPropertySubscriber to the wrapper with normal priority.
            MainPropertySubscriber.SubscribeTo(WrapperLinkInstance, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Normal));
            // If "LinkInstance" is not a member of ObjectType, TryParse returns false and
            // Identifier is left unassigned.
            if (Enum.TryParse<ObjectType>("LinkInstance", out var parsedType))
            {
                Identifier = new ApiObjectIdentifier(parsedType, WrapperLinkInstance.ObjectId);
            }
        }

        #endregion Fields and Constructor

        #region Inherited Properties

        /// <summary>
        /// Role properties are not cached: every read asks the factory again, and the `as` cast
        /// yields null when the created object is not an ILinkable.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkable SourceLinkableItem => _factory.Create(WrapperLinkInstance.SourceLinkableItem) as ILinkable;

        [MetaMemberType(MemberTypes.Role)]
        public ILinkable DestinationLinkableItem => _factory.Create(WrapperLinkInstance.DestinationLinkableItem) as ILinkable;

        [MetaMemberType(MemberTypes.Role)]
        public ILink SourceLink => _factory.Create(WrapperLinkInstance.SourceLink) as ILink;

        [MetaMemberType(MemberTypes.Role)]
        public ILink DestinationLink => _factory.Create(WrapperLinkInstance.DestinationLink) as ILink;

        /// <summary>
        /// The `??` with assignment builds the member once with its property name and stores it in
        /// the field; only the first read pays for creation.
        /// </summary>
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ?? (_realizedContractsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperLinkInstance.RealizedContracts, this, nameof(RealizedContracts)))).Collection;

        public IModelCollection<IContract> AllContracts => (_allContractsMember ?? (_allContractsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperLinkInstance.AllContracts, this, nameof(AllContracts)))).Collection;

        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ?? (_inheritedConceptsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperLinkInstance.InheritedConcepts, this, nameof(InheritedConcepts)))).Collection;

        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ?? (_autoAppointedConceptsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperLinkInstance.AutoAppointedConcepts, this, nameof(AutoAppointedConcepts)))).Collection;

        /// <summary>
        /// Unlike the other collections, nothing is stored in a field: every read calls
        /// Registry.CreateCollectionWrappingMember instead of _factory.
        /// </summary>
        public IModelCollection<IProperty> Properties => Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperLinkInstance.Properties, this, nameof(Properties)).Collection;

        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ?? (_scopesMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperLinkInstance.Scopes, this, nameof(Scopes)))).Collection;
        public Guid Id => WrapperLinkInstance.Id;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance WrapperLinkInstance { get; }

        /// <summary>
        /// These views all return the same wrapper object, typed as the interface each base
        /// contract expects.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperLinkInstance;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperLinkInstance;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperLinkInstance;
        public IDeleteable WrapperDeleteableApiObject => WrapperLinkInstance;
        /// <summary>
        /// The wrapper's storage type is mapped to ObjectStorageType by the ToObjectStorageType
        /// extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperLinkInstance.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperLinkInstance.WriteAccess;

        #endregion Inherited Properties

        #region Interface Methods

        public void Delete() => WrapperLinkInstance.Delete();

        /// <summary>
        /// A null contract is forwarded to the wrapper as null, and the wrapper decides the result.
        /// </summary>
        public bool CanRealizeContract(IContract contract) => WrapperLinkInstance.CanRealizeContract(contract?.WrapperContract);

        public bool CanDerealizeContract(IContract contract) => WrapperLinkInstance.CanDerealizeContract(contract?.WrapperContract);

        public bool Realizes(IContract contract) => WrapperLinkInstance.Realizes(contract?.WrapperContract);

        /// <summary>
        /// Each call builds a new ModelCollection filled from the wrapper's list at that moment.
        /// The explicit (IProperty) cast throws InvalidCastException if the factory returns another
        /// type, unlike the `as` casts elsewhere.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            var properties = WrapperLinkInstance.GetProperties(options.FromPropertyCollectionOptions());

            var result = new ModelCollection<IProperty>(SubscriptionsManager);
            result.Assign(properties.Select(item => (IProperty)Registry.Factory.Create(item)));

            return result;
        }

        public IPropertyValue GetPropertyValue(string propDefCode)
        {
            var value = WrapperLinkInstance.GetPropertyValue(propDefCode);
            return _factory.Create(value) as IPropertyValue;
        }

        /// <summary>
        /// A null contract is forwarded as null. ignoreEvents is passed to the wrapper unchanged.
        /// </summary>
        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
        {
            var property = WrapperLinkInstance.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(property) as IProperty;
        }

        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            var property = WrapperLinkInstance.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(property) as IProperty;
        }

        public IContractRealization GetContractRealization(IContract contract)
        {
            var contrRealize = WrapperLinkInstance.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(contrRealize) as IContractRealization;
        }

        /// <summary>
        /// A null wrapper counts as not alive.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperLinkInstance?.IsAlive ?? false;
        }

        /// <summary>
        /// The base signing runs first, then the wrapper's. A null wrapper skips only the second
        /// step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperLinkInstance?.SignAllDerived();
        }

        /// <summary>
        /// contextGroup is ignored, so this returns the same kind of fresh collection as the
        /// options-only overload.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            return GetProperties(options);
        }

        public Protection GetProtection()
        {
            // Converts the wrapper's protection value to Protection by plain cast, so the two
            // enums must share their underlying values.
            return (Protection)WrapperLinkInstance.GetProtection();
        }

        public IImagePropertyValue TileImage
        {
            get
            {
                var property = WrapperLinkInstance.TileImage;
                // When the wrapper has no tile image property, null is passed to the factory.
                return _factory.Create(property?.Value) as IImagePropertyValue;
            }
        }

        /// <summary>
        /// Builds a default value proxy from the definition and uses the definition's default
        /// measure unit, or null if it has none. It assigns both to the wrapper and discards the
        /// out result. The casts to PropertyDefinition throw InvalidCastException for any other
        /// IPropertyDefinition implementation.
        /// </summary>
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            var proxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            var unit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperLinkInstance, propertyDefinition.WrapperPropertyDefinition, proxy, unit, out _);
        }

        /// <summary>
        /// Definitions are processed in order. An exception stops the loop and keeps the properties
        /// already created.
        /// </summary>
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            foreach (var propertyDefinition in propertyDefinitions)
            {
                CreateOwnProperty(propertyDefinition);
            }
        }

        /// <summary>
        /// Needs the concrete PropertyDefinition type; other implementations fail at the cast.
        /// </summary>
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperLinkInstance);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data)
        {
            // Hands the work back to the definition, passing this model object rather than the
            // wrapper.
            return definition.AssignPropertyValue(this, contract, data);
        }

        public void Evaluate()
        {
            // Formulas are evaluated on the wrapper viewed as a property owner.
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner);
        }

        public IContractRealization RealizeContract(IContract contract)
        {
            // The model contract is passed unchanged. The wrapper realization that comes back is
            // wrapped, or becomes null if it is not an IContractRealization.
            var realization = Registry.PropertyOwnerBehavior.RealizeContract(WrapperLinkInstance, contract);
            return _factory.Create(realization) as IContractRealization;
        }

        public bool DerealizeContract(IContract contract)
        {
            // The boolean result comes straight from PropertyOwnerBehavior.
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperLinkInstance, contract);
        }

        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            // Adds the dynamic property through PropertyOwnerBehavior on the wrapper and returns
            // nothing to the caller.
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperLinkInstance, contractPropertySource);
        }

        #endregion Interface Methods

    }
}
