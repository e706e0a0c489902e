// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions
{
    public interface IPropertyDefinition : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveName, IAbleToHaveChangeableName, IAbleToHaveDescription,
        IAbleToHaveId, ICodeableApiObject, IAbsoluteCodeableApiObject, IDeleteable, IBaseGroupMember, IPropertyQualifier
    {
        PropertyDefinitionType Type { get; }
        IPropertyDefinitionMetadata Meta { get; }
        IPropDefGroup OwnerGroup { get; set; }
        IBaseGroup OwnerBaseGroup { get; set; }
        bool HasValues { get; }
        IModelCollection<IContract> ContractsWhereThisPropertyDefinitionIsUsed { get; }
        IEnumerable<IStatisticItem> Statistic { get; }
        bool CanMoveTo(IDefinitionGroup destinationGroup);
        void MoveTo(IPropDefGroup destinationGroup);
        IPropertyValueProxy CreateDefaultPropertyValueProxy();
    }

    public interface IPropDefGroupOwner : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IModelCollection<IPropDefGroup> PropDefGroups { get; }
        IPropDefGroup CreatePropertyDefinitionCatalogNode(string name);
        IPropDefGroup CreatePropertyDefinitionCatalogNode(Guid id, string name);
    }

    public interface IPropDefCatalog : IPropDefGroupOwner, IBaseCatalog, IBaseGroupOwner, IAbleToHaveId, IAbleToHaveName, ILocateableApiObject
    {
    }

    public interface IPropDefGroup : IPropDefGroupOwner, IDefinitionGroup, IBaseGroup, IBaseGroupOwner, IAbleToHaveId, IAbleToHaveName, IAbleToHaveChangeableName, IAbleToHaveDescription,
        IDeleteable, ILocateableApiObject
    {
        IPropDefCatalog Catalog { get; }
        IPropDefGroup ParentGroup { get; }
        IModelCollection<IPropertyDefinition> PropertyDefinitions { get; }
        bool CanMoveTo(IBaseGroup destination);
        void MoveTo(IBaseGroup destination);
    }

    public interface IPropertyDefinitionsPackageRegistry
    {
        IPropDefCatalog AllPropDefsCatalog { get; }
        IModelCollection<IPropertyDefinition> AllPropertyDefinitions { get; }
        IPropertyDefinition GetPropertyDefinitionByCode(string code);
        IPropertyDefinition GetPropertyDefinitionByAbsoluteCode(string absoluteCode);
        IPropertyDefinition CreatePropertyDefinition(IPropDefGroup group, PropertyDefinitionType type, string name, string code);
        IPropertyDefinition CreatePropertyDefinition(Guid id, IPropDefGroup group, PropertyDefinitionType type, string name, string code);
        IBooleanPropertyDefinition CreatePropDefBoolean(IPropDefGroup group, string name, string code);
        IBooleanPropertyDefinition CreatePropDefBoolean(Guid id, IPropDefGroup group, string name, string code);
        IDateTimePropertyDefinition CreateDateTimePropertyDefinition(IPropDefGroup group, string name, string code);
        IDateTimePropertyDefinition CreateDateTimePropertyDefinition(Guid id, IPropDefGroup group, string name, string code);
        IEnumPropertyDefinition CreateEnumPropertyDefinition(IPropDefGroup group, string name, string code);
        IEnumPropertyDefinition CreateEnumPropertyDefinition(Guid id, IPropDefGroup group, string name, string code);
        IImagePropertyDefinition CreatePropDefImage(IPropDefGroup group, string name, string code);
        IImagePropertyDefinition CreatePropDefImage(Guid id, IPropDefGroup group, string name, string code);
        IIntegerPropertyDefinition CreatePropDefInteger(IPropDefGroup group, string name, string code);
        IIntegerPropertyDefinition CreatePropDefInteger(Guid id, IPropDefGroup group, string name, string code);
        IRtfPropertyDefinition CreatePropDefRtf(IPropDefGroup group, string name, string code);
        IRtfPropertyDefinition CreatePropDefRtf(Guid id, IPropDefGroup group, string name, string code);
        IStringPropertyDefinition CreateStringPropertyDefinition(IPropDefGroup group, string name, string code);
        IStringPropertyDefinition CreateStringPropertyDefinition(Guid id, IPropDefGroup group, string name, string code);
        IDoublePropertyDefinition CreatePropDefDouble(IPropDefGroup group, string name, IMeasureEntity measureEntity, string code);
        IDoublePropertyDefinition CreatePropDefDouble(Guid id, IPropDefGroup group, string name, IMeasureEntity measureEntity, string code);
        ITablePropertyDefinition CreatePropDefTable(IPropDefGroup group, string name, string code);
        ITablePropertyDefinition CreatePropDefTable(Guid id, IPropDefGroup group, string name, string code);
        IStringPropertyDefinition NamePropDef { get; }
        IPropertyDefinition DescriptionPropDef { get; }
        IPropertyDefinition DesignationPropDef { get; }
        IPropertyDefinition DesignationKdPropDef { get; }
        IDateTimePropertyDefinition DateOfCreationPropDef { get; }
        IDateTimePropertyDefinition DateOfLastChangePropDef { get; }
        IPropertyDefinition DocumentTypePropDef { get; }
        IPropertyDefinition SizePropDef { get; }
        IPropertyDefinition CodePropDef { get; }
        IPropertyDefinition UniqueIdPropDef { get; }
        IPropertyDefinition ApplicabilityPropDef { get; }
        IPropertyDefinition PartLibCodePropDef { get; }
        IPropertyDefinition PartLibLocationPropDef { get; }
        IPropertyDefinition PartLibMethodLocationPropDef { get; }
        IPropertyDefinition PartLibMassPropDef { get; }
        IPropertyDefinition PartLibProductClassPropDef { get; }
        IPropertyDefinition PartLibProductGroupPropDef { get; }
        IPropertyDefinition OkpCodePropDef { get; }
        IPropertyDefinition Okpd2CodePropDef { get; }
        IPropertyDefinition PicturePropDef { get; }
        IPropertyDefinition Picture2PropDef { get; }
        IPropertyDefinition Picture3PropDef { get; }
        IPropertyDefinition PartLibDocDesignationPropDef { get; }
        IPropertyDefinition PartLibDimensionTypePropDef { get; }
        IPropertyDefinition PartLibSpcSectionPropDef { get; }
        IPropertyDefinition PartLibSpcSubSectionPropDef { get; }
        IPropertyDefinition PartLibSpcNestedSectionPropDef { get; }
        IPropertyDefinition PartLibSpcNestedBlockPropDef { get; }
        IPropertyDefinition PartLibSpcAdditionalBlockPropDef { get; }
        IPropertyDefinition PartLibSpcSectionNamePropDef { get; }
        IPropertyDefinition PartLibSpcColumnsPropDef { get; }
        IPropertyDefinition PartLibViewPropDef { get; }
        IPropertyDefinition PartLibDetalizationPropDef { get; }
        IPropertyDefinition PartLibFragmentNamePropDef { get; }
        IPropertyDefinition PartLibInstrumentPropDef { get; }
        IPropertyDefinition PartLibShowAxisPropDef { get; }
        IPropertyDefinition PartLibUrlPropDef { get; }
        IPropertyDefinition PartLibMethodBodyPropDef { get; }
        IPropertyDefinition PartLibPresentationTypePropDef { get; }
        IPropertyDefinition PartLibHotPointAttrCodePropDef { get; }
        IPropertyDefinition PartLibHotPointAttrValuePropDef { get; }
        IPropertyDefinition PartLibHotPointHintPropDef { get; }
        IPropertyDefinition PartLibHotPointKxPropDef { get; }
        IPropertyDefinition PartLibHotPointKyPropDef { get; }
        IPropertyDefinition PartLibHotPointKzPropDef { get; }
        IPropertyDefinition PartLibHotPointTitlePropDef { get; }
        IPropertyDefinition PartLibHotPointVisiblePropDef { get; }
        IPropertyDefinition PartLibHotPointXPropDef { get; }
        IPropertyDefinition PartLibHotPointYPropDef { get; }
        IPropertyDefinition PartLibHotPointZPropDef { get; }
        IPropertyDefinition EmailPropDef { get; }
        IPropertyDefinition WebSitePropDef { get; }
        IPropertyDefinition AddressPropDef { get; }
        IPropertyDefinition LogoPropDef { get; }
        IPropertyDefinition FullOrgNamePropDef { get; }
        IPropertyDefinition PhonePropDef { get; }
        IPropertyDefinition FaxPropDef { get; }
        IPropertyDefinition DesignationK3DPropDef { get; }
        IPropertyDefinition DesignationSwPropDef { get; }
        IPropertyDefinition Library1CPropDef { get; }
        IPropertyDefinition Code1СPropDef { get; }
        IPropertyDefinition Name1СPropDef { get; }
        IPropertyDefinition PartLibConfigurationPropDef { get; }
        IPropertyDefinition PartLibExchangeFilePropDef { get; }
        IPropertyDefinition ExternalObjectsParamsPropDef { get; }
        IPropertyDefinition LoodsmanNamePropDef { get; }
        IPropertyDefinition LoodsmanObjectPropDef { get; }
        IPropertyDefinition LoodsmanVersionPropDef { get; }
        IPropertyDefinition LoodsmanTypePropDef { get; }
        IPropertyDefinition LoodsmanNumericIDPropDef { get; }
        IPropertyDefinition CutIntoSectionsPropDef { get; }
        IPropertyDefinition ProductNameInOrderPropDef { get; }
        IPropertyDefinition DeliveryDocumentTypePropDef { get; }
        IPropertyDefinition OriginPlacePropDef { get; }
        IPropertyDefinition VariantPropDef { get; }
        IStringPropertyDefinition Creator { get; }
        IStringPropertyDefinition Editor { get; }
        IPropertyDefinition PermanentRegistrationAddress { get; }
        IPropertyDefinition ActualResidenceAddress { get; }
        IPropertyDefinition EmailAddress { get; }
        IPropertyDefinition DriverLicense { get; }
        IPropertyDefinition Citizenship { get; }
        IPropertyDefinition EmailType { get; }
        IPropertyDefinition IssueDate { get; }
        IPropertyDefinition PermanentRegistrationDate { get; }
        IPropertyDefinition AcceptanceApprovalDate { get; }
        IPropertyDefinition ApplicationFeatures { get; }
        IPropertyDefinition Approved { get; }
        IPropertyDefinition ApprovedDocument { get; }
        IPropertyDefinition ApprovingAuthority { get; }
        IPropertyDefinition ArticleNumber { get; }
        IPropertyDefinition Barcode { get; }
        IPropertyDefinition BirthDate { get; }
        IPropertyDefinition BirthPlace { get; }
        IPropertyDefinition ChangeNumber { get; }
        IPropertyDefinition ChangeRevisionDate { get; }
        IPropertyDefinition ChangeType { get; }
        IPropertyDefinition CivilStatus { get; }
        IPropertyDefinition Colour { get; }
        IPropertyDefinition CompleteSet { get; }
        IPropertyDefinition ComplianceDocument { get; }
        IPropertyDefinition ContactPhone { get; }
        IPropertyDefinition ContactType { get; }
        IPropertyDefinition CountryManufacturer { get; }
        IPropertyDefinition DegreeComplianceStandard { get; }
        IPropertyDefinition Depth { get; }
        IPropertyDefinition DeveloperDocument { get; }
        IPropertyDefinition Distributor { get; }
        IPropertyDefinition DocumentClass { get; }
        IPropertyDefinition DocumentIndex { get; }
        IPropertyDefinition DocumentStatus { get; }
        IPropertyDefinition DsopBelonging { get; }
        IPropertyDefinition Education { get; }
        IPropertyDefinition EuropeanArticleNumber { get; }
        IPropertyDefinition ExpirationDate { get; }
        IPropertyDefinition FinishDate { get; }
        IPropertyDefinition FullName { get; }
        IPropertyDefinition GrossMass { get; }
        IPropertyDefinition GuaranteePeriod { get; }
        IPropertyDefinition HarmonizationDegree { get; }
        IPropertyDefinition Height { get; }
        IPropertyDefinition IdentityDocument { get; }
        IPropertyDefinition IdentityDocumentType { get; }
        IPropertyDefinition InformationChangingName { get; }
        IPropertyDefinition InnSeriesNumber { get; }
        IPropertyDefinition KgsGroup { get; }
        IPropertyDefinition Length { get; }
        IPropertyDefinition LoodsmanDocGuid { get; }
        IPropertyDefinition LoodsmanDocKeyAttr { get; }
        IPropertyDefinition LoodsmanDocType { get; }
        IPropertyDefinition LoodsmanDocVersion { get; }
        IPropertyDefinition Manufacturer { get; }
        IPropertyDefinition ManufacturerCode { get; }
        IPropertyDefinition MedicalInsurancePolicy { get; }
        IPropertyDefinition MksCode { get; }
        IPropertyDefinition ModelName { get; }
        IPropertyDefinition NetMass { get; }
        IPropertyDefinition Note { get; }
        IPropertyDefinition NumberDesignationDocument { get; }
        IPropertyDefinition OksCode { get; }
        IPropertyDefinition PackageLength { get; }
        IPropertyDefinition PackingHeight { get; }
        IPropertyDefinition PackingWidth { get; }
        IPropertyDefinition Parameter { get; }
        IPropertyDefinition PatronymicName { get; }
        IPropertyDefinition PersonName { get; }
        IPropertyDefinition Photo { get; }
        IPropertyDefinition Price { get; }
        IPropertyDefinition ProcedureApplicationDocument { get; }
        IPropertyDefinition ProductionDate { get; }
        IPropertyDefinition PublicationInfo { get; }
        IPropertyDefinition ReplacedByInsteadOf { get; }
        IPropertyDefinition ReplacementDocument { get; }
        IPropertyDefinition ReplacementDocuments { get; }
        IPropertyDefinition ScientificDegreeRank { get; }
        IPropertyDefinition Series { get; }
        IPropertyDefinition SeriesNumber { get; }
        IPropertyDefinition ServiceLife { get; }
        IPropertyDefinition Sex { get; }
        IPropertyDefinition Snils { get; }
        IPropertyDefinition StartDate { get; }
        IPropertyDefinition StorageTemperature { get; }
        IPropertyDefinition SubdivisionCode { get; }
        IPropertyDefinition Surname { get; }
        IPropertyDefinition ValidFrom { get; }
        IPropertyDefinition Validity { get; }
        IPropertyDefinition ValueAddedTax { get; }
        IPropertyDefinition Volume { get; }
        IPropertyDefinition WhomIssued { get; }
        IPropertyDefinition Width { get; }
    }
}
