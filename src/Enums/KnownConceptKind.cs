/*
 * Known concept kinds with 36 members numbered 0 to 35 without gaps. Each value is written out, so
 * reordering or inserting members leaves every existing number unchanged. Any code that converts
 * these values to or from int depends on that. Zero, the default value, is NameAndDescription.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum KnownConceptKind : int
{
    NameAndDescription = 0,
    Element = 1,
    Document = 2,
    File = 3,
    Viewpoint = 4,
    Own = 5,
    Code = 6,
    Applicability = 7,
    Materials = 8,
    SortamentExemplars = 9,
    PartLib = 10,
    PartLibComponentLib = 11,
    PartLibComponent = 12,
    PartLibPart = 13,
    PartLibElement = 14,
    PartLibMass = 15,
    PartLibMaterial = 16,
    PartLibMethod = 17,
    PartLibPresentation = 18,
    PartLibCoating = 19,
    PartLibComponentPresentation = 20,
    PartLibSpcSection = 21,
    PartLibHotSpots = 22,
    PartLibHotSpot1 = 23,
    PartLibHotSpot2 = 24,
    PartLibHotSpot3 = 25,
    ManufacturersSuppliers = 26,
    Manufacturer = 27,
    ProductManufacturerSupplier = 28,
    Integration = 29,
    LinkTo1C = 30,
    Group = 31,
    ExternalObjects = 32,
    Loodsman = 33,
    StandardPartClasses = 34,
    Ticket = 35
}
