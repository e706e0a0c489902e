/*
 * Adapts objects from several wrapper model namespaces (tickets, properties, storage and security)
 * to this layer's interface types, with one Create method per type. Every Create method shown
 * passes its input and a deferred constructor to Ensure, and the new object is built only if
 * Ensure invokes that delegate. Each constructed object receives the wrapper object it adapts,
 * this factory, and the registry, subscriptions manager and id mapper given to the factory's
 * constructor. As a result, all objects made by one factory share those three dependencies and the
 * factory itself. The cache and the two dictionaries are instance state of the factory and are not
 * handed to the constructed objects.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Cache;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
  public partial class FullMdmFactory : IFullMdmFactory, IWrappingFactory
  {
    /// <summary>
    /// Takes the four shared dependencies and only stores them, so the factory can serve Create
    /// calls as soon as construction returns.
    /// </summary>
    public FullMdmFactory(
      ISubscriptionsManager subscriptionsManager,
      IFullMdmRegistry registry,
      IObjectIdMapper objectIdMapper,
      IObjectCache<ApiObjectIdentifier, IApiObject> cache)
    {
      // Stored as given in readonly fields, so every object created later gets the same instances
      // for the factory's whole lifetime.
      _subscriptionsManager = subscriptionsManager;
      _registry = registry;
      _objectIdMapper = objectIdMapper;
      // The cache stays on the factory: no Create method shown forwards it to the objects it
      // builds.
      _cache = cache;
    }

    public IAccountableSecurityElementsContainer CreateAccountableSecurityElementsContainer(Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer wrapperAccountableSecurityElementsContainer)
    {
      // Every constructor here takes its arguments in the order wrapper object, factory, registry,
      // subscriptions manager, id mapper. That differs from this factory's own constructor, where
      // the subscriptions manager comes first, so keep the per-type order when adding a method.
      // The lambda captures the parameter, so an object built later wraps exactly the input passed
      // to Ensure.
      return Ensure(wrapperAccountableSecurityElementsContainer, () => new AccountableSecurityElementsContainer(wrapperAccountableSecurityElementsContainer, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IAdditionalUserOptions CreateAdditionalUserOptions(Wrapper.Properties.Extensions.Model.Security.IPropertiesAdditionalUserOptions wrapperAdditionalUserOptions)
    {
      // The input comes from the properties security model and is named
      // IPropertiesAdditionalUserOptions, while the result drops the Properties prefix, so input
      // and result names need not match.
      return Ensure(wrapperAdditionalUserOptions, () => new AdditionalUserOptions(wrapperAdditionalUserOptions, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IAppointedConcept CreateAppointedConcept(Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept wrapperAppointedConcept)
    {
      // The parameter and the result share the name IAppointedConcept but live in different
      // namespaces. The fully qualified parameter type is the only thing that tells them apart, so
      // do not shorten it to the bare name.
      return Ensure(wrapperAppointedConcept, () => new AppointedConcept(wrapperAppointedConcept, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IAppointedFormula CreateAppointedFormula(Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula wrapperAppointedFormula)
    {
      // Follows the same pattern with a formula from the properties formulas model; the full
      // namespace again separates the input type from the result type of the same name.
      return Ensure(wrapperAppointedFormula, () => new AppointedFormula(wrapperAppointedFormula, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IApprovementStage CreateApprovementStage(Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage wrapperApprovementStage)
    {
      // Like CreateAccountableSecurityElementsContainer, this adapts a type from the tickets
      // structure-item based business process context.
      return Ensure(wrapperApprovementStage, () => new ApprovementStage(wrapperApprovementStage, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBinaryPropertyDefinition CreateBinaryPropertyDefinition(Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition wrapperBinaryPropertyDefinition)
    {
      // Property kinds come in pairs, a definition and a value, and each half has its own Create
      // method. Binary is the first pair here; boolean, color, date-time, double and enum-bool
      // follow the same shape.
      return Ensure(wrapperBinaryPropertyDefinition, () => new BinaryPropertyDefinition(wrapperBinaryPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBinaryPropertyValue CreateBinaryPropertyValue(Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyValue wrapperBinaryPropertyValue)
    {
      // The value half of the binary pair takes a value wrapper object, not a definition, so the
      // two methods cannot be swapped at a call site.
      return Ensure(wrapperBinaryPropertyValue, () => new BinaryPropertyValue(wrapperBinaryPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBooleanPropertyDefinition CreateBooleanPropertyDefinition(Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition wrapperBooleanPropertyDefinition)
    {
      // Boolean definitions come from the BooleanProperties namespace, not from the enum-bool
      // types further down, which are a separate kind with their own items.
      return Ensure(wrapperBooleanPropertyDefinition, () => new BooleanPropertyDefinition(wrapperBooleanPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBooleanPropertyValue CreateBooleanPropertyValue(Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue wrapperBooleanPropertyValue)
    {
      return Ensure(wrapperBooleanPropertyValue, () => new BooleanPropertyValue(wrapperBooleanPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBusinessProcessCommand CreateBusinessProcessCommand(Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand wrapperBusinessProcessCommand)
    {
      // Adapts a command from the tickets business process commands model; the display item below
      // comes from the parent business processes namespace.
      return Ensure(wrapperBusinessProcessCommand, () => new BusinessProcessCommand(wrapperBusinessProcessCommand, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IBusinessProcessDisplayItem CreateBusinessProcessDisplayItem(Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem wrapperBusinessProcessDisplayItem)
    {
      return Ensure(wrapperBusinessProcessDisplayItem, () => new BusinessProcessDisplayItem(wrapperBusinessProcessDisplayItem, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public ICatalog CreateCatalog(Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog wrapperCatalog)
    {
      // The catalog input comes from the standard references model, while CreateCatalogSecurity
      // below takes its input from the catalogization security namespace.
      return Ensure(wrapperCatalog, () => new Catalog(wrapperCatalog, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public ICatalogSecurity CreateCatalogSecurity(Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity wrapperCatalogSecurity)
    {
      return Ensure(wrapperCatalogSecurity, () => new CatalogSecurity(wrapperCatalogSecurity, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IClassificationTree CreateClassificationTree(Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree wrapperClassificationTree)
    {
      // Unlike most inputs, the parameter is the concrete ClassificationTree class rather than an
      // interface, so only that class or a subclass can be passed. The same holds for
      // ConceptClassificationTree, ConceptPropertySourceTree and ElementLinksTree.
      return Ensure(wrapperClassificationTree, () => new ClassificationTree(wrapperClassificationTree, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IColorPropertyDefinition CreateColorPropertyDefinition(Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition wrapperColorPropertyDefinition)
    {
      return Ensure(wrapperColorPropertyDefinition, () => new ColorPropertyDefinition(wrapperColorPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IColorPropertyValue CreateColorPropertyValue(Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue wrapperColorPropertyValue)
    {
      return Ensure(wrapperColorPropertyValue, () => new ColorPropertyValue(wrapperColorPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IComparingConditionDefinition CreateComparingConditionDefinition(
      Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinition wrapperComparingConditionDefinition)
    {
      // Starts the group of search condition types from the properties search model: comparing,
      // compatibility and complex conditions, each adapted one to one.
      return Ensure(wrapperComparingConditionDefinition, () => new ComparingConditionDefinition(wrapperComparingConditionDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IComparingConditionDefinitionEnd CreateComparingConditionDefinitionEnd(
      Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinitionEnd wrapperComparingConditionDefinitionEnd)
    {
      // The end part of a comparing condition definition gets its own object and its own Ensure
      // call, separate from the definition itself.
      return Ensure(wrapperComparingConditionDefinitionEnd, () => new ComparingConditionDefinitionEnd(wrapperComparingConditionDefinitionEnd, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IComparingConditionForElement CreateComparingConditionForElement(
      Wrapper.Properties.Extensions.Model.Search.IComparingConditionForElement wrapperComparingConditionForElement)
    {
      // Comparing and compatibility conditions each come in an element variant and a
      // property-value variant, and each variant has its own method and result type.
      return Ensure(wrapperComparingConditionForElement, () => new ComparingConditionForElement(wrapperComparingConditionForElement, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IComparingConditionForPropValue CreateComparingConditionForPropValue(
      Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue wrapperComparingConditionForPropValue)
    {
      return Ensure(wrapperComparingConditionForPropValue, () => new ComparingConditionForPropValue(wrapperComparingConditionForPropValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public ICompatibilityConditionForElement CreateCompatibilityConditionForElement(
      Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForElement wrapperCompatibilityConditionForElement)
    {
      return Ensure(wrapperCompatibilityConditionForElement, () => new CompatibilityConditionForElement(wrapperCompatibilityConditionForElement, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public ICompatibilityConditionForPropValue CreateCompatibilityConditionForPropValue(
      Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue wrapperCompatibilityConditionForPropValue)
    {
      return Ensure(wrapperCompatibilityConditionForPropValue, () => new CompatibilityConditionForPropValue(wrapperCompatibilityConditionForPropValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IComplexCondition CreateComplexCondition(
      Wrapper.Properties.Extensions.Model.Search.IComplexCondition wrapperComplexCondition)
    {
      // Complex conditions go through the same Ensure path as the simpler conditions.
      return Ensure(wrapperComplexCondition, () => new ComplexCondition(wrapperComplexCondition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IConcept CreateConcept(Wrapper.Properties.Extensions.Model.Concepts.IConcept wrapperConcept)
    {
      return Ensure(wrapperConcept, () => new Concept(wrapperConcept, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IConceptClassificationTree CreateConceptClassificationTree(Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree wrapperConceptClassificationTree)
    {
      // Tree inputs here are concrete classes from the concepts TreeView namespace, so any
      // subclass of these trees is accepted too.
      return Ensure(wrapperConceptClassificationTree, () => new ConceptClassificationTree(wrapperConceptClassificationTree, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IConceptPropertySource CreateConceptPropertySource(Wrapper.Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource wrapperConceptPropertySource)
    {
      return Ensure(wrapperConceptPropertySource, () => new ConceptPropertySource(wrapperConceptPropertySource, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IConceptPropertySourceTree CreateConceptPropertySourceTree(Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree wrapperConceptPropertySourceTree)
    {
      return Ensure(wrapperConceptPropertySourceTree, () => new ConceptPropertySourceTree(wrapperConceptPropertySourceTree, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IContractRealization CreateContractRealization(Wrapper.Properties.Extensions.Model.Contracts.IContractRealization wrapperContractRealization)
    {
      return Ensure(wrapperContractRealization, () => new ContractRealization(wrapperContractRealization, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IDataPatch CreateDataPatch(Wrapper.Storage.Extensions.Model.IDataPatch wrapperDataPatch)
    {
      // This is the only method shown that adapts a type from the storage model.
      return Ensure(wrapperDataPatch, () => new DataPatch(wrapperDataPatch, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IDateTimePropertyDefinition CreateDateTimePropertyDefinition(
      Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition wrapperDateTimePropertyDefinition)
    {
      return Ensure(wrapperDateTimePropertyDefinition, () => new DateTimePropertyDefinition(wrapperDateTimePropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IDateTimePropertyValue CreateDateTimePropertyValue(
      Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyValue wrapperDateTimePropertyValue)
    {
      return Ensure(wrapperDateTimePropertyValue, () => new DateTimePropertyValue(wrapperDateTimePropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IDepartment CreateDepartment(Wrapper.Security.Extensions.Model.IDepartment wrapperDepartment)
    {
      // This is the only method shown that adapts a type from the security model.
      return Ensure(wrapperDepartment, () => new Department(wrapperDepartment, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IDocument CreateDocument(Wrapper.Properties.Extensions.Model.Documents.IDocument wrapperDocument)
    {
      // Document, document catalog and document group all come from the properties documents
      // namespace and are adapted independently of one another.
      return Ensure(wrapperDocument, () => new Document(wrapperDocument, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IDocumentCatalog CreateDocumentCatalog(Wrapper.Properties.Extensions.Model.Documents.IDocumentCatalog wrapperDocumentCatalog)
    {
      return Ensure(wrapperDocumentCatalog, () => new DocumentCatalog(wrapperDocumentCatalog, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IDocumentGroup CreateDocumentGroup(Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup wrapperDocumentGroup)
    {
      return Ensure(wrapperDocumentGroup, () => new DocumentGroup(wrapperDocumentGroup, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IDoublePropertyDefinition CreateDoublePropertyDefinition(
      Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition wrapperDoublePropertyDefinition)
    {
      // Double definitions and values come from the nested NumericProperties.DoubleProperties
      // namespace.
      return Ensure(wrapperDoublePropertyDefinition, () => new DoublePropertyDefinition(wrapperDoublePropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IDoublePropertyValue CreateDoublePropertyValue(
      Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue)
    {
      return Ensure(wrapperDoublePropertyValue, () => new DoublePropertyValue(wrapperDoublePropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IElement CreateElement(Wrapper.Properties.Extensions.Model.StandardReferences.IElement wrapperElement)
    {
      // Element and the three element factory types that follow are adapted one to one. A table
      // row is a separate input from its table, not reached through it here.
      return Ensure(wrapperElement, () => new Element(wrapperElement, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IElementFactory CreateElementFactory(Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactory wrapperElementFactory)
    {
      return Ensure(wrapperElementFactory, () => new ElementFactory(wrapperElementFactory, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IElementFactoryTable CreateElementFactoryTable(Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTable wrapperElementFactoryTable)
    {
      return Ensure(wrapperElementFactoryTable, () => new ElementFactoryTable(wrapperElementFactoryTable, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IElementFactoryTableRow CreateElementFactoryTableRow(Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow wrapperElementFactoryTableRow)
    {
      return Ensure(wrapperElementFactoryTableRow, () => new ElementFactoryTableRow(wrapperElementFactoryTableRow, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IElementLinksTree CreateElementLinksTree(Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree wrapperElementLinksTree)
    {
      return Ensure(wrapperElementLinksTree, () => new ElementLinksTree(wrapperElementLinksTree, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    public IEnumBoolItem CreateEnumBoolItem(
      Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolItem wrapperEnumBoolItem)
    {
      // The enum items use the WithDescription row-property namespaces, split by underlying type,
      // Bool here and Double below.
      return Ensure(wrapperEnumBoolItem, () => new EnumBoolItem(wrapperEnumBoolItem, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IEnumBoolPropertyDefinition CreateEnumBoolPropertyDefinition(
      Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition wrapperEnumBoolPropertyDefinition)
    {
      return Ensure(wrapperEnumBoolPropertyDefinition, () => new EnumBoolPropertyDefinition(wrapperEnumBoolPropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IEnumBoolPropertyValue CreateEnumBoolPropertyValue(
      Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue wrapperEnumBoolPropertyValue)
    {
      return Ensure(wrapperEnumBoolPropertyValue, () => new EnumBoolPropertyValue(wrapperEnumBoolPropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));
    }

    public IEnumDoubleItem CreateEnumDoubleItem(
      Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem wrapperEnumDoubleItem)
    {
      // The double enum item is the last type handled here and follows the same Ensure and
      // constructor pattern as the rest.
      return Ensure(wrapperEnumDoubleItem, () => new EnumDoubleItem(wrapperEnumDoubleItem, this, _registry, _subscriptionsManager, _objectIdMapper));
    }
    /// <summary>
    /// These four fields are set only by the constructor. The first three are passed in the same
    /// order to every constructed object.
    /// </summary>
    private readonly ISubscriptionsManager _subscriptionsManager;
    private readonly IFullMdmRegistry _registry;
    private readonly IObjectIdMapper _objectIdMapper;
    /// <summary>
    /// Keyed by ApiObjectIdentifier and holding IApiObject entries; it is kept by the factory and
    /// not passed on.
    /// </summary>
    private readonly IObjectCache<ApiObjectIdentifier, IApiObject> _cache;
    /// <summary>
    /// Maps a Guid to an ApiObjectIdentifier. It starts empty for each factory instance, and as a
    /// plain Dictionary it throws on Add of a duplicate Guid but lets the indexer overwrite an
    /// entry.
    /// </summary>
    private readonly Dictionary<Guid, ApiObjectIdentifier> _objectsByIds = new Dictionary<Guid, ApiObjectIdentifier>();
    /// <summary>
    /// Maps a DoubleIdentifier rather than a Guid to an ApiObjectIdentifier. It is separate from
    /// _objectsByIds, so its keys never mix with the Guid keys even when both point at the same
    /// identifier.
    /// </summary>
    private readonly Dictionary<DoubleIdentifier, ApiObjectIdentifier> _doublePropValueIdentifiers = new Dictionary<DoubleIdentifier, ApiObjectIdentifier>();
  }
}
