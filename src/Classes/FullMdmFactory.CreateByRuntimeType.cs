/*
 * Maps any object to the result of a type-specific factory method by testing its runtime type
 * against a fixed list of patterns. A null input returns null. Each recognised interface or class
 * is handed, already narrowed to that type, to its Create method, and the result comes back as a
 * plain object. Property-definition metadata is built directly with new. Three types map to null
 * on purpose, and every other type throws ArgumentOutOfRangeException. Because the first pattern
 * that fits wins, the order of the cases decides where an object that implements several listed
 * types ends up.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

public partial class FullMdmFactory : IFullMdmFactory, IWrappingFactory
{
    /// <summary>
    /// Both parameter and result are nullable because null passes straight through and a few
    /// recognised types deliberately produce null. The return type is object so that one method can
    /// dispatch over dozens of unrelated model types. A caller has to cast the result to whatever
    /// wrapper it expects.
    /// </summary>
    private Object? CreateInner(Object? objectToCreate)
    {
        // A switch on type patterns behaves as if the cases were tested from top to bottom, and
        // the first one that fits wins. The compiler rejects a case that an earlier case already
        // covers completely. Overlap can still happen at run time, though, when one object
        // implements two unrelated listed interfaces, and then the case higher up decides.
        switch(objectToCreate)
        {
            // Type patterns never match null. Without this explicit case, a null argument would
            // fall through every pattern and reach the default branch, which throws.
            case null:
                // Null in gives null out, so an optional model reference can be passed through
                // without a guard beforehand.
                return null;

            // This case comes ahead of every other one, so an object that fits both this class and
            // another listed type is always routed here. A class pattern also matches subclasses.
            // If this class derived from ClassificationTree, keeping it above the
            // ClassificationTree case would be the only order that compiles.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree scopeClassificationTree:
                // The pattern variable is already typed, so the Create method gets a strongly
                // typed reference and no cast is needed.
                return CreateScopeClassificationTree(scopeClassificationTree);

            // This matches by interface, so any implementation lands here, whatever its concrete
            // class, unless an earlier case also fits it.
            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer accountableSecurityElementsContainer:
                return CreateAccountableSecurityElementsContainer(accountableSecurityElementsContainer);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IPropertiesAdditionalUserOptions propertiesAdditionalUserOptions:
                // This is tested before IUserOptions further down. An object implementing both
                // interfaces is therefore passed to CreateAdditionalUserOptions and never reaches
                // CreateUserOptions.
                return CreateAdditionalUserOptions(propertiesAdditionalUserOptions);

            // This is checked before IConcept and IOverlappedAppointedConcept. For example, an
            // object implementing both IAppointedConcept and IConcept reaches
            // CreateAppointedConcept here, because this case is tested about sixty lines earlier.
            // If IAppointedConcept extended IConcept, the IConcept case would have to stay below
            // this one, or this case could never be reached.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept:
                return CreateAppointedConcept(appointedConcept);

            // An appointed formula is tested long before IFormula, so an object that is both goes
            // to CreateAppointedFormula.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula appointedFormula:
                return CreateAppointedFormula(appointedFormula);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage approvementStage:
                return CreateApprovementStage(approvementStage);

            // In every definition/value pair in this switch the definition case comes first. An
            // object implementing both the definition and the value interface of a pair is
            // therefore wrapped as a definition.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition binaryPropertyDefinition:
                return CreateBinaryPropertyDefinition(binaryPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyValue binaryPropertyValue:
                return CreateBinaryPropertyValue(binaryPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition booleanPropertyDefinition:
                return CreateBooleanPropertyDefinition(booleanPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue booleanPropertyValue:
                return CreateBooleanPropertyValue(booleanPropertyValue);

            // Commands sit in their own namespace, so this interface is unrelated by name to the
            // display item below, and each goes to its own method.
            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand businessProcessCommand:
                return CreateBusinessProcessCommand(businessProcessCommand);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem businessProcessDisplayItem:
                return CreateBusinessProcessDisplayItem(businessProcessDisplayItem);

            // ICatalog is tested before IElement, IGroup and IReference. Take an object
            // implementing ICatalog and IGroup: it matches here first and goes to CreateCatalog.
            // The IGroup case is never consulted for it.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog catalog:
                return CreateCatalog(catalog);

            // Catalog security is matched separately from the group, reference and structure
            // security interfaces, and each has its own factory method.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity catalogSecurity:
                return CreateCatalogSecurity(catalogSecurity);

            // Any ClassificationTree or subclass that was not caught by a more specific tree case
            // above ends up here.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree classificationTree:
                return CreateClassificationTree(classificationTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition colorPropertyDefinition:
                return CreateColorPropertyDefinition(colorPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue colorPropertyValue:
                return CreateColorPropertyValue(colorPropertyValue);

            // Four comparing-condition interfaces follow one another. The definition comes before
            // its end, and the element variant comes before the property-value variant.
            // ComparingConditionDefinitionMetadata is only tested at the very bottom, so an object
            // that is also one of these interfaces is wrapped here and not turned into null.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinition comparingConditionDefinition:
                return CreateComparingConditionDefinition(comparingConditionDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinitionEnd comparingConditionDefinitionEnd:
                return CreateComparingConditionDefinitionEnd(comparingConditionDefinitionEnd);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForElement comparingConditionForElement:
                return CreateComparingConditionForElement(comparingConditionForElement);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue comparingConditionForPropValue:
                return CreateComparingConditionForPropValue(comparingConditionForPropValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForElement compatibilityConditionForElement:
                return CreateCompatibilityConditionForElement(compatibilityConditionForElement);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue compatibilityConditionForPropValue:
                return CreateCompatibilityConditionForPropValue(compatibilityConditionForPropValue);

            // Complex conditions are tested before ISimpleCondition and IStoredCondition. An
            // object that implements more than one condition interface is wrapped as a complex
            // condition.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComplexCondition complexCondition:
                return CreateComplexCondition(complexCondition);

            // A concept that also implements an earlier listed type, such as IAppointedConcept or
            // ICatalog, never reaches this case.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept concept:
                return CreateConcept(concept);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree conceptClassificationTree:
                return CreateConceptClassificationTree(conceptClassificationTree);

            // This is tested before IPropertySource. If IConceptPropertySource extended
            // IPropertySource, this order would be the only one that compiles. If it does not, an
            // object implementing both still goes to CreateConceptPropertySource.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource conceptPropertySource:
                return CreateConceptPropertySource(conceptPropertySource);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree conceptPropertySourceTree:
                return CreateConceptPropertySourceTree(conceptPropertySourceTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractRealization contractRealization:
                return CreateContractRealization(contractRealization);

            // Every case spells out the full namespace, so which type a case tests does not depend
            // on the using directives at the top. It also keeps similarly named types from
            // different areas, such as Storage and Properties, apart.
            case Welletec.Polynom.Wrapper.Storage.Extensions.Model.IDataPatch dataPatch:
                return CreateDataPatch(dataPatch);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition dateTimePropertyDefinition:
                return CreateDateTimePropertyDefinition(dateTimePropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyValue dateTimePropertyValue:
                return CreateDateTimePropertyValue(dateTimePropertyValue);

            // The security model types (department, position, role, user) each have a separate
            // case. An object implementing several of them goes to whichever comes first, and
            // IDepartment comes first.
            case Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment department:
                return CreateDepartment(department);

            // IDocument is tested before IDocumentCatalog, IDocumentGroup, IFile and
            // IOwnedDocument. Suppose an object implements IDocument and IFile: the test here
            // succeeds first, so CreateDocument receives it and the IFile case is skipped.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument document:
                return CreateDocument(document);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentCatalog documentCatalog:
                return CreateDocumentCatalog(documentCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup documentGroup:
                return CreateDocumentGroup(documentGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition doublePropertyDefinition:
                return CreateDoublePropertyDefinition(doublePropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue doublePropertyValue:
                return CreateDoublePropertyValue(doublePropertyValue);

            // IElement comes before the element factory interfaces and before IReference. An
            // element that also implements IReference is therefore wrapped as an element.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement element:
                return CreateElement(element);

            // The ElementFactories namespace also holds the viewpoint factory table types, which
            // are tested much later. An object implementing both an element and a viewpoint table
            // interface reaches the element case first.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactory elementFactory:
                return CreateElementFactory(elementFactory);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTable elementFactoryTable:
                return CreateElementFactoryTable(elementFactoryTable);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow elementFactoryTableRow:
                return CreateElementFactoryTableRow(elementFactoryTableRow);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree elementLinksTree:
                return CreateElementLinksTree(elementLinksTree);

            // Each typed enum item (bool, double, int, string) is tested before the general
            // IEnumWithDescriptionItem case. If IEnumBoolItem derived from
            // IEnumWithDescriptionItem, a bool item would stop here, while an item of some other
            // kind with a description would continue down to the general case.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolItem enumBoolItem:
                return CreateEnumBoolItem(enumBoolItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition enumBoolPropertyDefinition:
                return CreateEnumBoolPropertyDefinition(enumBoolPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue enumBoolPropertyValue:
                return CreateEnumBoolPropertyValue(enumBoolPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem enumDoubleItem:
                return CreateEnumDoubleItem(enumDoubleItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition enumDoublePropertyDefinition:
                return CreateEnumDoublePropertyDefinition(enumDoublePropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyValue enumDoublePropertyValue:
                return CreateEnumDoublePropertyValue(enumDoublePropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem enumIntItem:
                return CreateEnumIntItem(enumIntItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition enumIntPropertyDefinition:
                return CreateEnumIntPropertyDefinition(enumIntPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyValue enumIntPropertyValue:
                return CreateEnumIntPropertyValue(enumIntPropertyValue);

            // These SimpleRow enum types are in a different namespace from the WithDescription
            // enum types above. A plain enum definition and an enum-bool definition are distinct
            // cases with distinct methods.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinition enumPropertyDefinition:
                return CreateEnumPropertyDefinition(enumPropertyDefinition);

            // Definition items are tested before values of the same family. This case sits between
            // the definition and value cases of its group.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinitionItem enumPropertyDefinitionItem:
                return CreateEnumPropertyDefinitionItem(enumPropertyDefinitionItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyValue enumPropertyValue:
                return CreateEnumPropertyValue(enumPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem enumStringItem:
                return CreateEnumStringItem(enumStringItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition enumStringPropertyDefinition:
                return CreateEnumStringPropertyDefinition(enumStringPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyValue enumStringPropertyValue:
                return CreateEnumStringPropertyValue(enumStringPropertyValue);

            // This comes after all four typed enum item cases, so it only receives description
            // items that none of those cases matched.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem enumWithDescriptionItem:
                return CreateEnumWithDescriptionItem(enumWithDescriptionItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IEvaluationPropertyInfo evaluationPropertyInfo:
                return CreateEvaluationPropertyInfo(evaluationPropertyInfo);

            // The event log types (root, tree, record, session group and transaction group) are
            // spread through the switch by name. Each goes to its own Create method, with no
            // shared fallback.
            case Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRoot eventLogRoot:
                return CreateEventLogRoot(eventLogRoot);

            case Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTree eventLogTree:
                return CreateEventLogTree(eventLogTree);

            case Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord eventRecord:
                return CreateEventRecord(eventRecord);

            // External authorisation is tested before the RabbitMQ and SSL configuration
            // interfaces from the same namespace. An object implementing more than one of them is
            // wrapped as an external authorisation.
            case Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization externalAuthorization:
                return CreateExternalAuthorization(externalAuthorization);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesCatalog favoritesCatalog:
                return CreateFavoritesCatalog(favoritesCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup favoritesGroup:
                return CreateFavoritesGroup(favoritesGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.FavoritesTree favoritesTree:
                return CreateFavoritesTree(favoritesTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile file:
                return CreateFile(file);

            // IFormula comes before the formula catalog, group and parameter interfaces. An
            // appointed formula was already diverted much earlier.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormula formula:
                return CreateFormula(formula);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaCatalog formulaCatalog:
                return CreateFormulaCatalog(formulaCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroup formulaGroup:
                return CreateFormulaGroup(formulaGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaParameter formulaParameter:
                return CreateFormulaParameter(formulaParameter);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.FormulaTree formulaTree:
                return CreateFormulaTree(formulaTree);

            // Full meta information is checked before IRunTimeClassifierReflection and
            // IPropertyDefinitionMetadata. An object that is both is wrapped as full meta
            // information.
            case Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IFullMetaInformation fullMetaInformation:
                return CreateFullMetaInformation(fullMetaInformation);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroup group:
                return CreateGroup(group);

            // Each right case comes directly before its matching security case, for groups,
            // references, structures and structure concepts alike. An object implementing both a
            // right and a security interface is wrapped as the right.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupRight groupRight:
                return CreateGroupRight(groupRight);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupSecurity groupSecurity:
                return CreateGroupSecurity(groupSecurity);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition guidPropertyDefinition:
                return CreateGuidPropertyDefinition(guidPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyValue guidPropertyValue:
                return CreateGuidPropertyValue(guidPropertyValue);

            // Hierarchical table settings are tested long before user table settings. An object
            // implementing both goes to CreateHierarchicalTableSettings.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IHierarchicalTableSettings hierarchicalTableSettings:
                return CreateHierarchicalTableSettings(hierarchicalTableSettings);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition imagePropertyDefinition:
                return CreateImagePropertyDefinition(imagePropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyValue imagePropertyValue:
                return CreateImagePropertyValue(imagePropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyDefinition integerPropertyDefinition:
                return CreateIntegerPropertyDefinition(integerPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyValue integerPropertyValue:
                return CreateIntegerPropertyValue(integerPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.IJoinPointsCount joinPointsCount:
                return CreateJoinPointsCount(joinPointsCount);

            // ILink is tested before ILinkDefinition, ILinkDefinitionEnd and ILinkInstance. A link
            // instance that also implements ILink is wrapped as a link.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILink link:
                return CreateLink(link);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkableEndsTree linkableEndsTree:
                return CreateLinkableEndsTree(linkableEndsTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefCatalog linkDefCatalog:
                return CreateLinkDefCatalog(linkDefCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree linkDefClassificationTree:
                return CreateLinkDefClassificationTree(linkDefClassificationTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup linkDefGroup:
                return CreateLinkDefGroup(linkDefGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinition linkDefinition:
                return CreateLinkDefinition(linkDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd linkDefinitionEnd:
                return CreateLinkDefinitionEnd(linkDefinitionEnd);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.ILinkedPropertyInfo linkedPropertyInfo:
                return CreateLinkedPropertyInfo(linkedPropertyInfo);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance linkInstance:
                return CreateLinkInstance(linkInstance);

            // Mail notification is tested before the general INotificationSystem. If the mail
            // interface extended the general one, this order would be required. In either case, a
            // mail system reaches CreateMailNotificationSystem.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.IMailNotificationSystem mailNotificationSystem:
                return CreateMailNotificationSystem(mailNotificationSystem);

            case Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.MeasureClassificationTree measureClassificationTree:
                return CreateMeasureClassificationTree(measureClassificationTree);

            // Measure entities come before measure units. Both types come from the Measurements
            // namespace, as does the classification tree just above.
            case Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureEntity measureEntity:
                return CreateMeasureEntity(measureEntity);

            case Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit:
                return CreateMeasureUnit(measureUnit);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalogedItem multiCatalogedItem:
                return CreateMultiCatalogedItem(multiCatalogedItem);

            // This comes after IGroup, so an object implementing both goes to CreateGroup. Were
            // IMultiGroup to extend IGroup, this case could never be reached and the compiler
            // would reject it.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup multiGroup:
                return CreateMultiGroup(multiGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.INestedContractPropertySourceWrapper nestedContractPropertySourceWrapper:
                return CreateNestedContractPropertySourceWrapper(nestedContractPropertySourceWrapper);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.INotificationSystem notificationSystem:
                return CreateNotificationSystem(notificationSystem);

            case Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators.INumerator numerator:
                return CreateNumerator(numerator);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition opticPropertyDefinition:
                return CreateOpticPropertyDefinition(opticPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyValue opticPropertyValue:
                return CreateOpticPropertyValue(opticPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IOverlappedAppointedConcept overlappedAppointedConcept:
                return CreateOverlappedAppointedConcept(overlappedAppointedConcept);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument ownedDocument:
                return CreateOwnedDocument(ownedDocument);

            // A permission is tested before a permission item, so an object that is both is
            // wrapped as the permission.
            case Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermission permission:
                return CreatePermission(permission);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermissionItem permissionItem:
                return CreatePermissionItem(permissionItem);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.IPosition position:
                return CreatePosition(position);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefCatalog propDefCatalog:
                return CreatePropDefCatalog(propDefCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree propDefClassificationTree:
                return CreatePropDefClassificationTree(propDefClassificationTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup propDefGroup:
                return CreatePropDefGroup(propDefGroup);

            // Every base property value and definition case sits above this one. An object
            // implementing, for example, IBooleanPropertyValue and IProperty therefore reaches
            // CreateBooleanPropertyValue and not CreateProperty.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty property:
                return CreateProperty(property);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScopeItem propertyOwnerScopeItem:
                return CreatePropertyOwnerScopeItem(propertyOwnerScopeItem);

            // This receives only property sources that are neither concept property sources nor
            // nested contract wrappers, because both of those cases come first.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IPropertySource propertySource:
                return CreatePropertySource(propertySource);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration rabbitMqConfiguration:
                return CreateRabbitMqConfiguration(rabbitMqConfiguration);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReference reference:
                return CreateReference(reference);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceRight referenceRight:
                return CreateReferenceRight(referenceRight);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity referenceSecurity:
                return CreateReferenceSecurity(referenceSecurity);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedList restrictedList:
                return CreateRestrictedList(restrictedList);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem restrictedListGroupPropertyOwnerItem:
                return CreateRestrictedListGroupPropertyOwnerItem(restrictedListGroupPropertyOwnerItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem restrictedListRoleItem:
                // An IRestrictedListRoleItem is passed to CreateRestrictedListRole; the method
                // name does not carry the Item suffix. User options for a restricted list are a
                // separate case further down.
                return CreateRestrictedListRole(restrictedListRoleItem);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole role:
                return CreateRole(role);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition rtfPropertyDefinition:
                return CreateRtfPropertyDefinition(rtfPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyValue rtfPropertyValue:
                return CreateRtfPropertyValue(rtfPropertyValue);

            case Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IRunTimeClassifierReflection runTimeClassifierReflection:
                return CreateRunTimeClassifierReflection(runTimeClassifierReflection);

            // This ScopeTree is a class in the Scopes namespace, distinct from the
            // ScopeClassificationTree tested first. A class pattern also matches subclasses.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree scopeTree:
                return CreateScopeTree(scopeTree);

            // The security manager and the tickets manager each have their own case.
            // IConceptManager, by contrast, is mapped to null near the end.
            case Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityManager securityManager:
                return CreateSecurityManager(securityManager);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree securityTree:
                return CreateSecurityTree(securityTree);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers serialNumbers:
                return CreateSerialNumbers(serialNumbers);

            case Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ISessionRecordsGroup sessionRecordsGroup:
                return CreateSessionRecordsGroup(sessionRecordsGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition setPropertyDefinition:
                return CreateSetPropertyDefinition(setPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem setPropertyDefinitionItem:
                return CreateSetPropertyDefinitionItem(setPropertyDefinitionItem);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyValue setPropertyValue:
                return CreateSetPropertyValue(setPropertyValue);

            // The similar-characters interface is tested before its table, so an object
            // implementing both goes to CreateSimilarCharacters.
            case Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters similarCharacters:
                return CreateSimilarCharacters(similarCharacters);

            case Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharactersTable similarCharactersTable:
                return CreateSimilarCharactersTable(similarCharactersTable);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISimpleCondition simpleCondition:
                return CreateSimpleCondition(simpleCondition);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.ISslConfiguration sslConfiguration:
                return CreateSslConfiguration(sslConfiguration);

            case Welletec.Polynom.Wrapper.Common.Extensions.Statistic.IStatisticItem statisticItem:
                return CreateStatisticItem(statisticItem);

            // IStorage is tested after IDataPatch and the similar-characters types from the same
            // Storage namespace. Any of those that also implement IStorage are wrapped as their
            // more specific type.
            case Welletec.Polynom.Wrapper.Storage.Extensions.Model.IStorage storage:
                return CreateStorage(storage);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IStoredCondition storedCondition:
                return CreateStoredCondition(storedCondition);

            case Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes.IStringAttribute stringAttribute:
                return CreateStringAttribute(stringAttribute);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition stringPropertyDefinition:
                return CreateStringPropertyDefinition(stringPropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue stringPropertyValue:
                return CreateStringPropertyValue(stringPropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight structureConceptRight:
                return CreateStructureConceptRight(structureConceptRight);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity structureConceptSecurity:
                return CreateStructureConceptSecurity(structureConceptSecurity);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureRight structureRight:
                return CreateStructureRight(structureRight);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureSecurity structureSecurity:
                return CreateStructureSecurity(structureSecurity);

            // Three families of table types share short names: the OwnersTable ones here, the
            // Ownership.Table column definition, and the TableProperties ones. The full namespaces
            // keep them as separate cases. Among them, the property row case comes before
            // ITableRow.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITable table:
                return CreateTable(table);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableCell tableCell:
                return CreateTableCell(tableCell);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue tableCellValue:
                return CreateTableCellValue(tableCellValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn tableColumn:
                return CreateTableColumn(tableColumn);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition tableColumnDefinition:
                return CreateTableColumnDefinition(tableColumnDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition tablePropertyDefinition:
                return CreateTablePropertyDefinition(tablePropertyDefinition);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinitionColumn tablePropertyDefinitionColumn:
                return CreateTablePropertyDefinitionColumn(tablePropertyDefinitionColumn);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow tablePropertyRow:
                return CreateTablePropertyRow(tablePropertyRow);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValue tablePropertyValue:
                return CreateTablePropertyValue(tablePropertyValue);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn tablePropertyValueColumn:
                return CreateTablePropertyValueColumn(tablePropertyValueColumn);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableRow tableRow:
                return CreateTableRow(tableRow);

            // ITicket is tested before the message, concept appointer, log and manager interfaces
            // of the Tickets model. A ticket that also implements any of those is wrapped as a
            // ticket.
            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicket ticket:
                return CreateTicket(ticket);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage ticketMessage:
                return CreateTicketMessage(ticketMessage);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketConceptAppointer ticketConceptAppointer:
                return CreateTicketConceptAppointer(ticketConceptAppointer);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLog ticketsLog:
                return CreateTicketsLog(ticketsLog);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord ticketsLogRecord:
                return CreateTicketsLogRecord(ticketsLogRecord);

            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketsManager ticketsManager:
                return CreateTicketsManager(ticketsManager);

            // This is the third case from the StructureItemBasedBusinessProcess namespace. The
            // container and approvement stage cases from the same namespace come much earlier.
            case Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage ticketStructureItemContextStorage:
                return CreateTicketStructureItemContextStorage(ticketStructureItemContextStorage);

            // Transaction is matched as a class, so it also catches subclasses, as long as no
            // earlier case fits them.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.Transaction transaction:
                return CreateTransaction(transaction);

            case Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup transactionRecordsGroup:
                return CreateTransactionRecordsGroup(transactionRecordsGroup);

            // A TreeElement is passed to CreateTreeNode. Every specific tree class is listed
            // above, so this case only receives TreeElement instances, or subclasses of it, that
            // none of those cases claimed.
            case Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement treeElement:
                return CreateTreeNode(treeElement);

            // IUser comes before IUserOptions, so an object implementing both is wrapped as a
            // user.
            case Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser user:
                return CreateUser(user);

            case Welletec.Polynom.Wrapper.Security.Extensions.Model.IUserOptions userOptions:
                return CreateUserOptions(userOptions);

            // Restricted-list user options are tested after plain IUserOptions, so an object
            // implementing both goes to CreateUserOptions.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IUserOptionsForRestrictedList userOptionsForRestrictedList:
                return CreateUserOptionsForRestrictedList(userOptionsForRestrictedList);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IUserTableSettings userTableSettings:
                return CreateUserTableSettings(userTableSettings);

            // IViewpoint is tested before its catalog and group interfaces. An object implementing
            // more than one of them is wrapped as a viewpoint.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint viewpoint:
                return CreateViewpoint(viewpoint);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog viewpointCatalog:
                return CreateViewpointCatalog(viewpointCatalog);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable viewpointFactoryTable:
                return CreateViewpointFactoryTable(viewpointFactoryTable);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow viewpointFactoryTableRow:
                return CreateViewpointFactoryTableRow(viewpointFactoryTableRow);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroup viewpointGroup:
                return CreateViewpointGroup(viewpointGroup);

            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition viewpointTableDefinition:
                return CreateViewpointTableDefinition(viewpointTableDefinition);

            // Metadata is no model object, so it is made anew and not cached.
            case Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IPropertyDefinitionMetadata propertyDefinitionMetadata:
                // This sits below every model case, so an object that also implements one of the
                // interfaces above is routed to that type's method and never constructed here.
                return new PropertyDefinitionMetadata(propertyDefinitionMetadata);

            // This type is recognised but deliberately produces null, not an exception. As a
            // result, a null result does not prove that the input was null.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IAllStandardReferences:
                return null;

            // The type pattern has no variable because the matched value is not used. Any object
            // of this type, unless it was matched earlier, yields null.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ComparingConditionDefinitionMetadata:
                return null;

            // Placed after all wrapping cases, so an object that is also one of the listed model
            // interfaces is wrapped rather than turned into null.
            case Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConceptManager:
                return null;

            default:
                // This is reached only by a non-null object that matched no case. The exception
                // carries no parameter name or message. Passing in a model type that has no case
                // here therefore raises this exception.
                throw new ArgumentOutOfRangeException();
        }
    }
}
