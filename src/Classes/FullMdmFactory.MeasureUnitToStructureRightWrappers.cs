/*
 * Turns objects from several source model libraries (common, properties, security, storage,
 * measurements, event log) into the matching interface types of this layer. Every Create method
 * has the same shape: it passes the incoming source object and a lambda to the Ensure extension
 * method, and returns whatever Ensure returns. The lambda builds the wrapper only when Ensure
 * calls it. Each wrapper receives the same four collaborators: this factory, and the _registry,
 * _subscriptionsManager and _objectIdMapper fields. All wrappers built here therefore share one
 * registry, one subscriptions manager and one id mapper.
 */
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Security.Extensions;
using Welletec.Polynom.Wrapper.StorageService;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    public partial class FullMdmFactory : IFullMdmFactory, IWrappingFactory
    {
        /// <summary>
        /// Partial hook with no body here. If no declaration of the class implements it, every call
        /// to it is dropped and has no effect. Like any partial void method, it is implicitly
        /// private and an implementation cannot change its signature.
        /// </summary>
        partial void _AfterConstruct();
        /// <summary>
        /// Second lifecycle hook, also partial void. Any implementation runs wherever the class
        /// calls _Constructing. How it is ordered against _AfterConstruct depends on where those
        /// calls are placed in the class, not on anything declared here.
        /// </summary>
        partial void _Constructing();
        /// <summary>
        /// Partial hook taking the fDisposing flag. An implementation receives the value the caller
        /// passes, unchanged. Without an implementation, the call and the evaluation of its
        /// argument are both dropped, so argument expressions with side effects would not run.
        /// </summary>
        partial void _Destructing(bool fDisposing);
        /// <summary>
        /// First of the Create methods, all of which follow this pattern. The return type
        /// IMeasureUnit is unqualified and resolves within this layer, while the parameter type is
        /// written with its full namespace. Writing it out avoids a clash between the two
        /// identically named interfaces. A new Create method must keep both spellings distinct in
        /// the same way.
        /// </summary>
        public IMeasureUnit CreateMeasureUnit(Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit wrapperMeasureUnit)
        {
            // The lambda captures wrapperMeasureUnit and this, so constructing MeasureUnit is
            // deferred until Ensure invokes it. The constructor arguments come in a fixed order:
            // source object, factory, registry, subscriptions manager, id mapper. Every wrapper
            // constructor called in this file takes them in that order. Whether the returned
            // object is a freshly built MeasureUnit is decided inside Ensure, not here.
            return this.Ensure(wrapperMeasureUnit, () => { return new MeasureUnit(wrapperMeasureUnit, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The source interface lives under a Catalogization namespace of the properties library.
        /// The returned IMultiCatalogedItem resolves in this layer, so the two same-named
        /// interfaces stay apart only by qualification.
        /// </summary>
        public IMultiCatalogedItem CreateMultiCatalogedItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem wrapperMultiCatalogedItem)
        {
            return this.Ensure(wrapperMultiCatalogedItem, () => { return new MultiCatalogedItem(wrapperMultiCatalogedItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Same pattern for groups. The source IMultiGroup and the result IMultiGroup share a name,
        /// and the full namespace on the parameter is what selects the source type.
        /// </summary>
        public IMultiGroup CreateMultiGroup(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup wrapperMultiGroup)
        {
            return this.Ensure(wrapperMultiGroup, () => { return new MultiGroup(wrapperMultiGroup, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Here the source type is itself called NestedContractPropertySourceWrapper. Only the
        /// Contracts namespace on the parameter separates it from the interface this method
        /// returns, which has the same name.
        /// </summary>
        public INestedContractPropertySourceWrapper CreateNestedContractPropertySourceWrapper(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.INestedContractPropertySourceWrapper wrapperNestedContractPropertySourceWrapper)
        {
            return this.Ensure(wrapperNestedContractPropertySourceWrapper, () => { return new NestedContractPropertySourceWrapper(wrapperNestedContractPropertySourceWrapper, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public INotificationSystem CreateNotificationSystem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.INotificationSystem wrapperNotificationSystem)
        {
            return this.Ensure(wrapperNotificationSystem, () => { return new NotificationSystem(wrapperNotificationSystem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The source numerator comes from the common library's Numerators model, not the
        /// properties library. This shows that one factory instance serves source types from
        /// several libraries through the same four shared collaborators.
        /// </summary>
        public INumerator CreateNumerator(Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators.INumerator wrapperNumerator)
        {
            return this.Ensure(wrapperNumerator, () => { return new Numerator(wrapperNumerator, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Optic property definitions and values get separate Create methods. Passing a value to
        /// this method does not compile, because the parameter type is the definition interface.
        /// </summary>
        public IOpticPropertyDefinition CreateOpticPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition wrapperOpticPropertyDefinition)
        {
            return this.Ensure(wrapperOpticPropertyDefinition, () => { return new OpticPropertyDefinition(wrapperOpticPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IOpticPropertyValue CreateOpticPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyValue wrapperOpticPropertyValue)
        {
            return this.Ensure(wrapperOpticPropertyValue, () => { return new OpticPropertyValue(wrapperOpticPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Wraps an overlapped appointed concept from the Concepts.Appointing namespace.
        /// Construction is still deferred through the lambda and handed to Ensure like every other
        /// type.
        /// </summary>
        public IOverlappedAppointedConcept CreateOverlappedAppointedConcept(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IOverlappedAppointedConcept wrapperOverlappedAppointedConcept)
        {
            return this.Ensure(wrapperOverlappedAppointedConcept, () => { return new OverlappedAppointedConcept(wrapperOverlappedAppointedConcept, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IOwnedDocument CreateOwnedDocument(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument wrapperOwnedDocument)
        {
            return this.Ensure(wrapperOwnedDocument, () => { return new OwnedDocument(wrapperOwnedDocument, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// First of the security-library types in this file. The Permission wrapper gets the same
        /// registry and subscriptions manager as the property-library wrappers, so security and
        /// property wrappers share that state.
        /// </summary>
        public IPermission CreatePermission(Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermission wrapperPermission)
        {
            return this.Ensure(wrapperPermission, () => { return new Permission(wrapperPermission, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IPermissionItem CreatePermissionItem(Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermissionItem wrapperPermissionItem)
        {
            return this.Ensure(wrapperPermissionItem, () => { return new PermissionItem(wrapperPermissionItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// IPosition is taken straight from the security library's Model namespace rather than from
        /// a sub-namespace. The full qualification is still needed because this layer has its own
        /// IPosition.
        /// </summary>
        public IPosition CreatePosition(Welletec.Polynom.Wrapper.Security.Extensions.Model.IPosition wrapperPosition)
        {
            return this.Ensure(wrapperPosition, () => { return new Position(wrapperPosition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IPropDefCatalog CreatePropDefCatalog(Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefCatalog wrapperPropDefCatalog)
        {
            return this.Ensure(wrapperPropDefCatalog, () => { return new PropDefCatalog(wrapperPropDefCatalog, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Unlike most Create methods, the parameter here is the concrete PropDefClassificationTree
        /// class from a TreeView namespace, not an interface. Callers must pass that class or a
        /// subclass of it; any other implementation of a matching interface is not accepted.
        /// </summary>
        public IPropDefClassificationTree CreatePropDefClassificationTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree wrapperPropDefClassificationTree)
        {
            // The concrete tree instance is captured by the lambda and handed to the
            // PropDefClassificationTree constructor together with the factory and the shared
            // collaborators.
            return this.Ensure(wrapperPropDefClassificationTree, () => { return new PropDefClassificationTree(wrapperPropDefClassificationTree, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IPropDefGroup CreatePropDefGroup(Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup wrapperPropDefGroup)
        {
            return this.Ensure(wrapperPropDefGroup, () => { return new PropDefGroup(wrapperPropDefGroup, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The source IProperty comes from the Ownership.OwnerProperties namespace. It is distinct
        /// from the definition and value types wrapped by the other Create methods.
        /// </summary>
        public IProperty CreateProperty(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty wrapperProperty)
        {
            return this.Ensure(wrapperProperty, () => { return new Property(wrapperProperty, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IPropertyOwnerScopeItem CreatePropertyOwnerScopeItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScopeItem wrapperPropertyOwnerScopeItem)
        {
            return this.Ensure(wrapperPropertyOwnerScopeItem, () => { return new PropertyOwnerScopeItem(wrapperPropertyOwnerScopeItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IPropertySource CreatePropertySource(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IPropertySource wrapperPropertySource)
        {
            return this.Ensure(wrapperPropertySource, () => { return new PropertySource(wrapperPropertySource, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Wraps a RabbitMQ configuration from the security library's ExternalAuthorizations
        /// namespace. Nothing specific to that service is handled here; the object goes through the
        /// same Ensure call as all the others.
        /// </summary>
        public IRabbitMqConfiguration CreateRabbitMqConfiguration(Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration wrapperRabbitMqConfiguration)
        {
            return this.Ensure(wrapperRabbitMqConfiguration, () => { return new RabbitMqConfiguration(wrapperRabbitMqConfiguration, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IReference CreateReference(Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReference wrapperReference)
        {
            return this.Ensure(wrapperReference, () => { return new Reference(wrapperReference, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Reference rights and reference security are wrapped by two separate methods. Each call
        /// goes through Ensure on its own, so obtaining one of them does not involve the other at
        /// this level.
        /// </summary>
        public IReferenceRight CreateReferenceRight(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceRight wrapperReferenceRight)
        {
            return this.Ensure(wrapperReferenceRight, () => { return new ReferenceRight(wrapperReferenceRight, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IReferenceSecurity CreateReferenceSecurity(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity wrapperReferenceSecurity)
        {
            return this.Ensure(wrapperReferenceSecurity, () => { return new ReferenceSecurity(wrapperReferenceSecurity, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IRestrictedList CreateRestrictedList(Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedList wrapperRestrictedList)
        {
            return this.Ensure(wrapperRestrictedList, () => { return new RestrictedList(wrapperRestrictedList, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IRestrictedListGroupPropertyOwnerItem CreateRestrictedListGroupPropertyOwnerItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem wrapperRestrictedListGroupPropertyOwnerItem)
        {
            return this.Ensure(wrapperRestrictedListGroupPropertyOwnerItem, () => { return new RestrictedListGroupPropertyOwnerItem(wrapperRestrictedListGroupPropertyOwnerItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The parameter is the source IRestrictedListRoleItem, while the method and its result use
        /// the name RestrictedListRole. Callers therefore pass a role item, not a type called
        /// IRestrictedListRole from the source library.
        /// </summary>
        public IRestrictedListRole CreateRestrictedListRole(Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem wrapperRestrictedListRole)
        {
            return this.Ensure(wrapperRestrictedListRole, () => { return new RestrictedListRole(wrapperRestrictedListRole, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IRole CreateRole(Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole wrapperRole)
        {
            return this.Ensure(wrapperRole, () => { return new Role(wrapperRole, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Rich-text property definitions come from the TextBasedProperties namespace, the same
        /// namespace as the string property types further down.
        /// </summary>
        public IRtfPropertyDefinition CreateRtfPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition wrapperRtfPropertyDefinition)
        {
            return this.Ensure(wrapperRtfPropertyDefinition, () => { return new RtfPropertyDefinition(wrapperRtfPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IRtfPropertyValue CreateRtfPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyValue wrapperRtfPropertyValue)
        {
            return this.Ensure(wrapperRtfPropertyValue, () => { return new RtfPropertyValue(wrapperRtfPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Wraps a runtime classifier reflection object from the common library's MetaInformation
        /// namespace. The construction path is identical to every other Create method.
        /// </summary>
        public IRunTimeClassifierReflection CreateRunTimeClassifierReflection(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IRunTimeClassifierReflection wrapperRunTimeClassifierReflection)
        {
            return this.Ensure(wrapperRunTimeClassifierReflection, () => { return new RunTimeClassifierReflection(wrapperRunTimeClassifierReflection, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Another Create method that takes a concrete TreeView class, here ScopeClassificationTree
        /// from the StandardReferences namespace, rather than an interface.
        /// </summary>
        public IScopeClassificationTree CreateScopeClassificationTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree wrapperScopeClassificationTree)
        {
            return this.Ensure(wrapperScopeClassificationTree, () => { return new ScopeClassificationTree(wrapperScopeClassificationTree, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Takes the concrete ScopeTree class from the Scopes.TreeView namespace. It is kept apart
        /// from the scope classification tree above by namespace and by its own Create method.
        /// </summary>
        public IScopeTree CreateScopeTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree wrapperScopeTree)
        {
            return this.Ensure(wrapperScopeTree, () => { return new ScopeTree(wrapperScopeTree, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Wraps the security manager from the security library. Like every wrapper here, it is
        /// built with this factory instance, which gives it access to the same Create methods and
        /// shared state.
        /// </summary>
        public ISecurityManager CreateSecurityManager(Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityManager wrapperSecurityManager)
        {
            return this.Ensure(wrapperSecurityManager, () => { return new SecurityManager(wrapperSecurityManager, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The third concrete tree parameter in this file, SecurityTree from the security library's
        /// TreeView namespace.
        /// </summary>
        public ISecurityTree CreateSecurityTree(Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree wrapperSecurityTree)
        {
            return this.Ensure(wrapperSecurityTree, () => { return new SecurityTree(wrapperSecurityTree, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public ISerialNumbers CreateSerialNumbers(Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers wrapperSerialNumbers)
        {
            return this.Ensure(wrapperSerialNumbers, () => { return new SerialNumbers(wrapperSerialNumbers, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The only source type here from the event log records library. It still receives the same
        /// registry, subscriptions manager and id mapper as all the other wrappers.
        /// </summary>
        public ISessionRecordsGroup CreateSessionRecordsGroup(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ISessionRecordsGroup wrapperSessionRecordsGroup)
        {
            return this.Ensure(wrapperSessionRecordsGroup, () => { return new SessionRecordsGroup(wrapperSessionRecordsGroup, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Set property definitions, their items and their values are each wrapped by their own
        /// method. All three source types come from the RowProperties.SimpleRow.Set namespace.
        /// </summary>
        public ISetPropertyDefinition CreateSetPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition wrapperSetPropertyDefinition)
        {
            return this.Ensure(wrapperSetPropertyDefinition, () => { return new SetPropertyDefinition(wrapperSetPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public ISetPropertyDefinitionItem CreateSetPropertyDefinitionItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem wrapperSetPropertyDefinitionItem)
        {
            return this.Ensure(wrapperSetPropertyDefinitionItem, () => { return new SetPropertyDefinitionItem(wrapperSetPropertyDefinitionItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public ISetPropertyValue CreateSetPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyValue wrapperSetPropertyValue)
        {
            return this.Ensure(wrapperSetPropertyValue, () => { return new SetPropertyValue(wrapperSetPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Similar characters and their table come from the storage library's SimilarCharacters
        /// namespace and are wrapped independently of each other.
        /// </summary>
        public ISimilarCharacters CreateSimilarCharacters(Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters wrapperSimilarCharacters)
        {
            return this.Ensure(wrapperSimilarCharacters, () => { return new SimilarCharacters(wrapperSimilarCharacters, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public ISimilarCharactersTable CreateSimilarCharactersTable(Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharactersTable wrapperSimilarCharactersTable)
        {
            return this.Ensure(wrapperSimilarCharactersTable, () => { return new SimilarCharactersTable(wrapperSimilarCharactersTable, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public ISimpleCondition CreateSimpleCondition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISimpleCondition wrapperSimpleCondition)
        {
            return this.Ensure(wrapperSimpleCondition, () => { return new SimpleCondition(wrapperSimpleCondition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// SSL configuration sits in the same ExternalAuthorizations namespace as the RabbitMQ
        /// configuration and is wrapped the same way.
        /// </summary>
        public ISslConfiguration CreateSslConfiguration(Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.ISslConfiguration wrapperSslConfiguration)
        {
            return this.Ensure(wrapperSslConfiguration, () => { return new SslConfiguration(wrapperSslConfiguration, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// The statistic item type lives directly in the common library's Statistic namespace,
        /// outside the Model namespaces used by most other source types.
        /// </summary>
        public IStatisticItem CreateStatisticItem(Welletec.Polynom.Wrapper.Common.Extensions.Statistic.IStatisticItem wrapperStatisticItem)
        {
            return this.Ensure(wrapperStatisticItem, () => { return new StatisticItem(wrapperStatisticItem, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Wraps the storage object itself from the storage library's Model namespace, using the
        /// same deferred construction through Ensure.
        /// </summary>
        public IStorage CreateStorage(Welletec.Polynom.Wrapper.Storage.Extensions.Model.IStorage wrapperStorage)
        {
            return this.Ensure(wrapperStorage, () => { return new Storage(wrapperStorage, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IStoredCondition CreateStoredCondition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IStoredCondition wrapperStoredCondition)
        {
            return this.Ensure(wrapperStoredCondition, () => { return new StoredCondition(wrapperStoredCondition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// String attributes come from the common library's StringAttributes model. They are
        /// separate from the string property definitions and values wrapped just below.
        /// </summary>
        public IStringAttribute CreateStringAttribute(Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes.IStringAttribute wrapperStringAttribute)
        {
            return this.Ensure(wrapperStringAttribute, () => { return new StringAttribute(wrapperStringAttribute, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IStringPropertyDefinition CreateStringPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition wrapperStringPropertyDefinition)
        {
            return this.Ensure(wrapperStringPropertyDefinition, () => { return new StringPropertyDefinition(wrapperStringPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IStringPropertyValue CreateStringPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue wrapperStringPropertyValue)
        {
            return this.Ensure(wrapperStringPropertyValue, () => { return new StringPropertyValue(wrapperStringPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Structure concept rights and security come from the Catalogization.Security namespace,
        /// alongside the reference right and reference security types wrapped earlier.
        /// </summary>
        public IStructureConceptRight CreateStructureConceptRight(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight wrapperStructureConceptRight)
        {
            return this.Ensure(wrapperStructureConceptRight, () => { return new StructureConceptRight(wrapperStructureConceptRight, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        public IStructureConceptSecurity CreateStructureConceptSecurity(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity wrapperStructureConceptSecurity)
        {
            return this.Ensure(wrapperStructureConceptSecurity, () => { return new StructureConceptSecurity(wrapperStructureConceptSecurity, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

        /// <summary>
        /// Last Create method in this part of the class. StructureRight is built exactly like the
        /// rest, and any method added after it should pass the same five constructor arguments in
        /// the same order.
        /// </summary>
        public IStructureRight CreateStructureRight(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureRight wrapperStructureRight)
        {
            return this.Ensure(wrapperStructureRight, () => { return new StructureRight(wrapperStructureRight, this, _registry, _subscriptionsManager, _objectIdMapper); } );
        }

    }
}
