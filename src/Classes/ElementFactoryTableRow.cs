/*
 * Adapts a row object from the properties wrapper model to the FullMdm `IElementFactoryTableRow`
 * API, keeping the wrapped row in `WrapperElementFactoryTableRow`. Attributes and queries pass
 * straight through to the wrapped row. Wrapped results come back as API objects made by `_factory`
 * or `Registry.Factory`. Most collection properties build a wrapping member on first read and
 * cache it in a field. Owner-level work such as formula evaluation, contract realization and
 * dynamic properties goes through `Registry.PropertyOwnerBehavior`. Deleting the row and creating
 * a viewpoint table are wrapped by event loggers from `Registry.EventLoggersSource`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Messages;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Classifications;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using IPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;
using IPropertyQualifier = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyQualifier;
using IElementFactoryTableRow = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElementFactoryTableRow;
using IViewpointFactoryTable = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IViewpointFactoryTable;
using IElementFactoryTable = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElementFactoryTable;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{// Code generation rules:
 // For Collection<Element>  -> property should return ICollection<T>
 //     getter: should create a collection that extends probably wrapped (T==Element) or manual (T!= Element) implemetation, which encapsulates collection returning by wrapped object
 // For Element              -> property should return T
 //     getter: should return returning from wrapped element object wrapped/encapsulated by T class                                                                    
 //For attributes - should be taken from the implementation class

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class ElementFactoryTableRow: ApiObject, IElementFactoryTableRow
    {// Code generation rules:

     // For Collection<Element>  -> property should return ICollection<T>
     //     getter: should create a collection that extends probably wrapped (T==Element) or manual (T!= Element) implemetation, which encapsulates collection returning by wrapped object

     // For Element              -> property should return T
     //     getter: should return returning from wrapped element object wrapped/encapsulated by T class                                                                    

     //For attributes - should be taken from the implementation class

     // At first we define members for this object

     private readonly IFullMdmFactory _factory;
     /// <summary>
     /// Each cached member field belongs to exactly one collection property. It stays null until
     /// that property is first read, then the `??=` in the getter stores it, so later reads reuse
     /// the same member and its Collection.
     /// </summary>
     private ICollectionWrappingMember<IViewpointFactoryTable> _viewpointFactoryTablesMember;
     private ICollectionWrappingMember<IContract> _realizedContractsMember;
     private ICollectionWrappingMember<IContract> _allContractsMember;
     private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
     private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
     private ICollectionWrappingMember<IProperty> _propertiesMember;
     private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
     /// <summary>
     /// `Properties` has no matching field, because its getter does not cache a member.
     /// </summary>
     private ICollectionWrappingMember<IProperty> _corePropertiesMember;

     //constructor
     public ElementFactoryTableRow(Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow wrapperElementFactoryTableRow, 
            IFullMdmFactory factory, IFullMdmRegistry registry,
            Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
     {
         // The wrapped row is stored before `SubscribeTo` and the `Identifier` line, since both
         // read it through this property.
         WrapperElementFactoryTableRow = wrapperElementFactoryTableRow;
         _factory = factory;
         MainPropertySubscriber.SubscribeTo(WrapperElementFactoryTableRow);
         // `TryParse` maps the literal type name onto the `ObjectType` enum. If no member of that
         // name exists, `Identifier` is not assigned here.
         ObjectType elementTp;
         if (Enum.TryParse("ElementFactoryTableRow", out elementTp))
             Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(elementTp, WrapperElementFactoryTableRow.ObjectId);

     }

     /// <summary>
     /// Each read asks the factory for an API object for the wrapped row's table. The `as` cast
     /// yields null if the created object is not an `IElementFactoryTable`.
     /// </summary>
     [MetaMemberType(MemberTypes.Role)]
     public IElementFactoryTable ElementFactoryTable
     {
         get
         {
            return _factory.Create(WrapperElementFactoryTableRow.ElementFactoryTable) as IElementFactoryTable; 
         }
         
     }
    public IModelCollection<IViewpointFactoryTable> ViewpointFactoryTables
    {
        get
        {
           // On the first read, the factory builds a member from the wrapped collection, this row
           // as owner and the member name. On later reads, `??=` skips the call, so the wrapped
           // collection is read only once.
           return (_viewpointFactoryTablesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable, IViewpointFactoryTable>(WrapperElementFactoryTableRow.ViewpointFactoryTables, this, "ViewpointFactoryTables")).Collection; 
        }
         
    }
    public IModelCollection<IContract> RealizedContracts
    {
        get
        {
           // Same lazy caching as `ViewpointFactoryTables`, mapping wrapped contracts to
           // `IContract`.
           return (_realizedContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperElementFactoryTableRow.RealizedContracts, this, "RealizedContracts")).Collection; 
        }
         
    }
    public IModelCollection<IContract> AllContracts
    {
        get
        {
           // `AllContracts` caches its own member, separate from `RealizedContracts`, although
           // both map the same element types.
           return (_allContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperElementFactoryTableRow.AllContracts, this, "AllContracts")).Collection; 
        }
         
    }
    public IModelCollection<IConcept> InheritedConcepts
    {
        get
        {
           // Lazy cached member mapping wrapped concepts to `IConcept`.
           return (_inheritedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperElementFactoryTableRow.InheritedConcepts, this, "InheritedConcepts")).Collection; 
        }
         
    }
    public IModelCollection<IConcept> AutoAppointedConcepts
    {
        get
        {
           // Same pattern as `InheritedConcepts`, over the wrapped auto-appointed concepts.
           return (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperElementFactoryTableRow.AutoAppointedConcepts, this, "AutoAppointedConcepts")).Collection; 
        }
         
    }
    public IModelCollection<IProperty> Properties
    {
        get
        {
           // Unlike the other collections, this calls `Registry.CreateCollectionWrappingMember` on
           // every read and keeps no field, so each read goes back to the wrapped `Properties`
           // collection.
           return Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperElementFactoryTableRow.Properties, this, "Properties").Collection; 
        }
         
    }
    public IModelCollection<IPropertyOwnerScope> Scopes
    {
        get
        {
           // Maps wrapped owner scopes to `IPropertyOwnerScope`, again cached on first read.
           return (_scopesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperElementFactoryTableRow.Scopes, this, "Scopes")).Collection; 
        }
         
    }
     [MetaMemberType(MemberTypes.Attribute)]
    public Guid Guid
    {
        get
        {
           // Both accessors pass straight through, so the value lives only on the wrapped row.
           return WrapperElementFactoryTableRow.Guid; 
        }
        set
        {
           WrapperElementFactoryTableRow.Guid = value; 
        }
    }
    public string AbsoluteCode
    {
        get
        {
           // Read-only here; the code is whatever the wrapped row reports.
           return WrapperElementFactoryTableRow.AbsoluteCode; 
        }
         
    }
    public IModelCollection<IProperty> CoreProperties
    {
        get
        {
           // Cached separately from `Properties`, although both map to `IProperty`.
           return (_corePropertiesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperElementFactoryTableRow.CoreProperties, this, "CoreProperties")).Collection; 
        }
         
    }

    /// <summary>
    /// `new` hides the base `Id`. Only callers holding this class or an interface bound to this
    /// member get the wrapped row's `Id`.
    /// </summary>
    public new Guid Id
    {   
        get
        {
          return WrapperElementFactoryTableRow.Id; 
        }

    }



    /// <summary>
    /// Set once in the constructor; every other member reads the wrapped model through it.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow WrapperElementFactoryTableRow { get; }
    /// <summary>
    /// This property and the four after it return the same wrapped row, each typed as a different
    /// wrapper interface for code that needs that view.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner
    {
        get {return WrapperElementFactoryTableRow;}

    }
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner
    {
        get {return WrapperElementFactoryTableRow;}

    }
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId
    {
        get {return WrapperElementFactoryTableRow;}

    }
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
    {
        get {return WrapperElementFactoryTableRow;}

    }
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject
    {
        get {return WrapperElementFactoryTableRow;}

    }

     /// <summary>
     /// The wrapped storage type is converted to the FullMdm enum on each read.
     /// </summary>
     public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperElementFactoryTableRow.StorageType);
     public override bool WrapperWriteAccess => WrapperElementFactoryTableRow.WriteAccess;


     /// <summary>
     /// A null contract is passed on as null through `?.`, leaving that case to the wrapped row.
     /// </summary>
     public bool CanRealizeContract(IContract contract)
     {
        return WrapperElementFactoryTableRow.CanRealizeContract(contract?.WrapperContract);
     }

     public bool CanDerealizeContract(IContract contract)
     {
        return WrapperElementFactoryTableRow.CanDerealizeContract(contract?.WrapperContract);
     }

     /// <summary>
     /// Same null handling as `CanRealizeContract`.
     /// </summary>
     public bool Realizes(IContract contract)
     {
        return WrapperElementFactoryTableRow.Realizes(contract?.WrapperContract);
     }

     /// <summary>
     /// Builds a fresh `ModelCollection` tied to `SubscriptionsManager` on every call. It uses
     /// `Assign` to fill it, in order, with factory-created items. The direct `(IProperty)` cast
     /// throws if the factory returns a non-null object of another type.
     /// </summary>
     public IModelCollection<IProperty> GetProperties(Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default)
     {
        var props = WrapperElementFactoryTableRow.GetProperties(EnumConverter.FromPropertyCollectionOptions(options));
        var result = new ModelCollection<IProperty>(SubscriptionsManager);
        result.Assign(props.Select(item => (IProperty)Registry.Factory.Create(item)));
        return result;
     }

     public IPropertyValue GetPropertyValue(string propDefCode)
     {
        // The value is found by property definition code on the wrapped row.
        var value = WrapperElementFactoryTableRow.GetPropertyValue(propDefCode);
        // `as` turns a non-matching or null result into null rather than throwing.
        return this._factory.Create(value) as IPropertyValue;
     }

     public IProperty GetProperty(string propDefCode,
        IContract contract = null,
        bool ignoreEvents = false)
     {
        // A null contract or `ignoreEvents` is forwarded unchanged; the wrapped row decides how
        // they apply.
        var property = WrapperElementFactoryTableRow.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
        return this._factory.Create(property) as IProperty;
     }

     public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
     {
        // A null qualifier becomes a null wrapper qualifier through `?.`.
        var property = WrapperElementFactoryTableRow.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
        return this._factory.Create(property) as IProperty;
     }


     public IContractRealization GetContractRealization(IContract contract)
     {
        // The wrapped realization for the contract is converted; `as` yields null if the factory
        // result does not match.
        var realization = WrapperElementFactoryTableRow.GetContractRealization(contract?.WrapperContract);
        return this._factory.Create(realization) as IContractRealization;
     }

     public override bool WrapperIsAlive()
     {
        // A missing wrapped row counts as not alive instead of throwing.
        return WrapperElementFactoryTableRow?.IsAlive ?? false;
     }

     public override void WrapperSignAllDerived()
     {
        // The base class is signed first, then the wrapped row; the wrapped call is skipped if the
        // row is null.
        base.WrapperSignAllDerived();
        WrapperElementFactoryTableRow?.SignAllDerived();
     }

     public Protection GetProtection()
     {
       // The wrapped protection value is cast straight to the FullMdm `Protection` enum, so the
       // two enums must share numeric values.
       return (Protection) WrapperElementFactoryTableRow.GetProtection();
     }


     /// <summary>
     /// Delegates to the options-only overload, so the result for a given `options` value is the
     /// same whatever group is passed.
     /// </summary>
     public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
     {
        return GetProperties(options);
     }

     public IImagePropertyValue TileImage
     {
         get {
            // A null `TileImage` on the owner sends null to the factory through `?.`.
            return _factory.Create(WrapperPropertyOwner.TileImage?.Value) as IImagePropertyValue;
         }
     }

     public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
     {
         // A default value proxy comes from the definition. The default unit is null when the
         // definition has none.
         var value = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
         // Both casts require the concrete `PropertyDefinition` class; any other
         // `IPropertyDefinition` implementation throws `InvalidCastException`.
         var unit = ((Welletec.Polynom.Wrapper.FullMdm.Classes.PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
         ((Welletec.Polynom.Wrapper.FullMdm.Classes.PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperElementFactoryTableRow, propertyDefinition.WrapperPropertyDefinition, value, unit, out _);
     }

     public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
     {
        // Definitions are handled in order. If one throws, the loop stops, and properties created
        // earlier stay in place.
        foreach (var definition in propertyDefinitions)
            CreateOwnProperty(definition);
     }

     public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
     {
         // Uses the same concrete-class cast as `CreateOwnProperty`; the definition performs the
         // delete against the wrapped row.
         return ((Welletec.Polynom.Wrapper.FullMdm.Classes.PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperElementFactoryTableRow);
     }

     [GenerationOptions(GenerationOptions.UseServerRealization)]
     public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData data)
     {
        // Hands this API object, not the wrapped row, to the definition, which does the
        // assignment.
        return definition.AssignPropertyValue(this, contract,data);
     }


     public void Evaluate()
     {
        // Formulas are evaluated on the wrapped row seen as a property owner.
        Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner);
     }

     public IContractRealization RealizeContract(IContract contract)
     {
         // Realization goes through the shared owner behavior, then the wrapped result is turned
         // into an API object, or null if it does not match.
         var res = Registry.PropertyOwnerBehavior.RealizeContract(WrapperElementFactoryTableRow, contract);
         return _factory.Create(res) as IContractRealization;
     }

     public bool DerealizeContract(IContract contract)
     {
        // Returns the behavior's result directly, with no wrapping.
        return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperElementFactoryTableRow, contract);
     }


     public void Delete()
     {
        // The delete is passed as a lambda, so the logger controls when, and whether, it runs
        // around its log entries.
        Registry.EventLoggersSource.ElementFactoryTableRowLogger.LogDeleting(() => WrapperElementFactoryTableRow.Delete(), WrapperElementFactoryTableRow);
     }

     public IViewpointFactoryTable CreateViewpointFactoryTable()
     {
        // Creation is likewise run inside the viewpoint-table logger; the wrapped table it returns
        // is then converted by the factory.
        var e = Registry.EventLoggersSource.ViewpointFactoryTableLogger.LogCreating(() => WrapperElementFactoryTableRow.CreateViewpointFactoryTable(), WrapperElementFactoryTableRow);
        return _factory.Create(e) as IViewpointFactoryTable;
     }

     public void AddDynamicProperty(IContractPropertySource contractPropertySource)
     {
        // The contract property source is passed through unchanged to the owner behavior, which
        // attaches it to the wrapped row.
        Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperElementFactoryTableRow, contractPropertySource);
     }
    }
}
