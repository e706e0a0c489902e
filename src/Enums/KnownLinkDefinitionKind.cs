/*
 * Link definition kinds take implicit values 0 to 3 in declaration order.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum KnownLinkDefinitionKind : int
{
    MaterialPart,
    ProductManufacturer,
    SpecificationObjectSettingsTemplate,
    ConsistOf
}
