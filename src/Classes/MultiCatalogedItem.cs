/*
 * MultiCatalogedItem adapts one wrapper-layer cataloged item, passed in at construction, to the
 * FullMdm API object model by forwarding nearly every member to it. The pattern runs one way for
 * arguments and the other for results. API arguments are unwrapped through their Wrapper*
 * properties, with null passing through as null. Wrapper results are turned back into API objects
 * by the injected factory, or by Registry.Factory in a few methods. Contract, formula,
 * dynamic-property and tree operations go through services on Registry. Most collection members
 * are built on first access and cached in fields, so later reads return the same collection
 * object.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class MultiCatalogedItem : ApiObject, IMultiCatalogedItem, IPropertyValueOwner
{
    /// <summary>
    /// Converts wrapper objects returned by the item into API objects. GetProperties and the two
    /// tree methods use Registry.Factory instead.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    /// <summary>
    /// Stores the wrapper before subscribing, because the subscription and the identifier both read
    /// WrapperMultiCatalogedItem.
    /// </summary>
    public MultiCatalogedItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem wrapperMultiCatalogedItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) 
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperMultiCatalogedItem = wrapperMultiCatalogedItem;
        _factory = factory;

        // Subscribes the base class's main property subscriber to the wrapped item at the highest
        // priority.
        MainPropertySubscriber.SubscribeTo(WrapperMultiCatalogedItem, new SubscriptionInfo(SubscriptionPriority.Highest));

        // Parses the class name as an ObjectType member with the default case-sensitive match. If
        // ObjectType has no member of that exact name, the constructor does not assign Identifier.
        if (Enum.TryParse(nameof(MultiCatalogedItem), out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperMultiCatalogedItem.ObjectId);
        }
    }

    #region Wrapper model objects

    /// <summary>
    /// Every Wrapper* property below returns this same instance, typed as one of the interfaces it
    /// implements.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem WrapperMultiCatalogedItem { get; }
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable WrapperLinkable => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite WrapperAbleToBeFavorite => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent.IAbleToBeRecent WrapperAbleToBeRecent => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperMultiCatalogedItem;
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperMultiCatalogedItem;

    #endregion

    #region Роли

    /// <summary>
    /// Role properties call the factory again on every read. The as cast gives null when the
    /// created object does not implement the requested interface.
    /// </summary>
    public IElement LinkedElement => _factory.Create(WrapperMultiCatalogedItem.LinkedElement) as IElement;
    public IGroup OwnerGroup => _factory.Create(WrapperMultiCatalogedItem.OwnerGroup) as IGroup;
    [MetaMemberType(MemberTypes.Role)]
    public IMultiGroup MultiGroup => _factory.Create(WrapperMultiCatalogedItem.MultiGroup) as IMultiGroup;
    [MetaMemberType(MemberTypes.Role)]
    public IGroupPropertyOwner GroupPropertyOwner => _factory.Create(WrapperMultiCatalogedItem.GroupPropertyOwner) as IGroupPropertyOwner;

    #endregion

    #region Коллекции

    private ICollectionWrappingMember<ILink> _linksMember;
    /// <summary>
    /// The wrapping member is created on the first read of Links and reused afterwards. Its
    /// Collection is what callers see.
    /// </summary>
    public IModelCollection<ILink> Links => (_linksMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILink, ILink>(WrapperMultiCatalogedItem.Links, this, nameof(Links))).Collection;

    #endregion

    #region Прокси-методы и свойства принадлежащие этой модели

    public ILinkInstance GetLinkInstance(ILink link)
    {
        // A null link is forwarded as a null wrapper link instead of throwing here.
        var wrapperLinkInstance = WrapperMultiCatalogedItem.GetLinkInstance(link?.WrapperLink);
        return _factory.Create(wrapperLinkInstance) as ILinkInstance;
    }

    public ILink GetLink(ILinkDefinitionEnd linkDefinitionEnd)
    {
        var wrapperLink = WrapperMultiCatalogedItem.GetLink(linkDefinitionEnd?.WrapperLinkDefinitionEnd);
        return _factory.Create(wrapperLink) as ILink;
    }

    public void MoveTo(IFavoritesStructureItem targetStructureItem)
    {
        // A null target is forwarded to the wrapper as null.
        WrapperMultiCatalogedItem.MoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        return;
    }

    public bool CanMoveTo(IFavoritesStructureItem targetStructureItem)
    {
        // A null target is forwarded as null, the same way MoveTo does it.
        return WrapperMultiCatalogedItem.CanMoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
    }

    public string GetDefaultLocation()
        => WrapperMultiCatalogedItem.GetDefaultLocation();

    #endregion

    #region Свойства, принадлежащие этой модели

    public string Name
        => WrapperMultiCatalogedItem.Name;

    public bool IsInFavorites
        => WrapperMultiCatalogedItem.IsInFavorites;

    public Guid Id
        => WrapperMultiCatalogedItem.Id;

    #endregion

    // Методы и свойства сопровождающие вложенные модели

    #region Методы и свойства, сопровождающие вложенные модели

    #region Interface IPropertyOwner

    public IModelCollection<IContract> RealizedContracts
        => (_realizedContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperMultiCatalogedItem.RealizedContracts, this, nameof(RealizedContracts))).Collection;

    public IModelCollection<IContract> AllContracts
        => (_allContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperMultiCatalogedItem.AllContracts, this, nameof(AllContracts))).Collection;

    public IModelCollection<IConcept> InheritedConcepts
        => (_inheritedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperMultiCatalogedItem.InheritedConcepts, this, nameof(InheritedConcepts))).Collection;

    public IModelCollection<IConcept> AutoAppointedConcepts
        => (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperMultiCatalogedItem.AutoAppointedConcepts, this, nameof(AutoAppointedConcepts))).Collection;

    /// <summary>
    /// Builds a new ModelCollection on every call, so changes to the returned collection do not
    /// reach other callers. The options are first converted to the wrapper's option type.
    /// </summary>
    public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
    {
        var propertiesList = WrapperMultiCatalogedItem.GetProperties(options.FromPropertyCollectionOptions());
        ModelCollection<IProperty> propertiesCollection = new(SubscriptionsManager);
        // Uses a hard cast, so an element the factory does not turn into an IProperty throws
        // InvalidCastException instead of becoming null.
        propertiesCollection.Assign(propertiesList.Select(item => (IProperty)Registry.Factory.Create(item)));
        return propertiesCollection;
    }

    /// <summary>
    /// Unlike the other collections, this calls Registry.CreateCollectionWrappingMember on every
    /// read and does not cache the member.
    /// </summary>
    public IModelCollection<IProperty> Properties
        => Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperMultiCatalogedItem.Properties, this, nameof(Properties)).Collection;

    public IPropertyValue GetPropertyValue(string propDefCode)
    {
        var propertyValue = WrapperMultiCatalogedItem.GetPropertyValue(propDefCode);
        return _factory.Create(propertyValue) as IPropertyValue;
    }

    /// <summary>
    /// A null contract is forwarded as a null wrapper contract. ignoreEvents is passed through
    /// unchanged.
    /// </summary>
    public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
    {
        var propertyValue = WrapperMultiCatalogedItem.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
        return _factory.Create(propertyValue) as IProperty;
    }

    /// <summary>
    /// A null qualifier is forwarded as null to the wrapper's qualifier overload.
    /// </summary>
    public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
    {
        var propertyValue = WrapperMultiCatalogedItem.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
        return _factory.Create(propertyValue) as IProperty;
    }

    public IContractRealization GetContractRealization(IContract contract)
    {
        var contractRealization = WrapperMultiCatalogedItem.GetContractRealization(contract?.WrapperContract);
        return _factory.Create(contractRealization) as IContractRealization;
    }

    /// <summary>
    /// CanRealizeContract, CanDerealizeContract and Realizes pass the unwrapped WrapperContract, or
    /// null for a null contract.
    /// </summary>
    public bool CanRealizeContract(IContract contract)
    {
        return WrapperMultiCatalogedItem.CanRealizeContract(contract?.WrapperContract);
    }

    public bool CanDerealizeContract(IContract contract)
    {
        return WrapperMultiCatalogedItem.CanDerealizeContract(contract?.WrapperContract);
    }

    public bool Realizes(IContract contract)
    {
        return WrapperMultiCatalogedItem.Realizes(contract?.WrapperContract);
    }

    /// <summary>
    /// Backing fields for the lazily created collection members above and below. Each is filled by
    /// ??= on first access.
    /// </summary>
    private ICollectionWrappingMember<IContract> _realizedContractsMember;
    private ICollectionWrappingMember<IContract> _allContractsMember;
    private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
    private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
    private ICollectionWrappingMember<IProperty> _propertiesMember;
    private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;

    public IModelCollection<IPropertyOwnerScope> Scopes
        => (_scopesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperMultiCatalogedItem.Scopes, this, nameof(Scopes))).Collection;

    #endregion

    #region Методы и свойства сопровождающие модель IModelObject

    /// <summary>
    /// The wrapper's storage type is mapped to the API enum through ToObjectStorageType.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => WrapperMultiCatalogedItem.StorageType.ToObjectStorageType();
    public override bool WrapperWriteAccess => WrapperMultiCatalogedItem.WriteAccess;
    public override bool WrapperIsAlive()
    {
        // The direct cast throws InvalidCastException if the wrapper does not implement
        // IAbleToDie. A null wrapper makes the result false.
        var ableToDie = (Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperMultiCatalogedItem;
        return ableToDie?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base class is signed first, then the wrapped model object.
        base.WrapperSignAllDerived();
        ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperMultiCatalogedItem)?.SignAllDerived();
    }

    #endregion

    #endregion

    /// <summary>
    /// The enum cast converts by underlying numeric value, so the wrapper's protection values must
    /// line up with Protection.
    /// </summary>
    public Protection GetProtection()
        => (Protection)WrapperPropertyOwner.GetProtection();

    /// <summary>
    /// Delegates to the options-only overload.
    /// </summary>
    public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        => GetProperties(options);

    #region Методы и свойства, оставшиеся с версии 5.0

    /// <summary>
    /// A missing TileImage passes null to the factory instead of throwing.
    /// </summary>
    public IImagePropertyValue TileImage => _factory.Create(WrapperMultiCatalogedItem.TileImage?.Value) as IImagePropertyValue;

    /// <summary>
    /// propertyDefinition must be non-null and must be the concrete PropertyDefinition class, or
    /// the casts below throw.
    /// </summary>
    public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
    {
        // Starts from the definition's default value proxy. The default measure unit is optional
        // and stays null when the definition has none.
        var propertyValue = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
        var proxyUnit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
        ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperMultiCatalogedItem, propertyDefinition.WrapperPropertyDefinition, propertyValue, proxyUnit, out var _);
    }

    /// <summary>
    /// Creates properties one at a time in enumeration order. An exception stops the loop and
    /// leaves the earlier properties created.
    /// </summary>
    public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
    {
        foreach (var propertyDefinition in propertyDefinitions)
        {
            CreateOwnProperty(propertyDefinition);
        }
    }

    public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
    {
        // The cast requires the concrete PropertyDefinition class. The result is whatever that
        // class's DeleteOwnProperty returns for the wrapped item.
        return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperMultiCatalogedItem);
    }

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data)
    {
        // Passes this API object, not the wrapper, so the definition receives the API-level owner.
        return definition.AssignPropertyValue(this, contract, data);
    }

    #endregion

    #region Методы и свойства, помеченные как "Внутренние"

    public void Evaluate()
    {
        // Formula evaluation is delegated to the registry's property owner behavior, passing the
        // item typed as IPropertyOwner.
        Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null, false);
    }

    #endregion

    #region Переопределенные методы

    public ILinkableEndsTree CreateLinkableEndsTree(LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None, ISet<LinkEndMultiplicity> showMultiplicities = null)
    {
        // The tree is built in two steps: the tree registry builds it over the wrapper, then
        // Registry.Factory wraps that tree. A null showMultiplicities is passed through unchanged.
        var linkableEndsTree = Registry.TreeRegistry.CreateLinkableEndsTree(WrapperLinkable, options, showMultiplicities);
        return Registry.Factory.CreateLinkableEndsTree(linkableEndsTree);
    }

    public IElementLinksTree CreateLinksTree(ElementLinksTreeOptions options = ElementLinksTreeOptions.None)
    {
        // Same two-step build as CreateLinkableEndsTree, but starting from the wrapped item
        // itself.
        var elementLinksTree = Registry.TreeRegistry.CreateElementLinksTree(WrapperMultiCatalogedItem, options);
        return Registry.Factory.CreateElementLinksTree(elementLinksTree);
    }

    public IContractRealization RealizeContract(IContract contract)
    {
        // Passes the API-level contract, not its WrapperContract as the Can* checks do, and wraps
        // the resulting realization with the factory.
        var contractRealization = Registry.PropertyOwnerBehavior.RealizeContract(WrapperMultiCatalogedItem, contract);
        return _factory.Create(contractRealization) as IContractRealization;
    }

    public bool DerealizeContract(IContract contract)
    {
        // The result comes straight from the registry's property owner behavior, with the same
        // API-level contract argument as RealizeContract.
        return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperMultiCatalogedItem, contract);
    }

    public void AddDynamicProperty(IContractPropertySource contractPropertySource)
    {
        // The contract property source is handed to the registry's behavior unchanged, together
        // with the wrapped item.
        Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperMultiCatalogedItem, contractPropertySource);
    }

    #endregion Переопределенные методы
}
