/*
 * Declares the factory contract that the FullMdm layer uses to turn internal model objects into
 * public API objects, and it extends IWrappingFactory. Most members are typed one-to-one
 * converters: the caller passes in an internal object and gets back the matching public interface,
 * so a wrong pairing fails at compile time rather than at run time. A few members work
 * differently. Some build objects from an ApiObjectIdentifier instead of an internal object, one
 * exposes a mapper through a read-only property, and two hold delegates that anyone holding the
 * factory can read or replace. An untyped Create and a generic collection-member builder cover
 * cases where the target type comes from run-time data or type arguments.
 */
using System;
using System.Runtime.InteropServices;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;
using Welletec.Polynom.Wrapper.Security.Extensions;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Contract for turning internal model objects into public API objects. Nearly every Create
    /// method takes the internal object and returns the same-named public interface. The short
    /// return-type names resolve through the enclosing namespaces, which are searched before the
    /// file-level usings. The internal parameter types share those short names, so they are written
    /// as qualified names rooted at Welletec.Polynom.Wrapper. Dropping that qualification would make
    /// the parameter bind to the public type instead of the internal one.
    /// </summary>
    public interface IFullMdmFactory : IWrappingFactory
    {
        /// <summary>
        /// Unlike the wrapping methods below, this takes no internal object: the session is built
        /// from an ApiObjectIdentifier and a separate Guid. A non-abstract class implementing this
        /// interface must implement every member here that has no default body, so adding such a
        /// member breaks each implementer until it is added there too.
        /// </summary>
        ISession CreateSession(ApiObjectIdentifier identifier, Guid id);

        /// <summary>
        /// Takes the same identifier type as CreateSession but no Guid, so a caller holding only an
        /// ApiObjectIdentifier can reach this member without first obtaining an id.
        /// </summary>
        ISessionObjects CreateSessionObjects(ApiObjectIdentifier identifier);

        /// <summary>
        /// Takes no parameters, so which index comes back depends only on the implementing factory;
        /// the caller has no input that could select a different one.
        /// </summary>
        IFullTextIndex CreateFullTextIndex();

        /// <summary>
        /// Getter only: code holding the factory can read the mapper but cannot replace it through
        /// this interface, unlike the two settable delegate properties around it.
        /// </summary>
        IObjectIdMapper ObjectIdMapper { get; }

        /// <summary>
        /// A read-write delegate rather than a plain bool: the check runs each time the Func is
        /// invoked, so the answer reflects the moment of the call instead of a stored value.
        /// Whether it starts out null depends on the implementation, because the contract does not
        /// initialise it.
        /// </summary>
        Func<bool> GetCheckLinkScopesFunc { get; set; }

        /// <summary>
        /// Full form of the value-data builder. The one-argument overload below forwards here with
        /// needUseProxy set to true, the proxy's Hash and its GetSignature() result. For a proxy
        /// whose Hash is 42, the short call becomes CreatePropertyValueData(proxy, true, 42,
        /// proxy.GetSignature()). That overload has a default body and dereferences proxy, so a
        /// null proxy throws NullReferenceException there before this method runs. A caller who
        /// needs needUseProxy false, or another hash or signature, must call this form directly.
        /// </summary>
        IPropertyValueData CreatePropertyValueData(PropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature);

        /// <summary>Value data that uses the proxy and takes hash and signature from it, as the other callers pass them.</summary>
        IPropertyValueData CreatePropertyValueData(PropertyValueProxy proxy) => CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());

        /// <summary>
        /// Holds a producer of protection-check callbacks rather than a single callback, so each
        /// invocation can hand back the callback to use at that moment. Like
        /// GetCheckLinkScopesFunc, it can be reassigned by any code that holds the factory.
        /// </summary>
        Func<Common.Extensions.Model.ICheckProtectionCallback> CheckProtectionCallbackFunc { get; set; }

        /// <summary>
        /// Overload of CreateDoublePropertyValue that also receives a measure unit, and argument
        /// count selects between the two. The unit is passed in its internal measurement form, the
        /// same type that CreateMeasureUnit accepts.
        /// </summary>
        IDoublePropertyValue CreateDoublePropertyValue(Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue,
            Measurements.Extensions.Model.IMeasureUnit measureUnit);

        /// <summary>
        /// One of three members whose internal types live under the structure-item business-process
        /// ticket context; CreateApprovementStage and CreateTicketStructureItemContextStorage are
        /// the others. The declaration is wrapped over several lines only because the qualified
        /// parameter type is long.
        /// </summary>
        IAccountableSecurityElementsContainer CreateAccountableSecurityElementsContainer
                (Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer
                wrapperAccountableSecurityElementsContainer);

        /// <summary>
        /// The names do not match here: the internal type is IPropertiesAdditionalUserOptions from
        /// the Properties security model, while the result is IAdditionalUserOptions. A search by
        /// matching names will not find this pairing.
        /// </summary>
        IAdditionalUserOptions CreateAdditionalUserOptions(Properties.Extensions.Model.Security.IPropertiesAdditionalUserOptions wrapperAdditionalUserOptions);

        /// <summary>
        /// Concept appointing has two separate results: this one and
        /// CreateOverlappedAppointedConcept. Both take types from Concepts.Appointing, so the
        /// caller chooses between them by the internal type it holds.
        /// </summary>
        IAppointedConcept CreateAppointedConcept(Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept wrapperAppointedConcept);

        /// <summary>
        /// Formula-side counterpart of CreateAppointedConcept; its internal type sits under
        /// Formulas, not Concepts.Appointing.
        /// </summary>
        IAppointedFormula CreateAppointedFormula(Properties.Extensions.Model.Formulas.IAppointedFormula wrapperAppointedFormula);

        IApprovementStage CreateApprovementStage(Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage wrapperApprovementStage);

        /// <summary>
        /// Binary properties follow the same split as the other property kinds below, with one
        /// definition method and one value method, each taking its own internal type. A new
        /// property kind therefore needs both members here and in every implementer.
        /// </summary>
        IBinaryPropertyDefinition CreateBinaryPropertyDefinition(Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition wrapperBinaryPropertyDefinition);

        IBinaryPropertyValue CreateBinaryPropertyValue(Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyValue wrapperBinaryPropertyValue);

        IBooleanPropertyDefinition CreateBooleanPropertyDefinition(Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition wrapperBooleanPropertyDefinition);

        IBooleanPropertyValue CreateBooleanPropertyValue(Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue wrapperBooleanPropertyValue);

        /// <summary>
        /// The command and the display item come from different internal namespaces,
        /// BusinessProcesses.Commands and BusinessProcesses, so each has its own qualified
        /// parameter.
        /// </summary>
        IBusinessProcessCommand CreateBusinessProcessCommand(Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand wrapperBusinessProcessCommand);

        IBusinessProcessDisplayItem CreateBusinessProcessDisplayItem(Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem wrapperBusinessProcessDisplayItem);

        /// <summary>
        /// Catalog, Element, Group and Reference take internal types from StandardReferences. Their
        /// rights and security counterparts further down take types from Catalogization.Security
        /// instead.
        /// </summary>
        ICatalog CreateCatalog(Properties.Extensions.Model.StandardReferences.ICatalog wrapperCatalog);

        ICatalogSecurity CreateCatalogSecurity(Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity wrapperCatalogSecurity);

        IClassificationTree CreateClassificationTree(Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree wrapperClassificationTree);

        IColorPropertyDefinition CreateColorPropertyDefinition(Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition wrapperColorPropertyDefinition);

        IColorPropertyValue CreateColorPropertyValue(Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue wrapperColorPropertyValue);

        /// <summary>
        /// The search conditions come in several wrappers: comparing, compatibility, complex,
        /// simple and stored. All of them take types from the Search namespace, and each internal
        /// condition kind pairs with exactly one method here.
        /// </summary>
        IComparingConditionDefinition CreateComparingConditionDefinition(Properties.Extensions.Model.Search.IComparingConditionDefinition wrapperComparingConditionDefinition);

        /// <summary>
        /// The definition end is wrapped apart from the definition itself, mirroring the split
        /// between CreateLinkDefinition and CreateLinkDefinitionEnd.
        /// </summary>
        IComparingConditionDefinitionEnd CreateComparingConditionDefinitionEnd(Properties.Extensions.Model.Search.IComparingConditionDefinitionEnd wrapperComparingConditionDefinitionEnd);

        /// <summary>
        /// Both comparing and compatibility conditions have ForElement and ForPropValue variants.
        /// That gives four methods that differ only in the internal type they accept.
        /// </summary>
        IComparingConditionForElement CreateComparingConditionForElement(Properties.Extensions.Model.Search.IComparingConditionForElement wrapperComparingConditionForElement);

        IComparingConditionForPropValue CreateComparingConditionForPropValue(Properties.Extensions.Model.Search.IComparingConditionForPropValue wrapperComparingConditionForPropValue);

        ICompatibilityConditionForElement CreateCompatibilityConditionForElement(Properties.Extensions.Model.Search.ICompatibilityConditionForElement wrapperCompatibilityConditionForElement);

        ICompatibilityConditionForPropValue CreateCompatibilityConditionForPropValue(Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue wrapperCompatibilityConditionForPropValue);

        /// <summary>
        /// A complex condition has its own wrapper, separate from CreateSimpleCondition and
        /// CreateStoredCondition, so each condition shape keeps a distinct public interface.
        /// </summary>
        IComplexCondition CreateComplexCondition(Properties.Extensions.Model.Search.IComplexCondition wrapperComplexCondition);

        IConcept CreateConcept(Properties.Extensions.Model.Concepts.IConcept wrapperConcept);

        /// <summary>
        /// Concept trees come in two forms, classification and property source; both take types
        /// from Concepts.TreeView.
        /// </summary>
        IConceptClassificationTree CreateConceptClassificationTree(Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree wrapperConceptClassificationTree);

        /// <summary>
        /// The source takes an interface from Concepts.Customizing, while its tree on the next
        /// member takes a type from Concepts.TreeView, so the two cannot be swapped at a call site.
        /// </summary>
        IConceptPropertySource CreateConceptPropertySource(Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource wrapperConceptPropertySource);

        IConceptPropertySourceTree CreateConceptPropertySourceTree(Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree wrapperConceptPropertySourceTree);

        /// <summary>
        /// Contract members take types from Contracts; the nested property-source wrapper further
        /// down comes from the same namespace.
        /// </summary>
        IContractRealization CreateContractRealization(Properties.Extensions.Model.Contracts.IContractRealization wrapperContractRealization);

        /// <summary>
        /// One of several members whose internal types come from Storage.Extensions.Model, along
        /// with CreateStorage and the similar-characters pair.
        /// </summary>
        IDataPatch CreateDataPatch(Storage.Extensions.Model.IDataPatch wrapperDataPatch);

        IDateTimePropertyDefinition CreateDateTimePropertyDefinition(Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition wrapperDateTimePropertyDefinition);

        IDateTimePropertyValue CreateDateTimePropertyValue(Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyValue wrapperDateTimePropertyValue);

        /// <summary>
        /// Department, Position, Role and User all take types straight from
        /// Security.Extensions.Model, not from a sub-namespace.
        /// </summary>
        IDepartment CreateDepartment(Security.Extensions.Model.IDepartment wrapperDepartment);

        /// <summary>
        /// Document, catalog and group take types from the same Documents namespace, as do
        /// CreateFile and CreateOwnedDocument further down.
        /// </summary>
        IDocument CreateDocument(Properties.Extensions.Model.Documents.IDocument wrapperDocument);

        IDocumentCatalog CreateDocumentCatalog(Properties.Extensions.Model.Documents.IDocumentCatalog wrapperDocumentCatalog);

        IDocumentGroup CreateDocumentGroup(Properties.Extensions.Model.Documents.IDocumentGroup wrapperDocumentGroup);

        IDoublePropertyDefinition CreateDoublePropertyDefinition(Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition wrapperDoublePropertyDefinition);

        /// <summary>
        /// The one-argument form of CreateDoublePropertyValue; overload resolution picks it when no
        /// measure unit is supplied and the two-argument form above when one is.
        /// </summary>
        IDoublePropertyValue CreateDoublePropertyValue(Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue);

        IElement CreateElement(Properties.Extensions.Model.StandardReferences.IElement wrapperElement);

        /// <summary>
        /// The element factory, its table and its table row are three separate wrappers. The
        /// viewpoint factory table and row further down take their own types from the same
        /// ElementFactories namespace.
        /// </summary>
        IElementFactory CreateElementFactory(Properties.Extensions.Model.ElementFactories.IElementFactory wrapperElementFactory);

        IElementFactoryTable CreateElementFactoryTable(Properties.Extensions.Model.ElementFactories.IElementFactoryTable wrapperElementFactoryTable);

        IElementFactoryTableRow CreateElementFactoryTableRow(Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow wrapperElementFactoryTableRow);

        /// <summary>
        /// Link trees come in three forms: element links, linkable ends and link-definition
        /// classification. All three take types from Links.TreeView.
        /// </summary>
        IElementLinksTree CreateElementLinksTree(Properties.Extensions.Model.Links.TreeView.ElementLinksTree wrapperElementLinksTree);

        /// <summary>
        /// Each described-enum kind (Bool, Double, Int, String) has an item, a definition and a
        /// value member, so the four kinds make twelve methods here. A new kind needs all three.
        /// </summary>
        IEnumBoolItem CreateEnumBoolItem(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolItem wrapperEnumBoolItem);

        IEnumBoolPropertyDefinition CreateEnumBoolPropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition wrapperEnumBoolPropertyDefinition);

        IEnumBoolPropertyValue CreateEnumBoolPropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue wrapperEnumBoolPropertyValue);

        IEnumDoubleItem CreateEnumDoubleItem(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem wrapperEnumDoubleItem);

        IEnumDoublePropertyDefinition CreateEnumDoublePropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition wrapperEnumDoublePropertyDefinition);

        IEnumDoublePropertyValue CreateEnumDoublePropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyValue wrapperEnumDoublePropertyValue);

        IEnumIntItem CreateEnumIntItem(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem wrapperEnumIntItem);

        IEnumIntPropertyDefinition CreateEnumIntPropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition wrapperEnumIntPropertyDefinition);

        IEnumIntPropertyValue CreateEnumIntPropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyValue wrapperEnumIntPropertyValue);

        /// <summary>
        /// The simple-row enum, unlike the described kinds, names its entry a definition item, and
        /// its types come from SimpleRow.Enum rather than WithDescription. The set members further
        /// down use the same shape.
        /// </summary>
        IEnumPropertyDefinition CreateEnumPropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinition wrapperEnumPropertyDefinition);

        IEnumPropertyDefinitionItem CreateEnumPropertyDefinitionItem(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinitionItem wrapperEnumPropertyDefinitionItem);

        IEnumPropertyValue CreateEnumPropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyValue wrapperEnumPropertyValue);

        IEnumStringItem CreateEnumStringItem(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem wrapperEnumStringItem);

        IEnumStringPropertyDefinition CreateEnumStringPropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition wrapperEnumStringPropertyDefinition);

        IEnumStringPropertyValue CreateEnumStringPropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyValue wrapperEnumStringPropertyValue);

        /// <summary>
        /// Takes the item type from the WithDescription namespace itself, one level above the typed
        /// Bool, Double, Int and String namespaces used by the items above.
        /// </summary>
        IEnumWithDescriptionItem CreateEnumWithDescriptionItem(Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem wrapperEnumWithDescriptionItem);

        /// <summary>
        /// Evaluation and linked property info both take types from Formulas, alongside the formula
        /// catalog, group, parameter and tree members.
        /// </summary>
        IEvaluationPropertyInfo CreateEvaluationPropertyInfo(Properties.Extensions.Model.Formulas.IEvaluationPropertyInfo wrapperEvaluationPropertyInfo);

        /// <summary>
        /// Event log members reach their internal types through EventLogRecords.Extensions.Model,
        /// one level below the EventLogRecords.Extensions namespace imported above; the session and
        /// transaction record groups further down do the same.
        /// </summary>
        IEventLogRoot CreateEventLogRoot(EventLogRecords.Extensions.Model.IEventLogRoot wrapperEventLogRoot);

        IEventLogTree CreateEventLogTree(EventLogRecords.Extensions.Model.TreeView.EventLogTree wrapperEventLogTree);

        IEventRecord CreateEventRecord(EventLogRecords.Extensions.Model.IEventRecord wrapperEventRecord);

        /// <summary>
        /// External authorization, its RabbitMQ configuration and its SSL configuration all take
        /// types from Security...ExternalAuthorizations, so the three wrappers come from the same
        /// internal source.
        /// </summary>
        IExternalAuthorization CreateExternalAuthorization(Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization wrapperExternalAuthorization);

        /// <summary>
        /// The favorites catalog and group take types from Favorites, while the favorites tree
        /// takes its type from Favorites.TreeView.
        /// </summary>
        IFavoritesCatalog CreateFavoritesCatalog(Properties.Extensions.Model.Favorites.IFavoritesCatalog wrapperFavoritesCatalog);

        IFavoritesGroup CreateFavoritesGroup(Properties.Extensions.Model.Favorites.IFavoritesGroup wrapperFavoritesGroup);

        IFavoritesTree CreateFavoritesTree(Properties.Extensions.Model.Favorites.TreeView.FavoritesTree wrapperFavoritesTree);

        IFile CreateFile(Properties.Extensions.Model.Documents.IFile wrapperFile);

        IFormula CreateFormula(Properties.Extensions.Model.Formulas.IFormula wrapperFormula);

        IFormulaCatalog CreateFormulaCatalog(Properties.Extensions.Model.Formulas.IFormulaCatalog wrapperFormulaCatalog);

        IFormulaGroup CreateFormulaGroup(Properties.Extensions.Model.Formulas.IFormulaGroup wrapperFormulaGroup);

        IFormulaParameter CreateFormulaParameter(Properties.Extensions.Model.Formulas.IFormulaParameter wrapperFormulaParameter);

        IFormulaTree CreateFormulaTree(Properties.Extensions.Model.Formulas.TreeView.FormulaTree wrapperFormulaTree);

        /// <summary>
        /// The internal type comes from MetaInformation.Common, a different namespace from the
        /// MetaInformation one used by CreateRunTimeClassifierReflection.
        /// </summary>
        IFullMetaInformation CreateFullMetaInformation(Common.Extensions.Model.MetaInformation.Common.IFullMetaInformation wrapperFullMetaInformation);

        /// <summary>
        /// Group, GroupRight and GroupSecurity sit next to each other but draw on two namespaces:
        /// StandardReferences for the group and Catalogization.Security for its rights and
        /// security.
        /// </summary>
        IGroup CreateGroup(Properties.Extensions.Model.StandardReferences.IGroup wrapperGroup);

        IGroupRight CreateGroupRight(Properties.Extensions.Model.Catalogization.Security.IGroupRight wrapperGroupRight);

        IGroupSecurity CreateGroupSecurity(Properties.Extensions.Model.Catalogization.Security.IGroupSecurity wrapperGroupSecurity);

        IGuidPropertyDefinition CreateGuidPropertyDefinition(Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition wrapperGuidPropertyDefinition);

        IGuidPropertyValue CreateGuidPropertyValue(Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyValue wrapperGuidPropertyValue);

        /// <summary>
        /// Hierarchical and user table settings both come from Ownership.Table, along with the
        /// table column definition.
        /// </summary>
        IHierarchicalTableSettings CreateHierarchicalTableSettings(Properties.Extensions.Model.Ownership.Table.IHierarchicalTableSettings wrapperHierarchicalTableSettings);

        IImagePropertyDefinition CreateImagePropertyDefinition(Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition wrapperImagePropertyDefinition);

        IImagePropertyValue CreateImagePropertyValue(Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyValue wrapperImagePropertyValue);

        IIntegerPropertyDefinition CreateIntegerPropertyDefinition(Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyDefinition wrapperIntegerPropertyDefinition);

        IIntegerPropertyValue CreateIntegerPropertyValue(Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyValue wrapperIntegerPropertyValue);

        /// <summary>
        /// The join-point count has its own wrapper under Links, separate from the link definition
        /// and its ends.
        /// </summary>
        IJoinPointsCount CreateJoinPointsCount(Properties.Extensions.Model.Links.IJoinPointsCount wrapperJoinPointsCount);

        /// <summary>
        /// Link, link instance, link definition and link-definition end are four separate wrappers
        /// over types from Links, so wrapping one does not reuse another's method.
        /// </summary>
        ILink CreateLink(Properties.Extensions.Model.Links.ILink wrapperLink);

        ILinkableEndsTree CreateLinkableEndsTree(Properties.Extensions.Model.Links.TreeView.LinkableEndsTree wrapperLinkableEndsTree);

        /// <summary>
        /// The link-definition catalog and group follow the same catalog and group pairing used by
        /// documents, favorites, formulas and property definitions.
        /// </summary>
        ILinkDefCatalog CreateLinkDefCatalog(Properties.Extensions.Model.Links.ILinkDefCatalog wrapperLinkDefCatalog);

        ILinkDefClassificationTree CreateLinkDefClassificationTree(Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree wrapperLinkDefClassificationTree);

        ILinkDefGroup CreateLinkDefGroup(Properties.Extensions.Model.Links.ILinkDefGroup wrapperLinkDefGroup);

        ILinkDefinition CreateLinkDefinition(Properties.Extensions.Model.Links.ILinkDefinition wrapperLinkDefinition);

        ILinkDefinitionEnd CreateLinkDefinitionEnd(Properties.Extensions.Model.Links.ILinkDefinitionEnd wrapperLinkDefinitionEnd);

        ILinkedPropertyInfo CreateLinkedPropertyInfo(Properties.Extensions.Model.Formulas.ILinkedPropertyInfo wrapperLinkedPropertyInfo);

        ILinkInstance CreateLinkInstance(Properties.Extensions.Model.Links.ILinkInstance wrapperLinkInstance);

        /// <summary>
        /// Mail and general notification systems are separate members over types from
        /// Notifications; the caller chooses between them by the internal type it holds.
        /// </summary>
        IMailNotificationSystem CreateMailNotificationSystem(Properties.Extensions.Model.Notifications.IMailNotificationSystem wrapperMailNotificationSystem);

        /// <summary>
        /// The measurement classification tree, entity and unit take types from
        /// Measurements.Extensions.Model and its MeasureTreeView child.
        /// </summary>
        IMeasureClassificationTree CreateMeasureClassificationTree(Measurements.Extensions.Model.MeasureTreeView.MeasureClassificationTree wrapperMeasureClassificationTree);

        IMeasureEntity CreateMeasureEntity(Measurements.Extensions.Model.IMeasureEntity wrapperMeasureEntity);

        IMeasureUnit CreateMeasureUnit(Measurements.Extensions.Model.IMeasureUnit wrapperMeasureUnit);

        /// <summary>
        /// The multi-cataloged item and multi group come from Catalogization, not
        /// StandardReferences.
        /// </summary>
        IMultiCatalogedItem CreateMultiCatalogedItem(Properties.Extensions.Model.Catalogization.IMultiCatalogedItem wrapperMultiCatalogedItem);

        IMultiGroup CreateMultiGroup(Properties.Extensions.Model.Catalogization.IMultiGroup wrapperMultiGroup);

        /// <summary>
        /// The nested contract property-source wrapper takes a type from Contracts, the same
        /// namespace as CreateContractRealization.
        /// </summary>
        INestedContractPropertySourceWrapper CreateNestedContractPropertySourceWrapper(Properties.Extensions.Model.Contracts.INestedContractPropertySourceWrapper wrapperNestedContractPropertySourceWrapper);

        INotificationSystem CreateNotificationSystem(Properties.Extensions.Model.Notifications.INotificationSystem wrapperNotificationSystem);

        /// <summary>
        /// The internal numerator lives under Common.Extensions.Model.Numerators, which no using
        /// directive above names, so only the qualified parameter reaches it.
        /// </summary>
        INumerator CreateNumerator(Common.Extensions.Model.Numerators.INumerator wrapperNumerator);

        IOpticPropertyDefinition CreateOpticPropertyDefinition(Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition wrapperOpticPropertyDefinition);

        IOpticPropertyValue CreateOpticPropertyValue(Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyValue wrapperOpticPropertyValue);

        /// <summary>
        /// The overlapped variant of CreateAppointedConcept, with its own internal type from
        /// Concepts.Appointing.
        /// </summary>
        IOverlappedAppointedConcept CreateOverlappedAppointedConcept(Properties.Extensions.Model.Concepts.Appointing.IOverlappedAppointedConcept wrapperOverlappedAppointedConcept);

        IOwnedDocument CreateOwnedDocument(Properties.Extensions.Model.Documents.IOwnedDocument wrapperOwnedDocument);

        /// <summary>
        /// Permission and permission item take types from Security...Permissions.
        /// </summary>
        IPermission CreatePermission(Security.Extensions.Model.Permissions.IPermission wrapperPermission);

        IPermissionItem CreatePermissionItem(Security.Extensions.Model.Permissions.IPermissionItem wrapperPermissionItem);

        IPosition CreatePosition(Security.Extensions.Model.IPosition wrapperPosition);

        /// <summary>
        /// The property-definition catalog, classification tree and group follow the catalog, tree
        /// and group shape used for link definitions.
        /// </summary>
        IPropDefCatalog CreatePropDefCatalog(Properties.Extensions.Model.PropertyDefinitions.IPropDefCatalog wrapperPropDefCatalog);

        IPropDefClassificationTree CreatePropDefClassificationTree(Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree wrapperPropDefClassificationTree);

        IPropDefGroup CreatePropDefGroup(Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup wrapperPropDefGroup);

        /// <summary>
        /// The property wrapper takes its type from Ownership.OwnerProperties, apart from the
        /// definition and value methods of the base-property kinds.
        /// </summary>
        IProperty CreateProperty(Properties.Extensions.Model.Ownership.OwnerProperties.IProperty wrapperProperty);

        IPropertyOwnerScopeItem CreatePropertyOwnerScopeItem(Properties.Extensions.Model.Scopes.IPropertyOwnerScopeItem wrapperPropertyOwnerScopeItem);

        /// <summary>
        /// This property source comes from Search and is distinct from the concept property source,
        /// which comes from Concepts.Customizing.
        /// </summary>
        IPropertySource CreatePropertySource(Properties.Extensions.Model.Search.IPropertySource wrapperPropertySource);

        IRabbitMqConfiguration CreateRabbitMqConfiguration(Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration wrapperRabbitMqConfiguration);

        IReference CreateReference(Properties.Extensions.Model.StandardReferences.IReference wrapperReference);

        IReferenceRight CreateReferenceRight(Properties.Extensions.Model.Catalogization.Security.IReferenceRight wrapperReferenceRight);

        IReferenceSecurity CreateReferenceSecurity(Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity wrapperReferenceSecurity);

        IRestrictedList CreateRestrictedList(Properties.Extensions.Model.RestrictedLists.IRestrictedList wrapperRestrictedList);

        IRestrictedListGroupPropertyOwnerItem CreateRestrictedListGroupPropertyOwnerItem(Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem wrapperRestrictedListGroupPropertyOwnerItem);

        /// <summary>
        /// The names diverge here: the internal parameter is IRestrictedListRoleItem, but the
        /// result is IRestrictedListRole.
        /// </summary>
        IRestrictedListRole CreateRestrictedListRole(Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem wrapperRestrictedListRole);

        IRole CreateRole(Security.Extensions.Model.IRole wrapperRole);

        IRtfPropertyDefinition CreateRtfPropertyDefinition(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition wrapperRtfPropertyDefinition);

        IRtfPropertyValue CreateRtfPropertyValue(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyValue wrapperRtfPropertyValue);

        /// <summary>
        /// The internal type comes from Common.Extensions.Model.MetaInformation directly, not its
        /// Common child that CreateFullMetaInformation uses.
        /// </summary>
        IRunTimeClassifierReflection CreateRunTimeClassifierReflection
            (Common.Extensions.Model.MetaInformation.IRunTimeClassifierReflection
                wrapperRunTimeClassifierReflection);

        /// <summary>
        /// The scope classification tree takes its type from StandardReferences.TreeView, while the
        /// scope tree below takes one from Scopes.TreeView, so the two scope trees have different
        /// internal sources.
        /// </summary>
        IScopeClassificationTree CreateScopeClassificationTree(Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree wrapperScopeClassificationTree);

        IScopeTree CreateScopeTree(Properties.Extensions.Model.Scopes.TreeView.ScopeTree wrapperScopeTree);

        /// <summary>
        /// The security manager and security tree come from Security.Extensions.Model and its
        /// TreeView child.
        /// </summary>
        ISecurityManager CreateSecurityManager(Security.Extensions.Model.ISecurityManager wrapperSecurityManager);

        ISecurityTree CreateSecurityTree(Security.Extensions.Model.TreeView.SecurityTree wrapperSecurityTree);

        ISerialNumbers CreateSerialNumbers(Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers wrapperSerialNumbers);

        ISessionRecordsGroup CreateSessionRecordsGroup(EventLogRecords.Extensions.Model.ISessionRecordsGroup wrapperSessionRecordsGroup);

        ISetPropertyDefinition CreateSetPropertyDefinition(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition wrapperSetPropertyDefinition);

        ISetPropertyDefinitionItem CreateSetPropertyDefinitionItem(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem wrapperSetPropertyDefinitionItem);

        ISetPropertyValue CreateSetPropertyValue(Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyValue wrapperSetPropertyValue);

        /// <summary>
        /// The similar-characters value and its table come from Storage...SimilarCharacters.
        /// </summary>
        ISimilarCharacters CreateSimilarCharacters(Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters wrapperSimilarCharacters);

        ISimilarCharactersTable CreateSimilarCharactersTable(Storage.Extensions.Model.SimilarCharacters.ISimilarCharactersTable wrapperSimilarCharactersTable);

        ISimpleCondition CreateSimpleCondition(Properties.Extensions.Model.Search.ISimpleCondition wrapperSimpleCondition);

        ISslConfiguration CreateSslConfiguration(Security.Extensions.Model.ExternalAuthorizations.ISslConfiguration wrapperSslConfiguration);

        /// <summary>
        /// The statistic item comes from Common.Extensions.Statistic, the only member here whose
        /// internal type sits outside a Model namespace.
        /// </summary>
        IStatisticItem CreateStatisticItem(Common.Extensions.Statistic.IStatisticItem wrapperStatisticItem);

        IStorage CreateStorage(Storage.Extensions.Model.IStorage wrapperStorage);

        IStoredCondition CreateStoredCondition(Properties.Extensions.Model.Search.IStoredCondition wrapperStoredCondition);

        /// <summary>
        /// The string attribute comes from Common.Extensions.Model.StringAttributes, which no using
        /// directive above names.
        /// </summary>
        IStringAttribute CreateStringAttribute(Common.Extensions.Model.StringAttributes.IStringAttribute wrapperStringAttribute);

        IStringPropertyDefinition CreateStringPropertyDefinition(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition wrapperStringPropertyDefinition);

        IStringPropertyValue CreateStringPropertyValue(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue wrapperStringPropertyValue);

        /// <summary>
        /// Structure security comes in two families: structure-concept rights and security, and
        /// plain structure rights and security. All four take types from Catalogization.Security.
        /// </summary>
        IStructureConceptRight CreateStructureConceptRight(Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight wrapperStructureConceptRight);

        IStructureConceptSecurity CreateStructureConceptSecurity(Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity wrapperStructureConceptSecurity);

        IStructureRight CreateStructureRight(Properties.Extensions.Model.Catalogization.Security.IStructureRight wrapperStructureRight);

        IStructureSecurity CreateStructureSecurity(Properties.Extensions.Model.Catalogization.Security.IStructureSecurity wrapperStructureSecurity);

        /// <summary>
        /// Three table families exist. Ownership.OwnersTable supplies table, row, column, cell and
        /// cell value. BaseProperties.TableProperties supplies definition, definition column, row,
        /// value and value column. Ownership.Table supplies column definition and settings.
        /// Matching short names such as ITableRow and ITablePropertyRow do not mean the same
        /// internal type.
        /// </summary>
        ITable CreateTable(Properties.Extensions.Model.Ownership.OwnersTable.ITable wrapperTable);

        ITableCell CreateTableCell(Properties.Extensions.Model.Ownership.OwnersTable.ITableCell wrapperTableCell);

        ITableCellValue CreateTableCellValue(Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue wrapperTableCellValue);

        ITableColumn CreateTableColumn(Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn wrapperTableColumn);

        ITableColumnDefinition CreateTableColumnDefinition(Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition wrapperTableColumnDefinition);

        ITablePropertyDefinition CreateTablePropertyDefinition(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition wrapperTablePropertyDefinition);

        ITablePropertyDefinitionColumn CreateTablePropertyDefinitionColumn(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinitionColumn wrapperTablePropertyDefinitionColumn);

        ITablePropertyRow CreateTablePropertyRow(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow wrapperTablePropertyRow);

        ITablePropertyValue CreateTablePropertyValue(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValue wrapperTablePropertyValue);

        ITablePropertyValueColumn CreateTablePropertyValueColumn(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn wrapperTablePropertyValueColumn);

        ITableRow CreateTableRow(Properties.Extensions.Model.Ownership.OwnersTable.ITableRow wrapperTableRow);

        /// <summary>
        /// Ticket, message, concept appointer and manager take types straight from
        /// Tickets.Extensions.Model, while the tickets log and its records come from TicketsLogs.
        /// </summary>
        ITicket CreateTicket(Tickets.Extensions.Model.ITicket wrapperTicket);

        ITicketMessage CreateTicketMessage(Tickets.Extensions.Model.ITicketMessage wrapperTicketMessage);

        ITicketConceptAppointer CreateTicketConceptAppointer(Tickets.Extensions.Model.ITicketConceptAppointer wrapperTicketConceptAppointer);

        ITicketsLog CreateTicketsLog(Tickets.Extensions.Model.TicketsLogs.ITicketsLog wrapperTicketsLog);

        ITicketsLogRecord CreateTicketsLogRecord(Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord wrapperTicketsLogRecord);

        ITicketsManager CreateTicketsManager(Tickets.Extensions.Model.ITicketsManager wrapperTicketsManager);

        /// <summary>
        /// The last of the three structure-item ticket-context members, wrapped over several lines
        /// only because of the length of its qualified type.
        /// </summary>
        ITicketStructureItemContextStorage CreateTicketStructureItemContextStorage
                (Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage
                    wrapperTicketStructureItemContextStorage);

        ITransaction CreateTransaction(Properties.Extensions.Model.Transactions.Transaction wrapperTransaction);

        ITransactionRecordsGroup CreateTransactionRecordsGroup(EventLogRecords.Extensions.Model.ITransactionRecordsGroup wrapperTransactionRecordsGroup);

        /// <summary>
        /// The names diverge: a TreeElement from VirtualTreeView goes in and an ITreeNode comes
        /// out.
        /// </summary>
        ITreeNode CreateTreeNode(Common.Extensions.Model.VirtualTreeView.TreeElement wrapperTreeNode);

        /// <summary>
        /// User and user options come from Security.Extensions.Model, while the restricted-list
        /// user options come from the Properties security model.
        /// </summary>
        IUser CreateUser(Security.Extensions.Model.IUser wrapperUser);

        IUserOptions CreateUserOptions(Security.Extensions.Model.IUserOptions wrapperUserOptions);

        IUserOptionsForRestrictedList CreateUserOptionsForRestrictedList(Properties.Extensions.Model.Security.IUserOptionsForRestrictedList wrapperUserOptionsForRestrictedList);

        IUserTableSettings CreateUserTableSettings(Properties.Extensions.Model.Ownership.Table.IUserTableSettings wrapperUserTableSettings);

        /// <summary>
        /// Viewpoint, catalog and group take types from Properties.Extensions.Model.Viewpoints,
        /// which no using directive above names. The viewpoint factory table, row and table
        /// definition come from ElementFactories.
        /// </summary>
        IViewpoint CreateViewpoint(Properties.Extensions.Model.Viewpoints.IViewpoint wrapperViewpoint);

        IViewpointCatalog CreateViewpointCatalog(Properties.Extensions.Model.Viewpoints.IViewpointCatalog wrapperViewpointCatalog);

        IViewpointFactoryTable CreateViewpointFactoryTable(Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable wrapperViewpointFactoryTable);

        IViewpointFactoryTableRow CreateViewpointFactoryTableRow(Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow wrapperViewpointFactoryTableRow);

        IViewpointGroup CreateViewpointGroup(Properties.Extensions.Model.Viewpoints.IViewpointGroup wrapperViewpointGroup);

        IViewpointTableDefinition CreateViewpointTableDefinition(Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition wrapperViewpointTableDefinition);

        /// <summary>
        /// The untyped entry point takes and returns object, so the compiler cannot check the
        /// pairing and callers must cast the result. The typed members above keep that check at
        /// compile time.
        /// </summary>
        object Create(object objectToCreate);

        /// <summary>
        /// TResult appears only in the return type, so C# cannot infer it from the arguments;
        /// callers must state both type arguments explicitly. The collection element type TSource
        /// must match the IModelCollection passed in, and owner and propertyName are passed
        /// alongside it.
        /// </summary>
        ICollectionWrappingMember<TResult> CreateCollectionMember<TSource, TResult>(Common.Extensions.Model.IModelCollection<TSource> collection, object owner, string propertyName);
    }
}
