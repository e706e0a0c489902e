// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.

using Welletec.Polynom.Engine.Runtimemodel.Entity;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Properties
{
    public enum ApplicabilityKind { Allowed, Forbidden, PartiallyAllowed }
    public enum CompatibilityDirection { Backward, Forward, None }
    public enum LinkDefDirection { Backward, Both, Equal, Forward, None }
    [Flags] public enum LinkDefinitionEndMultiplicity { None = 0, One = 1, OneOrMany = 2, ZeroOrOne = 4, ZeroOrMany = 8, All = One | ZeroOrOne | OneOrMany | ZeroOrMany }
    public enum MailAuthenticationMechanism { NoAuthentication, PasswordWithSasl, PasswordWithoutProtected }
    public enum MailBodyEncoding { KOI8R, None, Utf8, Windows1251 }
    [Flags] public enum MailSecureSocketOptions { Auto = 1, None = 0, SslOnConnect = 2, StartTls = 4, StartTlsWhenAvailable = 8 }
    [Flags] public enum NotificationTypes { None = 0, Email = 1 }

    // The runtime class of a kind, with the classes of the kinds that derive from it as its implementors.
    internal static class Kind
    {
        public static IRunTimeClass Ensure(string name, params string[] implementors)
        {
            var runTimeClass = RunTimeClass.Ensure(name);
            foreach (var implementor in implementors)
            {
                runTimeClass.AddImplementor(RunTimeClass.Ensure(implementor));
            }
            return runTimeClass;
        }
    }

    // The runtime class of each model object kind; the class of a kind is named like the kind
    // (a condition for a property owner is the kind of a condition for an element).
    public static class AllStandardReferencesData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("AllStandardReferences"); }
    public static class AppointedConceptData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("AppointedConcept"); }
    public static class AppointedFormulaData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("AppointedFormula"); }
    public static class BinaryPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("BinaryPropertyDefinition"); }
    public static class BinaryPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("BinaryPropertyValue"); }
    public static class BooleanPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("BooleanPropertyDefinition"); }
    public static class BooleanPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("BooleanPropertyValue"); }
    public static class CatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Catalog"); }
    public static class ColorPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ColorPropertyDefinition"); }
    public static class ColorPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ColorPropertyValue"); }
    public static class ComparingConditionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComparingCondition",
            "ComparingConditionForElement", "ComparingConditionForPropValue");
    }
    public static class ComparingConditionDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComparingConditionDefinition"); }
    public static class ComparingConditionDefinitionEndData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComparingConditionDefinitionEnd"); }
    public static class ComparingConditionForPropValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComparingConditionForPropValue"); }
    public static class ComparingConditionForPropertyOwnerData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComparingConditionForElement"); }
    public static class CompatibilityConditionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("CompatibilityCondition",
            "CompatibilityConditionForElement", "CompatibilityConditionForPropValue");
    }
    public static class CompatibilityConditionForPropValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("CompatibilityConditionForPropValue"); }
    public static class CompatibilityConditionForPropertyOwnerData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("CompatibilityConditionForElement"); }
    public static class ComplexConditionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ComplexCondition"); }
    public static class ConceptData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Concept"); }
    public static class ConceptPropertySourceData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ConceptPropertySource"); }
    public static class ContractPropertySourceData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("ContractPropertySource",
            "ConceptPropertySource", "TablePropertyDefinitionColumn");
    }
    public static class ContractRealizationData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ContractRealization"); }
    public static class DateTimePropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DateTimePropertyDefinition"); }
    public static class DateTimePropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DateTimePropertyValue"); }
    public static class DocumentCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DocumentCatalog"); }
    public static class DocumentData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Document"); }
    public static class DocumentGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DocumentGroup"); }
    public static class DoublePropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DoublePropertyDefinition"); }
    public static class DoublePropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("DoublePropertyValue"); }
    public static class ElementData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Element"); }
    public static class ElementFactoryData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ElementFactory"); }
    public static class ElementFactoryTableData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ElementFactoryTable"); }
    public static class ElementFactoryTableRowData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ElementFactoryTableRow"); }
    public static class EnumBoolItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumBoolItem"); }
    public static class EnumBoolPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumBoolPropertyDefinition"); }
    public static class EnumBoolPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumBoolPropertyValue"); }
    public static class EnumDoubleItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumDoubleItem"); }
    public static class EnumDoublePropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumDoublePropertyDefinition"); }
    public static class EnumDoublePropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumDoublePropertyValue"); }
    public static class EnumIntItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumIntItem"); }
    public static class EnumIntPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumIntPropertyDefinition"); }
    public static class EnumIntPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumIntPropertyValue"); }
    public static class EnumPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumPropertyDefinition"); }
    public static class EnumPropertyDefinitionItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumPropertyDefinitionItem"); }
    public static class EnumPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumPropertyValue"); }
    public static class EnumStringItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumStringItem"); }
    public static class EnumStringPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumStringPropertyDefinition"); }
    public static class EnumStringPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumStringPropertyValue"); }
    public static class EnumWithDescriptionItemData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumWithDescriptionItem",
            "EnumBoolItem", "EnumDoubleItem", "EnumIntItem", "EnumStringItem");
    }
    public static class EnumWithDescriptionPropertyDefinitionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumWithDescriptionPropertyDefinition",
            "EnumBoolPropertyDefinition", "EnumDoublePropertyDefinition", "EnumIntPropertyDefinition",
            "EnumStringPropertyDefinition");
    }
    public static class EnumWithDescriptionPropertyValueData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("EnumWithDescriptionPropertyValue",
            "EnumBoolPropertyValue", "EnumDoublePropertyValue", "EnumIntPropertyValue", "EnumStringPropertyValue");
    }
    public static class FavoritesCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("FavoritesCatalog"); }
    public static class FavoritesGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("FavoritesGroup"); }
    public static class FileData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("File"); }
    public static class FormulaCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("FormulaCatalog"); }
    public static class FormulaData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Formula"); }
    public static class FormulaGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("FormulaGroup"); }
    public static class FormulaParameterData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("FormulaParameter"); }
    public static class GroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Group"); }
    public static class GuidPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("GuidPropertyDefinition"); }
    public static class GuidPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("GuidPropertyValue"); }
    public static class ImagePropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ImagePropertyDefinition"); }
    public static class ImagePropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ImagePropertyValue"); }
    public static class IntegerPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("IntegerPropertyDefinition"); }
    public static class IntegerPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("IntegerPropertyValue"); }
    public static class JoinPointsCountData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("JoinPointsCount"); }
    public static class LinkData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Link"); }
    public static class LinkDefCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("LinkDefCatalog"); }
    public static class LinkDefGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("LinkDefGroup"); }
    public static class LinkDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("LinkDefinition"); }
    public static class LinkDefinitionEndData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("LinkDefinitionEnd"); }
    public static class LinkInstanceData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("LinkInstance"); }
    public static class MailNotificationSystemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("MailNotificationSystem"); }
    public static class MultiCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("MultiCatalog", "Catalog", "DocumentCatalog"); }
    public static class MultiCatalogedItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("MultiCatalogedItem"); }
    public static class MultiGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("MultiGroup", "DocumentGroup", "Group"); }
    public static class NestedContractPropertySourceWrapperData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("NestedContractPropertySourceWrapper"); }
    public static class NotificationSystemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("NotificationSystem"); }
    public static class OpticPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("OpticPropertyDefinition"); }
    public static class OpticPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("OpticPropertyValue"); }
    public static class OverlappedAppointedConceptData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("OverlappedAppointedConcept"); }
    public static class OwnedDocumentData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("OwnedDocument"); }
    public static class PropDefCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("PropDefCatalog"); }
    public static class PropDefGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("PropDefGroup"); }
    public static class PropertiesAdditionalUserOptionsData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("PropertiesAdditionalUserOptions"); }
    public static class PropertyDefinitionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("PropertyDefinition",
            "BinaryPropertyDefinition", "BooleanPropertyDefinition", "ColorPropertyDefinition",
            "DateTimePropertyDefinition", "DoublePropertyDefinition", "EnumBoolPropertyDefinition",
            "EnumDoublePropertyDefinition", "EnumIntPropertyDefinition", "EnumPropertyDefinition",
            "EnumStringPropertyDefinition", "EnumWithDescriptionPropertyDefinition", "GuidPropertyDefinition",
            "ImagePropertyDefinition", "IntegerPropertyDefinition", "OpticPropertyDefinition", "RowPropertyDefinition",
            "RtfPropertyDefinition", "SetPropertyDefinition", "SimpleRowPropertyDefinition", "StringPropertyDefinition",
            "TablePropertyDefinition");
    }
    public static class PropertySourceData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("PropertySource"); }
    public static class ReferenceData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Reference"); }
    public static class ReferenceRightData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ReferenceRight"); }
    public static class ReferenceSecurityData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ReferenceSecurity"); }
    public static class RestrictedListData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("RestrictedList"); }
    public static class RowPropertyDefinitionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("RowPropertyDefinition",
            "EnumBoolPropertyDefinition", "EnumDoublePropertyDefinition", "EnumIntPropertyDefinition",
            "EnumPropertyDefinition", "EnumStringPropertyDefinition", "EnumWithDescriptionPropertyDefinition",
            "SetPropertyDefinition", "SimpleRowPropertyDefinition");
    }
    public static class RowPropertyDefinitionItemData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("RowPropertyDefinitionItem",
            "EnumBoolItem", "EnumDoubleItem", "EnumIntItem", "EnumPropertyDefinitionItem", "EnumStringItem",
            "EnumWithDescriptionItem", "SetPropertyDefinitionItem", "SimpleRowPropertyDefinitionItem");
    }
    public static class RtfPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("RtfPropertyDefinition"); }
    public static class RtfPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("RtfPropertyValue"); }
    public static class SerialNumbersData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("SerialNumbers"); }
    public static class SetPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("SetPropertyDefinition"); }
    public static class SetPropertyDefinitionItemData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("SetPropertyDefinitionItem"); }
    public static class SetPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("SetPropertyValue"); }
    public static class SimpleConditionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("SimpleCondition"); }
    public static class SimpleRowPropertyDefinitionData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("SimpleRowPropertyDefinition",
            "EnumPropertyDefinition", "SetPropertyDefinition");
    }
    public static class SimpleRowPropertyDefinitionItemData
    {
        public static IRunTimeClass RunTimeClass() => Kind.Ensure("SimpleRowPropertyDefinitionItem",
            "EnumPropertyDefinitionItem", "SetPropertyDefinitionItem");
    }
    public static class StoredConditionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("StoredCondition"); }
    public static class StringPropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("StringPropertyDefinition"); }
    public static class StringPropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("StringPropertyValue"); }
    public static class StructureConceptSecurityData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("StructureConceptSecurity"); }
    public static class TableColumnDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TableColumnDefinition"); }
    public static class TablePropertyDefinitionColumnData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TablePropertyDefinitionColumn"); }
    public static class TablePropertyDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TablePropertyDefinition"); }
    public static class TablePropertyRowData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TablePropertyRow"); }
    public static class TablePropertyValueData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TablePropertyValue"); }
    public static class TableSettingsData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("TableSettings"); }
    public static class UserTableSettingsData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("UserTableSettings"); }
    public static class ViewpointCatalogData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ViewpointCatalog"); }
    public static class ViewpointData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("Viewpoint"); }
    public static class ViewpointFactoryTableData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ViewpointFactoryTable"); }
    public static class ViewpointFactoryTableRowData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ViewpointFactoryTableRow"); }
    public static class ViewpointGroupData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ViewpointGroup"); }
    public static class ViewpointTableDefinitionData { public static IRunTimeClass RunTimeClass() => Kind.Ensure("ViewpointTableDefinition"); }

    // The runtime interface of the objects of a kind, with the classes that implement it
    // (the contract property sources are the class of the same name and its derived kinds).
    public interface IPropertyOwnerDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IPropertyOwner",
            "Document", "Element", "ElementFactoryTableRow", "File", "Group", "LinkInstance", "MultiCatalogedItem",
            "TablePropertyRow", "Ticket", "Viewpoint", "ViewpointFactoryTableRow");
    }
    public interface IFormulaAppointerDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IFormulaAppointer",
            "Catalog", "DocumentCatalog", "DocumentGroup", "Group", "MultiCatalog", "MultiGroup", "TablePropertyValue",
            "ViewpointCatalog", "ViewpointGroup");
    }
    public interface IApplicableApiObjectDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IApplicableApiObject",
            "Document", "Element", "Group");
    }
    public interface IConceptAppointerDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IConceptAppointer",
            "Catalog", "DocumentCatalog", "DocumentGroup", "ElementFactoryTable", "Group", "LinkDefinition",
            "MultiCatalog", "MultiGroup", "TicketConceptAppointer", "ViewpointCatalog", "ViewpointFactoryTable",
            "ViewpointGroup", "ViewpointTableDefinition");
    }
    public interface IDocumentOwnerDataProxy { public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IDocumentOwner", "Element", "Group"); }
    public interface IAbleToHaveUniqueIdDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IAbleToHaveUniqueId",
            "Document", "Element", "Viewpoint");
    }
    public interface IContractDataProxy { public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IContract", "Concept", "TablePropertyDefinition"); }
    public interface IGroupPropertyOwnerDataProxy { public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IGroupPropertyOwner", "Document", "Element"); }
    public interface ICatalogWithSecurityDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("ICatalogWithSecurity",
            "Catalog", "DocumentCatalog", "MultiCatalog", "ViewpointCatalog");
    }
    public interface IGroupWithSecurityDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IGroupWithSecurity",
            "DocumentGroup", "Group", "MultiGroup", "ViewpointGroup");
    }
    public interface IScopeDataProxy { public static IRunTimeClass RunTimeInterface() => Kind.Ensure("ILinkScope", "Catalog", "Concept", "Group"); }
    public interface ISerialNumberOwnerDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("ISerialNumberOwner",
            "Document", "Element", "Viewpoint");
    }
    public interface IAbleToHaveClassIdDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IAbleToHaveClassId",
            "Catalog", "DocumentCatalog", "DocumentGroup", "Group", "MultiCatalog", "MultiGroup", "ViewpointCatalog",
            "ViewpointGroup");
    }
    public interface IContractPropertySourceDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("ContractPropertySource",
            "ConceptPropertySource", "TablePropertyDefinitionColumn");
    }
    public interface IAbleToBeFavoriteDataProxy
    {
        public static IRunTimeClass RunTimeInterface() => Kind.Ensure("IAbleToBeFavorite",
            "Document", "Element", "MultiCatalogedItem", "Viewpoint");
    }
}
