/*
 * Thirteen permission kinds without explicit values, so they number 0 to 12 in declaration order,
 * and inserting a member shifts every later number.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum KnownPermissionKind
{
    EditApplicability,
    AddLibraryComponents,
    VerticalAdministration,
    VerticalEditreports,
    CuttingModesAdministration,
    WeldingAdministration,
    ModnormAdministration,
    WorknormAdministration,
    UseAllTypesizesTab,
    EditRestrictiveLists,
    ObjectInAllRestrictiveLists,
    UseAllTicketsCategory,
    ObjectsWithoutRestrictiveLists
}
