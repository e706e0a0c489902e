/*
 * Presents a lower-level viewpoint factory table row through the FullMdm interface by forwarding
 * each query and action to the wrapped row object. Arguments going down are unwrapped through
 * their Wrapper properties, and results coming back are wrapped into FullMdm objects by the
 * injected factory or by the registry's factory. The constructor stores the wrapped row,
 * subscribes to it and builds the identifier. Most collection properties create their wrapping
 * member on first read and reuse it afterwards. Contract realization, formula evaluation and
 * dynamic properties go through the registry's property owner behavior, and deletion runs inside
 * the registry's event logger.
 */
using System.Linq;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes {
/// <summary>
/// Generation file for ViewpointFactoryTableRow
/// </summary>
   [Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
   internal class ViewpointFactoryTableRow : Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IViewpointFactoryTableRow{
       /// <summary>
       /// Factory that turns wrapped results into FullMdm objects for most members; GetProperties
       /// uses Registry.Factory instead.
       /// </summary>
       private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;
       /// <summary>
       /// The subscriptions manager, id mapper and registry go to the base ApiObject. The wrapped
       /// row has to be assigned first, because the subscription and the identifier both read
       /// WrapperViewpointFactoryTableRow.
       /// </summary>
       public ViewpointFactoryTableRow(Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow wrapperViewpointFactoryTableRow, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
               base(subscriptionsManager, objectIdMapper, registry){
           WrapperViewpointFactoryTableRow = wrapperViewpointFactoryTableRow;
           _factory = factory;
           // Subscribes the base class's MainPropertySubscriber to the wrapped row with
           // MetaInformation priority and SubscriptionMode.None.
           MainPropertySubscriber.SubscribeTo(WrapperViewpointFactoryTableRow, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.MetaInformation), Welletec.Polynom.Common.Subscriptions.SubscriptionMode.None);
           // The object type comes from parsing a fixed name against the ObjectType enum,
           // case-sensitively. If no enum member has that name, Identifier is never assigned here.
           if (System.Enum.TryParse<Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType>("ViewpointFactoryTableRow", out var objectType))
           {
               Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(objectType, WrapperViewpointFactoryTableRow.ObjectId);
           }
       }
       /// <summary>
       /// Each read builds a fresh wrapper through the factory. The explicit cast throws if the
       /// wrapped row's table is not the lower-level IViewpointFactoryTable type. The `as` gives
       /// null if the factory returns something that is not the FullMdm table interface.
       /// </summary>
       [Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IViewpointFactoryTable ViewpointFactoryTable
       {

           get {
               return this._factory.Create((Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable)this.WrapperViewpointFactoryTableRow.ViewpointFactoryTable) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IViewpointFactoryTable;
           }
       }
       /// <summary>
       /// The four fields below are caches for their matching collection properties. Each stays
       /// null until its property is first read, and after that the same wrapping member and its
       /// Collection are reused.
       /// </summary>
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> _realizedContractsMember;
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> _allContractsMember;
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> _inheritedConceptsMember;
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> _autoAppointedConceptsMember;
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> RealizedContracts
       {

           get {
               // The `??=` pattern: on the first read the factory builds the member from the
               // wrapped RealizedContracts collection, with this object as owner and the member
               // name. Later reads return the cached member's Collection.
               return (_realizedContractsMember??(_realizedContractsMember=this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract>(this.WrapperViewpointFactoryTableRow.RealizedContracts, this, "RealizedContracts"))).Collection;
           }
       }
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> AllContracts
       {

           get {
               // Same lazy caching as RealizedContracts, built from the wrapped AllContracts
               // collection into _allContractsMember.
               return (_allContractsMember??(_allContractsMember=this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract>(this.WrapperViewpointFactoryTableRow.AllContracts, this, "AllContracts"))).Collection;
           }
       }
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> InheritedConcepts
       {

           get {
               // Same lazy caching pattern, here for concepts, built from the wrapped
               // InheritedConcepts collection.
               return (_inheritedConceptsMember??(_inheritedConceptsMember=this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept>(this.WrapperViewpointFactoryTableRow.InheritedConcepts, this, "InheritedConcepts"))).Collection;
           }
       }
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> AutoAppointedConcepts
       {

           get {
               // Same lazy caching pattern, built from the wrapped AutoAppointedConcepts
               // collection into _autoAppointedConceptsMember.
               return (_autoAppointedConceptsMember??(_autoAppointedConceptsMember=this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept>(this.WrapperViewpointFactoryTableRow.AutoAppointedConcepts, this, "AutoAppointedConcepts"))).Collection;
           }
       }
       /// <summary>
       /// Unlike the other collection properties, this getter keeps no field. Every read asks
       /// Registry.CreateCollectionWrappingMember for the member, rather than _factory.
       /// </summary>
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> Properties
       {

           get {
               return this.Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty>(this.WrapperViewpointFactoryTableRow.Properties, this, "Properties").Collection;
           }
       }
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> _propertiesMember;
       private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope> _scopesMember;
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope> Scopes
       {

           get {
               // Lazily built and cached like the contract collections. Lower-level owner scopes
               // are mapped to IPropertyOwnerScope.
               return (_scopesMember??(_scopesMember=this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope>(this.WrapperViewpointFactoryTableRow.Scopes, this, "Scopes"))).Collection;
           }
       }
       /// <summary>
       /// Read from the wrapped row on every access; no copy is stored.
       /// </summary>
       public System.Guid Id
       {
           get =>
               this.WrapperViewpointFactoryTableRow.Id;
       }
       public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow WrapperViewpointFactoryTableRow{ get;}
       /// <summary>
       /// This view and the three that follow all return the same wrapped row object, typed as the
       /// interface each caller needs.
       /// </summary>
       public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner
       {
           get =>
               WrapperViewpointFactoryTableRow;
       }
       public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner
       {
           get =>
               WrapperViewpointFactoryTableRow;
       }
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId
       {
           get =>
               WrapperViewpointFactoryTableRow;
       }
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
       {
           get =>
               WrapperViewpointFactoryTableRow;
       }
       /// <summary>
       /// The lower-level storage type is translated to the FullMdm enum by the ToObjectStorageType
       /// extension.
       /// </summary>
       public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType
       {
           get =>
               WrapperViewpointFactoryTableRow.StorageType.ToObjectStorageType();
       }
       public override bool WrapperWriteAccess
       {
           get =>
               this.WrapperViewpointFactoryTableRow.WriteAccess;
       }
       /// <summary>
       /// A null contract is passed down as null, so the wrapped row decides the result in that
       /// case. The same holds for CanDerealizeContract and Realizes.
       /// </summary>
       public bool CanRealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           return
                this.WrapperViewpointFactoryTableRow.CanRealizeContract(contract?.WrapperContract);
       }
       public bool CanDerealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           return
                this.WrapperViewpointFactoryTableRow.CanDerealizeContract(contract?.WrapperContract);
       }
       public bool Realizes(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           return
                this.WrapperViewpointFactoryTableRow.Realizes(contract?.WrapperContract);
       }
       /// <summary>
       /// Builds a new ModelCollection on every call, bound to this object's SubscriptionsManager.
       /// The options are converted to the lower-level form, the wrapped row's list is fetched, and
       /// each item is wrapped through Registry.Factory. An empty list gives an empty collection.
       /// </summary>
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> GetProperties(Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions.Default)
       {
           System.Collections.Generic.List<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty> list =
                this.WrapperViewpointFactoryTableRow.GetProperties(options.FromPropertyCollectionOptions());
           Welletec.Polynom.Wrapper.Common.Extensions.Model.ModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> itemCollection = new Welletec.Polynom.Wrapper.Common.Extensions.Model.ModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty>(this.SubscriptionsManager);
           itemCollection.Assign(
               from item in list
               select
                   (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty)this.Registry.Factory.Create(item));
           return
               itemCollection;
       }
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue GetPropertyValue(string propDefCode)
       {
           Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue real =
                this.WrapperViewpointFactoryTableRow.GetPropertyValue(propDefCode);
           // If the factory's result is not an IPropertyValue, the `as` turns it into null.
           return
               this._factory.Create(real) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;
       }
       /// <summary>
       /// Looks a property up by definition code, optionally narrowed to a contract. A null
       /// contract is passed down as null, and ignoreEvents is forwarded unchanged.
       /// </summary>
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty GetProperty(string propDefCode, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract = null, bool ignoreEvents = false)
       {
           Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty real =
                this.WrapperViewpointFactoryTableRow.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
           return
               this._factory.Create(real) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;
       }
       /// <summary>
       /// Same lookup, keyed by a qualifier. A null qualifier reaches the wrapped row as null.
       /// </summary>
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty GetProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
       {
           Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty real =
                this.WrapperViewpointFactoryTableRow.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
           return
               this._factory.Create(real) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;
       }
       /// <summary>
       /// Unwraps the contract, asks the wrapped row for its realization and wraps the result. A
       /// non-matching factory result becomes null.
       /// </summary>
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization GetContractRealization(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractRealization real =
                this.WrapperViewpointFactoryTableRow.GetContractRealization(contract?.WrapperContract);
           return
               this._factory.Create(real) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization;
       }
       /// <summary>
       /// Reports false when there is no wrapped row, instead of throwing.
       /// </summary>
       public override bool WrapperIsAlive()
       {
           return
                this.WrapperViewpointFactoryTableRow?.IsAlive ?? false;
       }
       /// <summary>
       /// The base class runs its own signing first. The wrapped row is signed only if it is
       /// present.
       /// </summary>
       public override void WrapperSignAllDerived()
       {
           base.WrapperSignAllDerived();
           this.WrapperViewpointFactoryTableRow?.SignAllDerived();
       }
       /// <summary>
       /// The lower-level protection value is cast to the FullMdm Protection enum by its underlying
       /// numeric value.
       /// </summary>
       public Welletec.Polynom.Wrapper.FullMdm.Enums.Protection GetProtection()
       {
           return
                (Welletec.Polynom.Wrapper.FullMdm.Enums.Protection)this.WrapperViewpointFactoryTableRow.GetProtection();
       }
       /// <summary>
       /// contextGroup is not read, so the result is the same as calling GetProperties(options).
       /// </summary>
       public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> GetProperties(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBaseGroup contextGroup, Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions.Default)
       {
           return
                this.GetProperties(options);
       }
       /// <summary>
       /// Requires a concrete PropertyDefinition, since the casts below throw InvalidCastException
       /// for any other implementation; a null definition fails on its first use. A default value
       /// proxy and the definition's default measure unit (null if there is none) are handed to
       /// AssignPropertyValue against the wrapped row. The unit returned through `out` is
       /// discarded.
       /// </summary>
       public void CreateOwnProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition propertyDefinition)
       {
           Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IPropertyValueProxy propertyValueProxy =
                propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
           Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit =
                ((PropertyDefinition) propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
           Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit real;
           ((PropertyDefinition) propertyDefinition).AssignPropertyValue(this.WrapperViewpointFactoryTableRow, propertyDefinition.WrapperPropertyDefinition, propertyValueProxy,
                    measureUnit, out real);
       }
       /// <summary>
       /// Definitions are created one by one in enumeration order. If one throws, the loop stops
       /// and the properties created before it stay in place.
       /// </summary>
       public void CreateOwnProperties(System.Collections.Generic.IEnumerable<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition> propertyDefinitions)
       {
           foreach (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition definition in propertyDefinitions)
           {
               this.CreateOwnProperty(definition);
           }
       }
       /// <summary>
       /// Needs a concrete PropertyDefinition like CreateOwnProperty. The result is whatever the
       /// definition reports for removing its property from the wrapped row.
       /// </summary>
       public bool DeleteOwnProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition propertyDefinition)
       {
           return
                ((PropertyDefinition) propertyDefinition).DeleteOwnProperty(this.WrapperViewpointFactoryTableRow);
       }
       /// <summary>
       /// Unlike CreateOwnProperty, this passes the FullMdm wrapper itself, not the wrapped row,
       /// and leaves all the work to the definition.
       /// </summary>
       [Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.UseServerRealization)]
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue AssignPropertyValue(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition definition, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData data)
       {
           return
                definition.AssignPropertyValue(this, contract, data);
       }
       public void Evaluate()
       {
           // Evaluates the formulas of the wrapped row (WrapperPropertyOwner), passing null and
           // false as the behavior's other two arguments.
           this.Registry.PropertyOwnerBehavior.EvaluateFormulas(this.WrapperPropertyOwner, null, false);
       }
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue TileImage
       {

           // When the wrapped row has no tile image property, null is passed to the factory. A
           // result that is not an image property value becomes null.
           get {
               Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty real =
                    this.WrapperViewpointFactoryTableRow.TileImage;
               return
                   this._factory.Create(real?.Value) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue;
           }
       }
       /// <summary>
       /// Unlike CanRealizeContract, this passes the FullMdm contract as is to the registry's
       /// property owner behavior, which returns the lower-level realization that gets wrapped
       /// here.
       /// </summary>
       public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization RealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractRealization real =
                this.Registry.PropertyOwnerBehavior.RealizeContract(this.WrapperViewpointFactoryTableRow, contract);
           return
               this._factory.Create(real) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization;
       }
       /// <summary>
       /// The contract is passed unwrapped, as in RealizeContract. The boolean result comes
       /// straight from the registry's behavior.
       /// </summary>
       public bool DerealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
       {
           return
                this.Registry.PropertyOwnerBehavior.DerealizeContract(this.WrapperViewpointFactoryTableRow, contract);
       }
       /// <summary>
       /// The actual delete runs inside a delegate handed to the registry's row logger together
       /// with the wrapped row. The logger controls when, and whether, the wrapped row's Delete
       /// runs.
       /// </summary>
       public void Delete()
       {
           this.Registry.EventLoggersSource.ViewpointFactoryTableRowLogger.LogDeleting(
                   delegate
                   {
                       this.WrapperViewpointFactoryTableRow.Delete();
                   },
               this.WrapperViewpointFactoryTableRow);
       }
       /// <summary>
       /// Adds a property taken from the given contract property source to the wrapped row, through
       /// the registry's property owner behavior.
       /// </summary>
       public void AddDynamicProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractPropertySource contractPropertySource)
       {
           this.Registry.PropertyOwnerBehavior.AddDynamicProperty(this.WrapperViewpointFactoryTableRow, contractPropertySource);
       }
   }
}
