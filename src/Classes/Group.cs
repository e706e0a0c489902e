/*
 * Exposes a catalog group through the FullMdm model interfaces by delegating every read and write
 * to the wrapped group object held in WrapperGroup. Results from the wrapped layer are turned back
 * into model objects through _factory or Registry.Factory, and enum values pass through
 * EnumConverter in both directions. Most collection properties build their wrapping member on
 * first access and cache it in a private field, so later reads return the same collection. Changes
 * such as moving, copying, adding or removing elements, creating elements and linking documents
 * run inside logger calls: the logger receives a lambda that makes the actual change, and the
 * result is captured from it. The constructor assigns WrapperGroup before it subscribes to the
 * group and builds the identifier, because both of those steps read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic.Items;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Statistic;
using Welletec.Polynom.Wrapper.Tickets;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Wrappings;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Forking;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Forking;
using ISearchOptions = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Search.ISearchOptions;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

    /// <summary>
    /// Группа в каталоге
    /// </summary>
    /// <remarks>Генерируется вручную, т.к. есть особенная логика при удалении элементов из группы (RemoveElement)</remarks>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Group : MultiGroup, IGroup
    {
        /// <summary>
        /// Код, используемый для задания применяемости к единицам или к классу объектов.
        /// </summary>
        public Enums.Applicability Applicability
        {
            // Reads the wrapped group's applicability on every access and converts it to the model
            // enum, so no value is kept in this class.
            get
            {
                return Extensions.Manual.EnumConverter.ToApplicability(WrapperGroup.Applicability);
            }
            // Converts the model value back to the wrapped enum and stores it only on the wrapped
            // group.
            set
            {
                WrapperGroup.Applicability = Extensions.Manual.EnumConverter.FromApplicability(value);
            }
        }

		/// <summary>
        /// Документы, прикрепленные к владельцу документа
        /// </summary>
        public IModelCollection<IOwnedDocument> AllDocuments => (_allDocumentsMember ?? (_allDocumentsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument,  IOwnedDocument>(WrapperGroup.AllDocuments, this, "AllDocuments"))).Collection;

        /// <summary>
        /// Документы, прикрепленные напрямую к владельцу документа 
        /// </summary>
        public IModelCollection<IDocument> Documents => (_documentsMember ?? (_documentsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IDocument,  IDocument>(WrapperGroup.Documents, this, "Documents"))).Collection;

        /// <summary>
        /// Все договора, в которых участвует данная сущность (непосредственно, или через связи).
        /// </summary>
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ?? (_realizedContractsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract,  IContract>(WrapperGroup.RealizedContracts, this, "RealizedContracts"))).Collection;

        /// <summary>
        /// Коллекция договоров, в которые вовлечен этот владелец свойств.
        /// </summary>
        public IModelCollection<IContract> AllContracts => (_allContractsMember ?? (_allContractsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract,  IContract>(WrapperGroup.AllContracts, this, "AllContracts"))).Collection;

        /// <summary>
        /// Унаследованные понятия.
        /// </summary>
        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ?? (_inheritedConceptsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept,  IConcept>(WrapperGroup.InheritedConcepts, this, "InheritedConcepts"))).Collection;

        /// <summary>
        /// Автоматически назначенные через скрытые связи понятия.
        /// </summary>
        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ?? (_autoAppointedConceptsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept,  IConcept>(WrapperGroup.AutoAppointedConcepts, this, "AutoAppointedConcepts"))).Collection;
				
        /// <summary>
        /// Родительская группа.
        /// </summary>
        public IGroup ParentGroup => _factory.Create(WrapperGroup.ParentGroup) as IGroup;
				
        /// <summary>
        /// Родительский каталог.
        /// </summary>
        public ICatalog ParentCatalog => _factory.Create(WrapperGroup.ParentCatalog) as ICatalog;
		
		/// <summary>
        /// Дочерние группы.
        /// </summary>
        public IModelCollection<IGroup> Groups => (_groupsMember ?? (_groupsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.StandardReferences.IGroup,  IGroup>(WrapperGroup.Groups, this, "Groups"))).Collection;

        /// <summary>
        /// Концы описаний связей.
        /// </summary>
        public IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds => (_linkDefinitionEndsMember ?? (_linkDefinitionEndsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd,  ILinkDefinitionEnd>(WrapperGroup.LinkDefinitionEnds, this, "LinkDefinitionEnds"))).Collection;

        /// <summary>
        /// Свойства, принадлежащие данному владельцу.Подчиненное свойство содержится неявно в видимом родительском, т.к. его значением является составное значение.
        /// </summary>
        public IModelCollection<IProperty> Properties => Registry.CreateCollectionWrappingMember<Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperGroup.Properties, this, "Properties").Collection;

        /// <summary>
        /// Скоупы свойств, привязанные к владельцу.
        /// </summary>
        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ?? (_scopesMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope,  IPropertyOwnerScope>(WrapperGroup.Scopes, this, "Scopes"))).Collection;

        /// <summary>
        /// Элементы в составе группы
        /// </summary>
        public IModelCollection<IElement> Elements => (_elementsMember ?? ( _elementsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.StandardReferences.IElement, IElement>(WrapperGroup.Elements, this, "Elements"))).Collection;

        /// <summary>
        /// Фабрика элементов, к которой относится данная группа
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IElementFactory ElementFactory => _factory.Create(WrapperGroup.ElementFactory) as IElementFactory;

		/// <summary>
        /// Есть ли фабрика элементов
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool HasElementFactory
        {
            // Passes straight through to the wrapped group in both directions; nothing is cached
            // here.
            get
            {
                return WrapperGroup.HasElementFactory;
            }
			set
			{
				WrapperGroup.HasElementFactory = value;
			}
        }

		/// <summary>
		/// Each of the Wrapper* properties below returns the same WrapperGroup instance, typed as a
		/// different wrapped interface, so callers that need one specific underlying interface get
		/// it without casting.
		/// </summary>
		public Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup WrapperMultiGroup => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => WrapperGroup;

		public Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperGroup;

		public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperGroup;

		public Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupWithSecurity WrapperGroupWithSecurity => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Scopes.ILinkScope WrapperLinkScope => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Documents.IDocumentOwner WrapperDocumentOwner => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.StandardReferences.IGroupOwner WrapperGroupOwner => WrapperGroup;

		public Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject WrapperApplicableApiObject => WrapperGroup;

		public Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperGroup;

        /// <summary>
        /// Factory used to wrap single results and to build the cached collection members; set once
        /// in the constructor.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Converted from the wrapped group's StorageType on each read.
        /// </summary>
        public override Enums.ObjectStorageType WrapperStorageType => Extensions.Manual.EnumConverter.ToObjectStorageType(WrapperGroup.StorageType);

		/// <summary>
		/// Write access is read live from the wrapped group.
		/// </summary>
		public override bool WrapperWriteAccess => WrapperGroup.WriteAccess;

		/// <summary>
        /// Свойства данного владельца, полученные в результате слияния определений свойств из нескольких областей видимости.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default) {

            // Unlike Properties, this builds a new collection on every call, from the merged
            // property list the wrapped group returns for the converted options.
            var _mresult = WrapperGroup.GetProperties(Extensions.Manual.EnumConverter.FromPropertyCollectionOptions(options));
            // The new collection is tied to this object's subscriptions manager.
            var _colMresult = new ModelCollection<IProperty>(SubscriptionsManager);

            // Each wrapped property is turned into a model object by Registry.Factory and cast
            // with an explicit cast, so an item the factory does not produce as IProperty raises
            // InvalidCastException instead of being skipped.
            _colMresult.Assign(_mresult.Select((item) => (IProperty)Registry.Factory.Create(item)));

            return _colMresult;
        }

        /// <summary>
        /// Возвращает true, если other владелец свойств или содержит группу, в которой other содержится.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner) {

            // A null owner is forwarded as null rather than rejected here, and the wrapped group
            // decides the answer.
            var _mresult = WrapperGroup.Contains(propertyOwner?.WrapperPropertyOwner);

            return _mresult;
        }

        /// <summary>
        /// get property value
        /// </summary>
        public IPropertyValue GetPropertyValue(String propDefCode) {

            // The wrapped value is looked up by definition code and converted with "as", so the
            // caller gets null whenever the factory result is not an IPropertyValue.
            var _mresult = WrapperGroup.GetPropertyValue(propDefCode);
            return _factory.Create(_mresult) as IPropertyValue;
        }

        /// <summary>
        /// get property
        /// </summary>
        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false) {

            // The contract is optional: a null contract is forwarded as null, and ignoreEvents is
            // passed on unchanged.
            var _mresult = WrapperGroup.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(_mresult) as IProperty;
        }

        /// <summary>
        /// Получение свойства
        /// </summary>
        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false) {

            // A null qualifier is forwarded as null; the result is converted with "as", like the
            // other lookups.
            var _mresult = WrapperGroup.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(_mresult) as IProperty;
        }

        /// <summary>
        /// Определяет, реализован ли договор указанным владельцем свойств.
        /// </summary>
        public IContractRealization GetContractRealization(IContract contract) {

            // Converts the wrapped realization with "as", so a missing realization comes back as
            // null.
            var _mresult = WrapperGroup.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(_mresult) as IContractRealization;
        }

        /// <summary>
        /// Определяет, что договор есть в списке движений договора у владельца свойств, и можно его реализовать.
        /// </summary>
        public bool CanRealizeContract(IContract contract) {

            // The three contract checks below unwrap the contract with a null-conditional and
            // return the wrapped group's answer unchanged.
            return WrapperGroup.CanRealizeContract(contract?.WrapperContract);
        }

        /// <summary>
        /// Определяет, что реализация договора у владельца свойств похожа на реализацию.
        /// </summary>
        public bool CanDerealizeContract(IContract contract) {

            return WrapperGroup.CanDerealizeContract(contract?.WrapperContract);
        }

        /// <summary>
        /// Определяет, что договор реализован у владельца свойств неважно, прямо или через связь.
        /// </summary>
        public bool Realizes(IContract contract) {

            return WrapperGroup.Realizes(contract?.WrapperContract);
        }

        /// <summary>
        /// Returns false both when WrapperGroup is null and when the wrapped group reports it is
        /// not alive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperGroup?.IsAlive == true;

        /// <summary>
        /// The base class signs its derived data first, then the wrapped group does the same; the
        /// wrapped call is skipped if WrapperGroup is null.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperGroup?.SignAllDerived();
        }

        /// <summary>
        /// Resolved from the registry on each access rather than stored.
        /// </summary>
        private DocumentOwnerLogger DocumentOwnerLogger => Registry.EventLoggersSource.DocumentOwnerLogger;

        /// <summary>
        /// These fields back the lazily built collection properties: each stays null until its
        /// property is first read and is then reused through the "??" assignment.
        /// </summary>
        ICollectionWrappingMember<IOwnedDocument> _allDocumentsMember;

        ICollectionWrappingMember<IDocument> _documentsMember;

        ICollectionWrappingMember<IContract> _realizedContractsMember;

        ICollectionWrappingMember<IContract> _allContractsMember;

        ICollectionWrappingMember<IConcept> _inheritedConceptsMember;

        ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;

        ICollectionWrappingMember<IGroup> _groupsMember;

        ICollectionWrappingMember<ILinkDefinitionEnd> _linkDefinitionEndsMember;

        ICollectionWrappingMember<IProperty> _propertiesMember;

        ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
        
        ICollectionWrappingMember<IElement> _elementsMember;

        /// <summary>
        /// The wrapped group acts as the scope; the registry enumerates its property owners of type
        /// T.
        /// </summary>
        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner {
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperGroup);
        }

        /// <summary>
        /// Casts the wrapped numeric value to the model enum, so the two enums must share numeric
        /// values; an unmatched number still casts without error.
        /// </summary>
        public Enums.Protection GetProtection() {
            return (Enums.Protection) WrapperGroup.GetProtection();
        }

        /// <summary>
        /// Same scope lookup as GetEnumerable, but returned as a model collection.
        /// </summary>
        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperGroup);
        }

        /// <summary>
        /// Returns a delegate, so ApplicableChildItemsOrdered is read each time the delegate is
        /// invoked, not when this property is read.
        /// </summary>
        public override Func<IModelCollection<Wrapper.Common.Extensions.Model.IModelObject>> WrapperItems {
            get {
                return () => WrapperGroup.ApplicableChildItemsOrdered;
            }
        }

        /// <summary>
        /// Passes this model object, not the wrapped group, to the registry.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner {
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// The scope operations below dereference scope.WrapperPropertyOwnerScope directly, so a
        /// null scope throws NullReferenceException; each result is wrapped again by
        /// Registry.Factory and cast explicitly.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The options are converted to the wrapped enum before the wrapped LinkedWith call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

        /// <summary>
        /// Delegates to the options-only overload, so the result depends only on options.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default) {
            return GetProperties(options);
        }

        /// <summary>
        /// Builds the definition's default value proxy and its default measure unit (null when the
        /// definition has none), then has the definition assign that value to the wrapped group;
        /// the definition must be the concrete PropertyDefinition class, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition) {
            Wrapper.Common.Extensions.Model.MetaInformation.Common.IPropertyValueProxy _pvp = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            Wrapper.Measurements.Extensions.Model.IMeasureUnit _mu = ((PropertyDefinition) propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
            // Receives the measure unit that AssignPropertyValue reports through its out
            // parameter.
            Wrapper.Measurements.Extensions.Model.IMeasureUnit _tmu;
            ((PropertyDefinition) propertyDefinition).AssignPropertyValue(WrapperGroup, propertyDefinition.WrapperPropertyDefinition, _pvp, _mu, out _tmu);
        }

        /// <summary>
        /// Definitions are processed in order; if one throws, the rest are not processed and the
        /// properties already created stay in place.
        /// </summary>
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions) {
            foreach (var d in propertyDefinitions) {
                CreateOwnProperty(d);
            }
        }

        /// <summary>
        /// Requires the concrete PropertyDefinition class, as CreateOwnProperty does, and returns
        /// the definition's own result.
        /// </summary>
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition) {
            return ((PropertyDefinition) propertyDefinition).DeleteOwnProperty(WrapperGroup);
        }

        /// <summary>
        /// The definition does the work, with this group as the owner.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, Extensions.SpecInterfaces.IPropertyValueData data) {
            return definition.AssignPropertyValue(this, contract, data);
        }

        /// <summary>
        /// Evaluates the formulas of the wrapped group, seen as a property owner, through the
        /// registry's PropertyOwnerBehavior.
        /// </summary>
        public void Evaluate() {
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner);
        }
        /// <summary>
        /// Logger for element creation, resolved from the registry on each access.
        /// </summary>
        private ElementLogger ElementLogger => Registry.EventLoggersSource.ElementLogger;

        /// <summary>
        /// Экземпляр обертываемой сущности группы.
        /// </summary>
        public Wrapper.Properties.Extensions.Model.StandardReferences.IGroup WrapperGroup { get; }

        /// <summary>
        /// The base class receives the same wrapped group, factory and registry as this class.
        /// </summary>
        public Group(Wrapper.Properties.Extensions.Model.StandardReferences.IGroup wrapperGroup, IFullMdmFactory factory, Extensions.Manual.IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Replaces the inherited Logger with the group logger; RemoveElement, MoveTo, CopyTo
            // and AddElement go through it.
            Logger = Registry.EventLoggersSource.GroupLogger;

            // WrapperGroup is null until this assignment, so it must precede the subscription and
            // identifier lines, which read it.
            WrapperGroup = wrapperGroup;
            _factory = factory;

            // Subscribes the main property subscriber to the wrapped group with AboveNormal
            // priority and the default subscription mode.
            MainPropertySubscriber.SubscribeTo(WrapperGroup, new SubscriptionInfo(SubscriptionPriority.AboveNormal), default(SubscriptionMode));

            // Identifier is built only if Enums.ObjectType has a member named Group; otherwise
            // this constructor leaves it unset. The id part comes from the wrapped group's
            // ObjectId.
            if (Enum.TryParse<Enums.ObjectType>("Group", out var _mData))
            {
                Identifier = new ApiObjectIdentifier(_mData, WrapperGroup.ObjectId);
            }
        }

        /// <summary>
        /// element is dereferenced without a null check, so a null element throws
        /// NullReferenceException here, unlike in AddElement.
        /// </summary>
        public bool RemoveElement(IElement element) {
            
            Wrapper.Properties.Extensions.Model.StandardReferences.IElement elementObject = element.WrapperElement;
            
            // Stays false unless the logger runs the lambda, which writes the real outcome into
            // this captured variable.
            bool result = false;

            // The element is excluded from this group's multi-cataloged items, with the flag set
            // to true, inside the logger's removal call.
            Logger.LogMultiClassificationElementRemoving(() => result = WrapperGroup.ExcludeMultiCatalogedElement(elementObject, true), WrapperGroup, elementObject);

            return result;
        }

        /// <summary>
        /// A base-group owner is checked first, then a catalog; a null owner or any other owner
        /// type gives false.
        /// </summary>
        public bool CanMoveTo(IGroupOwner groupOwner)
        {
            if (groupOwner?.WrapperGroupOwner is Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup baseGroupOwner)
                return WrapperGroup.CanMoveTo(baseGroupOwner);
            return groupOwner?.WrapperGroupOwner is Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog catalogOwner && WrapperGroup.CanMoveTo(catalogOwner);
        }
        public bool MoveTo(IGroupOwner groupOwner)
        {
            // At most one of group and catalog is normally non-null; if the owner implements both
            // interfaces, the group branch is taken.
            var group = groupOwner?.WrapperGroupOwner as Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup;
            var catalog = groupOwner?.WrapperGroupOwner as Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog;
            // Stays false unless the logger runs the move lambda, which stores the outcome.
            bool result = false;
            // The logger supplies the node to move and records the old parent name (parent group
            // if present, otherwise parent catalog) and the new owner name.
            Logger.LogMoving(catalogNode => { result = group != null ? catalogNode.MoveTo(group) : catalogNode.MoveTo(catalog); },
                             WrapperGroup,
                             WrapperGroup.ParentGroup != null ? WrapperGroup.ParentGroup.Name : WrapperGroup.ParentCatalog.Name,
                             group != null ? group.Name : catalog?.Name);
            return result;
        }

        /// <summary>
        /// A catalog owner uses the catalog overload. Any other owner is cast to IGroup, so a
        /// different owner type throws InvalidCastException and a null owner throws
        /// NullReferenceException.
        /// </summary>
        public IGroup CopyTo(IGroupOwner groupOwner, string nameOfTheCopy, Enums.ClassificationCopyingOptions options = Enums.ClassificationCopyingOptions.None)
        {
            var _options = Extensions.Manual.EnumConverter.FromClassificationCopyingOptions(options);
            var _mresult = Logger.LogCopying(_ =>
                groupOwner is ICatalog catalog
                    ? WrapperGroup.CopyTo(catalog.WrapperCatalog, nameOfTheCopy, _options)
                    : WrapperGroup.CopyTo(((IGroup)groupOwner).WrapperGroup, nameOfTheCopy, _options),
                WrapperGroup);
            // The wrapped copy returned by the logger is wrapped by Registry.Factory and cast to
            // IGroup.
            return (IGroup)Registry.Factory.Create(_mresult);
        }

		/// <summary>
		/// Статистические данные.
		/// </summary>
		public IReadOnlyList<IStatisticItem> Statistic => WrapperGroup.GetStatistic(Wrapper.Common.Extensions.Statistic.StatisticOptions.CountOnly, default(GroupDeleteStatisticOptions), Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator, Registry.PropertiesModelRegistry.CommonModelRegistry).Items.Select(item => Registry.Factory.CreateStatisticItem(item)).ToList();

        /// <summary>
        /// When id passes HasId its value becomes the new group's id; otherwise a fresh comb GUID
        /// is generated. The group is created under this group, or under the parent catalog when
        /// WrapperGroup is null.
        /// </summary>
        public IGroup CreateGroup(string name, bool? isEntry = default, int? iconCode = default, Guid? id = default, Enums.ObjectStorageType storageType = Enums.ObjectStorageType.Persistent)
        {
            var groupId = id.HasId() ? id.Value : Welletec.Polynom.Common.Helpers.CombGuidHelper.NewGuid();
            var wrapperGroup = WrapperGroup != null
                ? Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.CreateGroup(groupId, WrapperGroup, name)
                : Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.CreateGroup(groupId, ParentCatalog.WrapperCatalog, name);

            // Icon code and entry flag are set after creation, and only when the caller supplies
            // them; otherwise the wrapped group keeps what CreateGroup gave it.
            if (iconCode.HasValue)
                wrapperGroup.IconCode = iconCode.Value;
            if (isEntry.HasValue)
                wrapperGroup.IsEntry = isEntry.Value;
            return Registry.Factory.CreateGroup(wrapperGroup);
        }

        /// <summary>
        /// Uses the explicit-id overload when id passes HasId. Protection is passed as its byte
        /// value, and creation is logged by the element logger, not the group logger.
        /// </summary>
        public IElement CreateElement(string name, Guid? id = default, Enums.ObjectStorageType storageType = Enums.ObjectStorageType.Persistent, Enums.Protection protection = Enums.Protection.None)
        {
            var wrapperElement = ElementLogger.LogCreating(() => id.HasId() ? WrapperGroup.CreateElement(id.Value, name, (byte)protection) : WrapperGroup.CreateElement(name, (byte)protection), WrapperGroup);
            return Registry.Factory.CreateElement(wrapperElement);
        }

        /// <summary>
        /// The document's wrapped object makes the link to this group, inside the document-owner
        /// logger's call.
        /// </summary>
        public void LinkDocument(IDocument document)
        {
            DocumentOwnerLogger.LogDocumentLinking(() => document.WrapperDocument.LinkDocumentToOwner(WrapperGroup), WrapperGroup, document.WrapperDocument);
        }

        /// <summary>
        /// Stays false unless the logger runs the lambda, which stores whether the unlink
        /// succeeded.
        /// </summary>
        public bool UnlinkDocument(IDocument document)
        {
            var result = false;
            DocumentOwnerLogger.LogDocumentUnlinking(() => result = document.WrapperDocument.UnlinkDocumentFromOwner(WrapperGroup), WrapperGroup, document.WrapperDocument);
            return result;
        }

        /// <summary>
        /// TileImage?.Value yields null when the group has no tile image, and that null goes to the
        /// factory; the result is converted with "as".
        /// </summary>
        public IImagePropertyValue TileImage => _factory.Create(WrapperGroup.TileImage?.Value) as IImagePropertyValue;

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IMultiCatalogedItem AddElement(IElement element)
        {
            // Unlike RemoveElement, a null element is forwarded as null to the wrapped AddElement.
            Wrapper.Properties.Extensions.Model.StandardReferences.IElement elementObject = element?.WrapperElement;
            // The wrapped group creates the multi-cataloged item inside the logger's add call, and
            // the logger returns it.
            Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem multiCatalogedItem = Logger.LogMultiClassificationElementAdding(() => WrapperGroup.AddElement(elementObject), WrapperGroup, elementObject);
            return _factory.Create(multiCatalogedItem) as IMultiCatalogedItem;
        }

        /// <summary>
        /// Same as the single-argument overload, but the caller chooses the id of the new
        /// multi-cataloged item.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IMultiCatalogedItem AddElement(IElement element, Guid multiCatalogedItemId)
        {
            Wrapper.Properties.Extensions.Model.StandardReferences.IElement elementObject = element?.WrapperElement;
            Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem multiCatalogedItem = Logger.LogMultiClassificationElementAdding(() => WrapperGroup.AddElement(elementObject, multiCatalogedItemId), WrapperGroup, elementObject);
            return _factory.Create(multiCatalogedItem) as IMultiCatalogedItem;
        }

        /// <summary>
        /// The registry's PropertyOwnerBehavior receives the model contract unchanged together with
        /// the wrapped group, and its result is converted with "as".
        /// </summary>
        public IContractRealization RealizeContract(IContract contract)
        {
            var result = Registry.PropertyOwnerBehavior.RealizeContract(WrapperGroup, contract);
            return _factory.Create(result) as IContractRealization;
        }

        /// <summary>
        /// Returns the behavior's result unchanged.
        /// </summary>
        public bool DerealizeContract(IContract contract)
        {
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperGroup, contract);
        }

        /// <summary>
        /// The registry's PropertyOwnerBehavior adds a property to the wrapped group from the given
        /// contract property source.
        /// </summary>
        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperGroup, contractPropertySource);
        }
    }
}
