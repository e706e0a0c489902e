/*
 * Adapts a wrapped table property row into a model-level object: most members forward to the
 * wrapped row and turn what it returns into model objects through the factory. The constructor
 * stores the wrapped row and factory, subscribes to the row's alive state and sets the Identifier,
 * so it must run before any member is used. Several collection properties build a wrapping member
 * on first read and reuse it. Query methods such as GetProperties build a fresh result on every
 * call. Contract realization, formula evaluation and dynamic properties go through
 * Registry.PropertyOwnerBehavior, and own-property creation and deletion go through the concrete
 * PropertyDefinition.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using ObjectType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TablePropertyRow : ApiObject, ITablePropertyRow, IPropertyOwner, IPropertyValueOwner, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveId, IDeleteableApiObject
    {
        /// <summary>
        /// Factory that converts wrapper objects into model objects; it is also used to build the
        /// lazy collection members below.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// The wrapped row is stored first, because the subscription and the Identifier both read
        /// it.
        /// </summary>
        public TablePropertyRow(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow wrapperTablePropertyRow, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTablePropertyRow = wrapperTablePropertyRow;
            _factory = factory;

            //подписываемся на alive объекта
            MainPropertySubscriber.SubscribeTo(WrapperTablePropertyRow, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(SubscriptionPriority.Highest), SubscriptionMode.AliveOnly);

            // заполняем Identifier
            if (Enum.TryParse("TablePropertyRow", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperTablePropertyRow.ObjectId);
        }

        private ICollectionWrappingMember<IContract> _realizedContractsMember;
        /// <summary>
        /// The member is created on the first read and kept in the field by ??=, so later reads
        /// return the same Collection instead of building a new wrapper.
        /// </summary>
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperTablePropertyRow.RealizedContracts, this, nameof(RealizedContracts))).Collection; //IContract IPropertyOwner

        private ICollectionWrappingMember<IContract> _allContractsMember;
        public IModelCollection<IContract> AllContracts => (_allContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperTablePropertyRow.AllContracts, this, nameof(AllContracts))).Collection; //IContract IPropertyOwner

        private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperTablePropertyRow.InheritedConcepts, this, nameof(InheritedConcepts))).Collection; //IConcept IPropertyOwner

        private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperTablePropertyRow.AutoAppointedConcepts, this, nameof(AutoAppointedConcepts))).Collection; //IConcept IPropertyOwner

        private ICollectionWrappingMember<IProperty> _propertiesMember;
        /// <summary>
        /// This one goes through Registry rather than the cached-field pattern, so a wrapping
        /// member is requested on every read.
        /// </summary>
        public IModelCollection<IProperty> Properties => Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperTablePropertyRow.Properties, this, nameof(Properties)).Collection;

        private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperTablePropertyRow.Scopes, this, nameof(Scopes))).Collection;

        [MetaMemberType(MemberTypes.Role)]
        public IPropertyOwner Owner => _factory.Create(WrapperTablePropertyRow.Owner) as IPropertyOwner;

        [MetaMemberType(MemberTypes.Role)]
        public ITablePropertyValue OwningValue => _factory.Create(WrapperTablePropertyRow.OwningValue) as ITablePropertyValue;

        [MetaMemberType(MemberTypes.Role)]
        public Int32 Position { get => WrapperTablePropertyRow.Position; set => WrapperTablePropertyRow.Position = value; }
        public Guid Id => WrapperTablePropertyRow.Id;
        
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow WrapperTablePropertyRow { get; }
        /// <summary>
        /// These properties expose the same wrapped row under the different wrapper interfaces the
        /// base and interfaces ask for.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperTablePropertyRow;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperTablePropertyRow;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperTablePropertyRow;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperTablePropertyRow;
        /// <summary>
        /// The wrapped row's storage type is mapped to this layer's ObjectStorageType by the
        /// ToObjectStorageType extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperTablePropertyRow.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperTablePropertyRow.WriteAccess;

        public bool Realizes(IContract contract)
        {
            // A null contract is passed on as a null wrapper contract; the wrapped row decides the
            // answer.
            return WrapperTablePropertyRow.Realizes(contract?.WrapperContract);
        }

        public bool CanRealizeContract(IContract contract)
        {
            return WrapperTablePropertyRow.CanRealizeContract(contract?.WrapperContract);
        }

        public bool CanDerealizeContract(IContract contract)
        {
            return WrapperTablePropertyRow.CanDerealizeContract(contract?.WrapperContract);
        }

        public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            // The options are converted to the wrapper's option type before the query.
            List<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty> items = WrapperTablePropertyRow.GetProperties(options.FromPropertyCollectionOptions());
            // A new collection is built on each call and is not linked to the Properties
            // collection.
            var result = new ModelCollection<IProperty>(SubscriptionsManager);
            // Items are created through Registry.Factory and cast directly, so each created object
            // must implement IProperty.
            result.Assign(items.Select(item => (IProperty)Registry.Factory.Create(item)));
            return result;//IProperty IPropertyOwner
        }

        public IPropertyValue GetPropertyValue(string propDefCode)
        {
            var item = WrapperTablePropertyRow.GetPropertyValue(propDefCode);
            return _factory.Create(item) as IPropertyValue;
        }

        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
        {
            // The model contract is unwrapped to its WrapperContract; null stays null.
            var item = WrapperTablePropertyRow.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(item) as IProperty;
        }

        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            var item = WrapperTablePropertyRow.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(item) as IProperty;
        }

        public IContractRealization GetContractRealization(IContract contract)
        {
            var item = WrapperTablePropertyRow.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(item) as IContractRealization;
        }

        public void Delete()
        {
            WrapperTablePropertyRow.Delete();
        }

        public override bool WrapperIsAlive()
        {
            // A missing wrapped row counts as not alive instead of throwing.
            return WrapperTablePropertyRow?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base is signed first, then the wrapped row if there is one.
            base.WrapperSignAllDerived();
            WrapperTablePropertyRow?.SignAllDerived();
        }

        public Protection GetProtection()
        {
            // This is a numeric enum cast, so the two Protection types match by underlying value,
            // not by name.
            return (Protection)WrapperTablePropertyRow.GetProtection(); //Protection IPropertyOwner
        }

        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            // Forwards to the options-only overload, which builds the result.
            return this.GetProperties(options);//IProperty IPropertyOwner
        }

        public IImagePropertyValue TileImage
        {
            get
            {
                var item = WrapperTablePropertyRow.TileImage;
                // When the row has no tile image, null is passed to the factory.
                return _factory.Create(item?.Value) as IImagePropertyValue;
            }
        }

        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Builds a default value proxy from the wrapper definition; it is then assigned to
            // this row.
            var propertyValueProxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            // The measure unit is the definition's default unit, or null when there is none.
            var measureUnit = (propertyDefinition as PropertyDefinition)?.DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition)propertyDefinition).AssignPropertyValue(this.WrapperTablePropertyRow, propertyDefinition.WrapperPropertyDefinition, propertyValueProxy, measureUnit, out var newMeasureUnit);
        }

        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            // Definitions are created one at a time in order; if one throws, the ones before it
            // stay created.
            foreach (IPropertyDefinition item in propertyDefinitions)
            {
                CreateOwnProperty(item);
            }
        }

        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Deletion is done by the concrete PropertyDefinition against the wrapped row, and its
            // result is returned.
            return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperTablePropertyRow);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data)
        {
            // The definition does the assignment itself, with this row as the owner.
            return definition.AssignPropertyValue(this, contract, data);
        }

        public void Evaluate()
        {
            // Formulas are evaluated through the registry's shared behavior on the property-owner
            // view of the wrapped row.
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null, false);
        }

        public IContractRealization RealizeContract(IContract contract)
        {
            // The model contract is passed as is, unlike the query methods above that unwrap it;
            // the returned realization is then wrapped by the factory.
            var item = Registry.PropertyOwnerBehavior.RealizeContract(WrapperTablePropertyRow, contract);
            return _factory.Create(item) as IContractRealization;
        }

        public bool DerealizeContract(IContract contract)
        {
            // Returns the behavior's result for the wrapped row and contract unchanged.
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperTablePropertyRow, contract);
        }

        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            // The contract property source is handed to the shared behavior together with the
            // wrapped row.
            Registry.PropertyOwnerBehavior.AddDynamicProperty(this.WrapperTablePropertyRow, contractPropertySource);
        }
    }
}
