// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.

using Welletec.Polynom.Engine.Runtimemodel.Entity;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Common
{
    // The runtime class of each model object kind of this namespace; the class of a kind is named like the kind
    // (the classes of catalogs and groups have the catalog and group classes as their implementors).
    public static class BaseCatalogData
    {
        public static IRunTimeClass RunTimeClass() => IBaseCatalogDataProxy.RunTimeInterface();
    }

    public static class BaseGroupData
    {
        public static IRunTimeClass RunTimeClass() => IBaseGroupDataProxy.RunTimeInterface();
    }

    public static class NumeratorData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Numerator");
    }

    public static class StringAttributeData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("StringAttribute");
    }

    // The runtime interface of the objects with an id, with the classes that implement it.
    public interface IAbleToHaveIdDataProxy
    {
        public static IRunTimeClass RunTimeInterface()
        {
            var runTimeInterface = RunTimeClass.Ensure("IAbleToHaveId");
            foreach (var implementor in new[] { "BinaryPropertyDefinition", "BooleanPropertyDefinition", "Catalog", "ColorPropertyDefinition", "CompatibilityCondition", "CompatibilityConditionForElement", "CompatibilityConditionForPropValue", "ComplexCondition", "Concept", "ConceptPropertySource", "ContractPropertySource", "DateTimePropertyDefinition", "Department", "Document", "DocumentCatalog", "DocumentGroup", "DoublePropertyDefinition", "Element", "EnumBoolItem", "EnumBoolPropertyDefinition", "EnumDoubleItem", "EnumDoublePropertyDefinition", "EnumIntItem", "EnumIntPropertyDefinition", "EnumPropertyDefinition", "EnumPropertyDefinitionItem", "EnumStringItem", "EnumStringPropertyDefinition", "FavoritesCatalog", "FavoritesGroup", "File", "Formula", "FormulaCatalog", "FormulaGroup", "FormulaParameter", "Group", "GuidPropertyDefinition", "ImagePropertyDefinition", "IntegerPropertyDefinition", "LinkDefCatalog", "LinkDefGroup", "LinkDefinition", "LinkDefinitionEnd", "LinkInstance", "MeasureEntity", "MeasureUnit", "MultiCatalog", "MultiCatalogedItem", "MultiGroup", "OpticPropertyDefinition", "OpticPropertyValue", "Position", "PropDefCatalog", "PropDefGroup", "Reference", "Role", "RowPropertyDefinitionItem", "RtfPropertyDefinition", "SetPropertyDefinition", "SetPropertyDefinitionItem", "SimpleCondition", "SimpleRowPropertyDefinitionItem", "Storage", "StringPropertyDefinition", "TableColumnDefinition", "TablePropertyDefinition", "TablePropertyDefinitionColumn", "TablePropertyRow", "TablePropertyValue", "Ticket", "TicketConceptAppointer", "User", "Viewpoint", "ViewpointCatalog", "ViewpointFactoryTable", "ViewpointGroup", "ViewpointTableDefinition" })
            {
                runTimeInterface.AddImplementor(RunTimeClass.Ensure(implementor));
            }
            return runTimeInterface;
        }
    }

    // The runtime interface of the catalog groups, with the group classes.
    public interface IBaseGroupDataProxy
    {
        public static IRunTimeClass RunTimeInterface()
        {
            var runTimeInterface = RunTimeClass.Ensure("BaseGroup");
            foreach (var implementor in new[] { "DocumentGroup", "FavoritesGroup", "FormulaGroup", "Group", "LinkDefGroup", "MultiGroup", "PropDefGroup", "ViewpointGroup" })
            {
                runTimeInterface.AddImplementor(RunTimeClass.Ensure(implementor));
            }
            return runTimeInterface;
        }
    }

    // The runtime interface of the catalogs, with the catalog classes.
    public interface IBaseCatalogDataProxy
    {
        public static IRunTimeClass RunTimeInterface()
        {
            var runTimeInterface = RunTimeClass.Ensure("BaseCatalog");
            foreach (var implementor in new[] { "Catalog", "DocumentCatalog", "FavoritesCatalog", "FormulaCatalog", "LinkDefCatalog", "MultiCatalog", "PropDefCatalog", "ViewpointCatalog" })
            {
                runTimeInterface.AddImplementor(RunTimeClass.Ensure(implementor));
            }
            return runTimeInterface;
        }
    }

    // The runtime interface of the objects that have a location, with the classes that implement it.
    public interface ILocationableObjectDataProxy
    {
        public static IRunTimeClass RunTimeInterface()
        {
            var runTimeInterface = RunTimeClass.Ensure("ILocateableApiObject");
            foreach (var implementor in new[] { "Catalog", "Document", "DocumentCatalog", "DocumentGroup", "Element", "FavoritesCatalog", "FavoritesGroup", "FormulaCatalog", "FormulaGroup", "Group", "LinkDefCatalog", "LinkDefGroup", "MultiCatalog", "MultiCatalogedItem", "MultiGroup", "PropDefCatalog", "PropDefGroup", "Reference", "Viewpoint", "ViewpointCatalog", "ViewpointGroup" })
            {
                runTimeInterface.AddImplementor(RunTimeClass.Ensure(implementor));
            }
            return runTimeInterface;
        }
    }
}
