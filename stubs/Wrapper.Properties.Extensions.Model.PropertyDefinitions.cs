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
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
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

    // The catalog of property definitions: the root of the groups.
    public class PropDefCatalog : ModelObject, IPropDefCatalog
    {
        public PropDefCatalog(CommonModelRegistry registry, string name) : base(registry, "PropDefCatalog")
        {
            Name = name;
            PropDefGroups = new ModelCollection<IPropDefGroup>(registry.SubscriptionsManager);
        }

        public string Name { get; }
        public ModelCollection<IPropDefGroup> PropDefGroups { get; }
        IModelCollection<IPropDefGroup> IPropDefGroupOwner.PropDefGroups => PropDefGroups;
        internal PropertyDefinitionsPackageRegistry Package { get; set; }
        // The catalog or the group is the item of its own location.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location(this, null));
        public string GetDefaultLocation() => Name;

        public IPropDefGroup CreatePropertyDefinitionCatalogNode(string name) => CreatePropertyDefinitionCatalogNode(Guid.NewGuid(), name);

        public IPropDefGroup CreatePropertyDefinitionCatalogNode(Guid id, string name)
        {
            var group = new PropDefGroup(Registry, id, this, null, name);
            PropDefGroups.Assign(PropDefGroups.Append(group));
            Package.RegisterUndo(group.Delete);
            return group;
        }
    }

    // A group of the catalog: it holds sub-groups and property definitions.
    public class PropDefGroup : ModelObject, IPropDefGroup
    {
        private string _name;
        private string _description;

        public PropDefGroup(CommonModelRegistry registry, Guid id, PropDefCatalog catalog, PropDefGroup parent, string name) : base(registry, "PropDefGroup", id)
        {
            Catalog = catalog;
            ParentGroup = parent;
            _name = name;
            PropDefGroups = new ModelCollection<IPropDefGroup>(registry.SubscriptionsManager);
            PropertyDefinitions = new ModelCollection<IPropertyDefinition>(registry.SubscriptionsManager);
        }

        public IPropDefCatalog Catalog { get; }
        public IPropDefGroup ParentGroup { get; private set; }
        public ModelCollection<IPropDefGroup> PropDefGroups { get; }
        IModelCollection<IPropDefGroup> IPropDefGroupOwner.PropDefGroups => PropDefGroups;
        public ModelCollection<IPropertyDefinition> PropertyDefinitions { get; }
        IModelCollection<IPropertyDefinition> IPropDefGroup.PropertyDefinitions => PropertyDefinitions;
        public IBaseCatalog BaseCatalog => Catalog;
        public IBaseGroup BaseParentGroup => ParentGroup;
        public IEnumerable<IBaseGroup> AllParentNodes => BaseGroupParents.Of(this);

        private PropertyDefinitionsPackageRegistry Package => ((PropDefCatalog)Catalog).Package;

        public string Name { get => _name; set { Package.SetUndoably(ref _name, value, v => Name = v); Changed(nameof(Name)); } }

        public string Description { get => _description; set { Package.SetUndoably(ref _description, value, v => Description = v); Changed(nameof(Description)); } }

        // The catalog or the group is the item of its own location.
        public LocationableObjectInfo LocationableObjectInfo => new LocationableObjectInfo(new Location(this, null));
        public string GetDefaultLocation() => LocationableObjectInfo.DefaultLocation.ToString();

        public IPropDefGroup CreatePropertyDefinitionCatalogNode(string name) => CreatePropertyDefinitionCatalogNode(Guid.NewGuid(), name);

        public IPropDefGroup CreatePropertyDefinitionCatalogNode(Guid id, string name)
        {
            var group = new PropDefGroup(Registry, id, (PropDefCatalog)Catalog, this, name);
            PropDefGroups.Assign(PropDefGroups.Append(group));
            Package.RegisterUndo(group.Delete);
            return group;
        }

        // A group may go to the catalog (null) or under another group of the same catalog that is not itself or one of its sub-groups.
        public bool CanMoveTo(IBaseGroup destination) => destination == null ||
            destination is PropDefGroup group && group.IsAlive && group.Catalog == Catalog && group != this && !group.AllParentNodes.Contains(this);

        public void MoveTo(IBaseGroup destination)
        {
            if (!CanMoveTo(destination))
            {
                throw new WrappersException("The group cannot be moved there.");
            }
            var oldParent = ParentGroup;
            Detach();
            ParentGroup = (PropDefGroup)destination;
            Package.RegisterUndo(() => MoveTo(oldParent));
            var owner = ParentGroup != null ? ((PropDefGroup)ParentGroup).PropDefGroups : ((PropDefCatalog)Catalog).PropDefGroups;
            owner.Assign(owner.Append(this));
            Changed(nameof(ParentGroup));
        }

        private void Detach()
        {
            var owner = ParentGroup != null ? ((PropDefGroup)ParentGroup).PropDefGroups : ((PropDefCatalog)Catalog).PropDefGroups;
            owner.Assign(owner.Where(g => g != this));
        }

        protected override void OnDeleted()
        {
            foreach (var definition in PropertyDefinitions.ToList())
            {
                definition.Delete();
            }
            foreach (var group in PropDefGroups.ToList())
            {
                group.Delete();
            }
            Detach();
        }
    }

    // Base of every kind of property definition: its place in a group, its name, code and description.
    public abstract class PropertyDefinition : ModelObject, IPropertyDefinition
    {
        private string _name;
        private string _code;
        private string _description;

        protected PropertyDefinition(PropertyDefinitionsPackageRegistry package, string kind, Guid id, PropertyDefinitionType type, string name, string code)
            : base(package.Common, kind, id)
        {
            Package = package;
            Type = type;
            _name = name;
            _code = code;
            ContractsWhereThisPropertyDefinitionIsUsed = new ModelCollection<IContract>(package.Common.SubscriptionsManager);
        }

        public PropertyDefinitionsPackageRegistry Package { get; }
        public PropertyDefinitionType Type { get; }
        public IPropertyDefinitionMetadata Meta => _meta ??= new PropertyDefinitionMetadata(Type);
        private IPropertyDefinitionMetadata _meta;
        public ModelCollection<IContract> ContractsWhereThisPropertyDefinitionIsUsed { get; }
        IModelCollection<IContract> IPropertyDefinition.ContractsWhereThisPropertyDefinitionIsUsed => ContractsWhereThisPropertyDefinitionIsUsed;
        public bool HasValues => Package.HasValues(this);
        public IEnumerable<IStatisticItem> Statistic => Package.StatisticOf(this);
        public IContract Contract => null;
        public string DisplayName => Name;
        public IPropertyDefinition GetPropDef() => this;

        public string Name { get => _name; set { Package.SetUndoably(ref _name, value, v => Name = v); Changed(nameof(Name)); } }

        public string Code
        {
            get => _code;
            set
            {
                if (!string.IsNullOrEmpty(value) && Package.GetPropertyDefinitionByCode(value) is { } other && other != this)
                {
                    throw new WrappersException($"The code '{value}' is taken already.");
                }
                Package.SetUndoably(ref _code, value, v => Code = v);
                Changed(nameof(Code));
            }
        }

        public string AbsoluteCode => Code;

        public string Description { get => _description; set { Package.SetUndoably(ref _description, value, v => Description = v); Changed(nameof(Description)); } }

        public IPropDefGroup OwnerGroup
        {
            get => _ownerGroup;
            set => MoveTo(value);
        }
        private IPropDefGroup _ownerGroup;

        public IBaseGroup OwnerBaseGroup
        {
            get => OwnerGroup;
            set => MoveTo((IPropDefGroup)value);
        }

        public bool CanMoveTo(IDefinitionGroup destinationGroup) => destinationGroup is PropDefGroup group && group.IsAlive;

        public void MoveTo(IPropDefGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new WrappersException("The property definition cannot be moved there.");
            }
            if (_ownerGroup is PropDefGroup old)
            {
                old.PropertyDefinitions.Assign(old.PropertyDefinitions.Where(d => d != this));
                Package.RegisterUndo(() => MoveTo(old));
            }
            var group = (PropDefGroup)destinationGroup;
            _ownerGroup = group;
            group.PropertyDefinitions.Assign(group.PropertyDefinitions.Append(this));
            Changed(nameof(OwnerGroup));
        }

        public abstract IPropertyValueProxy CreateDefaultPropertyValueProxy();

        protected override void OnDeleted()
        {
            if (_ownerGroup is PropDefGroup group)
            {
                group.PropertyDefinitions.Assign(group.PropertyDefinitions.Where(d => d != this));
            }
            Package.Removed(this);
        }
    }

    // The in-memory property definitions package: the catalog, every definition, the values by their signature,
    // and the well-known definitions that it creates at start in their own group.
    public class PropertyDefinitionsPackageRegistry : IPropertyDefinitionsPackageRegistry
    {
        private static readonly (string Name, PropertyDefinitionType Type)[] KnownDefinitions =
        {
            ("NamePropDef", PropertyDefinitionType.String),
            ("DescriptionPropDef", PropertyDefinitionType.String),
            ("DesignationPropDef", PropertyDefinitionType.String),
            ("DesignationKdPropDef", PropertyDefinitionType.String),
            ("DateOfCreationPropDef", PropertyDefinitionType.DateTime),
            ("DateOfLastChangePropDef", PropertyDefinitionType.DateTime),
            ("DocumentTypePropDef", PropertyDefinitionType.String),
            ("SizePropDef", PropertyDefinitionType.Integer),
            ("CodePropDef", PropertyDefinitionType.String),
            ("UniqueIdPropDef", PropertyDefinitionType.String),
            ("ApplicabilityPropDef", PropertyDefinitionType.String),
            ("PartLibCodePropDef", PropertyDefinitionType.String),
            ("PartLibLocationPropDef", PropertyDefinitionType.String),
            ("PartLibMethodLocationPropDef", PropertyDefinitionType.String),
            ("PartLibMassPropDef", PropertyDefinitionType.Double),
            ("PartLibProductClassPropDef", PropertyDefinitionType.String),
            ("PartLibProductGroupPropDef", PropertyDefinitionType.String),
            ("OkpCodePropDef", PropertyDefinitionType.String),
            ("Okpd2CodePropDef", PropertyDefinitionType.String),
            ("PicturePropDef", PropertyDefinitionType.Image),
            ("Picture2PropDef", PropertyDefinitionType.Image),
            ("Picture3PropDef", PropertyDefinitionType.Image),
            ("PartLibDocDesignationPropDef", PropertyDefinitionType.String),
            ("PartLibDimensionTypePropDef", PropertyDefinitionType.String),
            ("PartLibSpcSectionPropDef", PropertyDefinitionType.String),
            ("PartLibSpcSubSectionPropDef", PropertyDefinitionType.String),
            ("PartLibSpcNestedSectionPropDef", PropertyDefinitionType.String),
            ("PartLibSpcNestedBlockPropDef", PropertyDefinitionType.String),
            ("PartLibSpcAdditionalBlockPropDef", PropertyDefinitionType.String),
            ("PartLibSpcSectionNamePropDef", PropertyDefinitionType.String),
            ("PartLibSpcColumnsPropDef", PropertyDefinitionType.String),
            ("PartLibViewPropDef", PropertyDefinitionType.String),
            ("PartLibDetalizationPropDef", PropertyDefinitionType.String),
            ("PartLibFragmentNamePropDef", PropertyDefinitionType.String),
            ("PartLibInstrumentPropDef", PropertyDefinitionType.String),
            ("PartLibShowAxisPropDef", PropertyDefinitionType.Boolean),
            ("PartLibUrlPropDef", PropertyDefinitionType.String),
            ("PartLibMethodBodyPropDef", PropertyDefinitionType.Rtf),
            ("PartLibPresentationTypePropDef", PropertyDefinitionType.String),
            ("PartLibHotPointAttrCodePropDef", PropertyDefinitionType.String),
            ("PartLibHotPointAttrValuePropDef", PropertyDefinitionType.String),
            ("PartLibHotPointHintPropDef", PropertyDefinitionType.String),
            ("PartLibHotPointKxPropDef", PropertyDefinitionType.Double),
            ("PartLibHotPointKyPropDef", PropertyDefinitionType.Double),
            ("PartLibHotPointKzPropDef", PropertyDefinitionType.Double),
            ("PartLibHotPointTitlePropDef", PropertyDefinitionType.String),
            ("PartLibHotPointVisiblePropDef", PropertyDefinitionType.Boolean),
            ("PartLibHotPointXPropDef", PropertyDefinitionType.Double),
            ("PartLibHotPointYPropDef", PropertyDefinitionType.Double),
            ("PartLibHotPointZPropDef", PropertyDefinitionType.Double),
            ("EmailPropDef", PropertyDefinitionType.String),
            ("WebSitePropDef", PropertyDefinitionType.String),
            ("AddressPropDef", PropertyDefinitionType.String),
            ("LogoPropDef", PropertyDefinitionType.Image),
            ("FullOrgNamePropDef", PropertyDefinitionType.String),
            ("PhonePropDef", PropertyDefinitionType.String),
            ("FaxPropDef", PropertyDefinitionType.String),
            ("DesignationK3DPropDef", PropertyDefinitionType.String),
            ("DesignationSwPropDef", PropertyDefinitionType.String),
            ("Library1CPropDef", PropertyDefinitionType.String),
            ("Code1СPropDef", PropertyDefinitionType.String),
            ("Name1СPropDef", PropertyDefinitionType.String),
            ("PartLibConfigurationPropDef", PropertyDefinitionType.String),
            ("PartLibExchangeFilePropDef", PropertyDefinitionType.String),
            ("ExternalObjectsParamsPropDef", PropertyDefinitionType.String),
            ("LoodsmanNamePropDef", PropertyDefinitionType.String),
            ("LoodsmanObjectPropDef", PropertyDefinitionType.String),
            ("LoodsmanVersionPropDef", PropertyDefinitionType.String),
            ("LoodsmanTypePropDef", PropertyDefinitionType.String),
            ("LoodsmanNumericIDPropDef", PropertyDefinitionType.Integer),
            ("CutIntoSectionsPropDef", PropertyDefinitionType.Boolean),
            ("ProductNameInOrderPropDef", PropertyDefinitionType.String),
            ("DeliveryDocumentTypePropDef", PropertyDefinitionType.String),
            ("OriginPlacePropDef", PropertyDefinitionType.String),
            ("VariantPropDef", PropertyDefinitionType.String),
            ("Creator", PropertyDefinitionType.String),
            ("Editor", PropertyDefinitionType.String),
            ("PermanentRegistrationAddress", PropertyDefinitionType.String),
            ("ActualResidenceAddress", PropertyDefinitionType.String),
            ("EmailAddress", PropertyDefinitionType.String),
            ("DriverLicense", PropertyDefinitionType.String),
            ("Citizenship", PropertyDefinitionType.String),
            ("EmailType", PropertyDefinitionType.String),
            ("IssueDate", PropertyDefinitionType.DateTime),
            ("PermanentRegistrationDate", PropertyDefinitionType.DateTime),
            ("AcceptanceApprovalDate", PropertyDefinitionType.DateTime),
            ("ApplicationFeatures", PropertyDefinitionType.String),
            ("Approved", PropertyDefinitionType.Boolean),
            ("ApprovedDocument", PropertyDefinitionType.String),
            ("ApprovingAuthority", PropertyDefinitionType.String),
            ("ArticleNumber", PropertyDefinitionType.String),
            ("Barcode", PropertyDefinitionType.String),
            ("BirthDate", PropertyDefinitionType.DateTime),
            ("BirthPlace", PropertyDefinitionType.String),
            ("ChangeNumber", PropertyDefinitionType.String),
            ("ChangeRevisionDate", PropertyDefinitionType.DateTime),
            ("ChangeType", PropertyDefinitionType.String),
            ("CivilStatus", PropertyDefinitionType.String),
            ("Colour", PropertyDefinitionType.String),
            ("CompleteSet", PropertyDefinitionType.String),
            ("ComplianceDocument", PropertyDefinitionType.String),
            ("ContactPhone", PropertyDefinitionType.String),
            ("ContactType", PropertyDefinitionType.String),
            ("CountryManufacturer", PropertyDefinitionType.String),
            ("DegreeComplianceStandard", PropertyDefinitionType.String),
            ("Depth", PropertyDefinitionType.Double),
            ("DeveloperDocument", PropertyDefinitionType.String),
            ("Distributor", PropertyDefinitionType.String),
            ("DocumentClass", PropertyDefinitionType.String),
            ("DocumentIndex", PropertyDefinitionType.String),
            ("DocumentStatus", PropertyDefinitionType.String),
            ("DsopBelonging", PropertyDefinitionType.String),
            ("Education", PropertyDefinitionType.String),
            ("EuropeanArticleNumber", PropertyDefinitionType.String),
            ("ExpirationDate", PropertyDefinitionType.DateTime),
            ("FinishDate", PropertyDefinitionType.DateTime),
            ("FullName", PropertyDefinitionType.String),
            ("GrossMass", PropertyDefinitionType.Double),
            ("GuaranteePeriod", PropertyDefinitionType.String),
            ("HarmonizationDegree", PropertyDefinitionType.String),
            ("Height", PropertyDefinitionType.Double),
            ("IdentityDocument", PropertyDefinitionType.String),
            ("IdentityDocumentType", PropertyDefinitionType.String),
            ("InformationChangingName", PropertyDefinitionType.String),
            ("InnSeriesNumber", PropertyDefinitionType.String),
            ("KgsGroup", PropertyDefinitionType.String),
            ("Length", PropertyDefinitionType.Double),
            ("LoodsmanDocGuid", PropertyDefinitionType.String),
            ("LoodsmanDocKeyAttr", PropertyDefinitionType.String),
            ("LoodsmanDocType", PropertyDefinitionType.String),
            ("LoodsmanDocVersion", PropertyDefinitionType.String),
            ("Manufacturer", PropertyDefinitionType.String),
            ("ManufacturerCode", PropertyDefinitionType.String),
            ("MedicalInsurancePolicy", PropertyDefinitionType.String),
            ("MksCode", PropertyDefinitionType.String),
            ("ModelName", PropertyDefinitionType.String),
            ("NetMass", PropertyDefinitionType.Double),
            ("Note", PropertyDefinitionType.String),
            ("NumberDesignationDocument", PropertyDefinitionType.String),
            ("OksCode", PropertyDefinitionType.String),
            ("PackageLength", PropertyDefinitionType.Double),
            ("PackingHeight", PropertyDefinitionType.Double),
            ("PackingWidth", PropertyDefinitionType.Double),
            ("Parameter", PropertyDefinitionType.String),
            ("PatronymicName", PropertyDefinitionType.String),
            ("PersonName", PropertyDefinitionType.String),
            ("Photo", PropertyDefinitionType.Image),
            ("Price", PropertyDefinitionType.Double),
            ("ProcedureApplicationDocument", PropertyDefinitionType.String),
            ("ProductionDate", PropertyDefinitionType.DateTime),
            ("PublicationInfo", PropertyDefinitionType.String),
            ("ReplacedByInsteadOf", PropertyDefinitionType.String),
            ("ReplacementDocument", PropertyDefinitionType.String),
            ("ReplacementDocuments", PropertyDefinitionType.String),
            ("ScientificDegreeRank", PropertyDefinitionType.String),
            ("Series", PropertyDefinitionType.String),
            ("SeriesNumber", PropertyDefinitionType.String),
            ("ServiceLife", PropertyDefinitionType.String),
            ("Sex", PropertyDefinitionType.String),
            ("Snils", PropertyDefinitionType.String),
            ("StartDate", PropertyDefinitionType.DateTime),
            ("StorageTemperature", PropertyDefinitionType.Double),
            ("SubdivisionCode", PropertyDefinitionType.String),
            ("Surname", PropertyDefinitionType.String),
            ("ValidFrom", PropertyDefinitionType.DateTime),
            ("Validity", PropertyDefinitionType.String),
            ("ValueAddedTax", PropertyDefinitionType.String),
            ("Volume", PropertyDefinitionType.Double),
            ("WhomIssued", PropertyDefinitionType.String),
            ("Width", PropertyDefinitionType.Double)
        };

        private readonly Dictionary<string, IPropertyDefinition> _known = new Dictionary<string, IPropertyDefinition>();
        private readonly Dictionary<IPropertyDefinition, Dictionary<Guid, IPropertyValue>> _values = new Dictionary<IPropertyDefinition, Dictionary<Guid, IPropertyValue>>();
        private readonly ModelCollection<IPropertyDefinition> _all;

        public PropertyDefinitionsPackageRegistry(CommonModelRegistry common, Action<Action> registerUndo)
        {
            Common = common;
            _all = new ModelCollection<IPropertyDefinition>(common.SubscriptionsManager);
            var catalog = new PropDefCatalog(common, "Property definitions") { Package = this };
            AllPropDefsCatalog = catalog;
            var knownGroup = catalog.CreatePropertyDefinitionCatalogNode("System");
            foreach (var (name, type) in KnownDefinitions)
            {
                var shortName = name.EndsWith("PropDef") ? name[..^"PropDef".Length] : name;
                _known[name] = CreatePropertyDefinition(knownGroup, type, shortName, shortName);
            }
            // What is made at start stays: only later changes can be taken back.
            _registerUndo = registerUndo;
        }

        public CommonModelRegistry Common { get; }
        private readonly Action<Action> _registerUndo;

        // Keeps how to take back a change in the open transaction.
        public void RegisterUndo(Action undo) => _registerUndo?.Invoke(undo);

        // Sets a field and keeps how to set it back in the open transaction.
        public void SetUndoably<T>(ref T field, T value, Action<T> setBack)
        {
            var old = field;
            field = value;
            RegisterUndo(() => setBack(old));
        }
        public IPropDefCatalog AllPropDefsCatalog { get; }
        public IModelCollection<IPropertyDefinition> AllPropertyDefinitions => _all;

        public IPropertyDefinition GetPropertyDefinitionByCode(string code) => _all.FirstOrDefault(d => d.Code == code);
        public IPropertyDefinition GetPropertyDefinitionByAbsoluteCode(string absoluteCode) => _all.FirstOrDefault(d => d.AbsoluteCode == absoluteCode);

        public IPropertyDefinition CreatePropertyDefinition(IPropDefGroup group, PropertyDefinitionType type, string name, string code) => CreatePropertyDefinition(Guid.NewGuid(), group, type, name, code);

        public IPropertyDefinition CreatePropertyDefinition(Guid id, IPropDefGroup group, PropertyDefinitionType type, string name, string code)
        {
            if (!string.IsNullOrEmpty(code) && GetPropertyDefinitionByCode(code) != null)
            {
                throw new WrappersException($"The code '{code}' is taken already.");
            }
            PropertyDefinition definition = type switch
            {
                PropertyDefinitionType.String => new StringPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Rtf => new RtfPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Integer => new IntegerPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Double => new DoublePropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Boolean => new BooleanPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.DateTime => new DateTimePropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Guid => new GuidPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Binary => new BinaryPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Image => new ImagePropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Color => new ColorPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Optic => new OpticPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Enum => new EnumPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.Set => new SetPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.EnumInt => new EnumIntPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.EnumDouble => new EnumDoublePropertyDefinition(this, id, name, code),
                PropertyDefinitionType.EnumBool => new EnumBoolPropertyDefinition(this, id, name, code),
                PropertyDefinitionType.EnumString => new EnumStringPropertyDefinition(this, id, name, code),
                _ => throw new NotSupportedException(type.ToString())
            };
            definition.MoveTo(group);
            _all.Assign(_all.Append(definition));
            RegisterUndo(definition.Delete);
            return definition;
        }

        public IBooleanPropertyDefinition CreatePropDefBoolean(IPropDefGroup group, string name, string code) => (IBooleanPropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.Boolean, name, code);
        public IBooleanPropertyDefinition CreatePropDefBoolean(Guid id, IPropDefGroup group, string name, string code) => (IBooleanPropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Boolean, name, code);
        public IDateTimePropertyDefinition CreateDateTimePropertyDefinition(IPropDefGroup group, string name, string code) => (IDateTimePropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.DateTime, name, code);
        public IDateTimePropertyDefinition CreateDateTimePropertyDefinition(Guid id, IPropDefGroup group, string name, string code) => (IDateTimePropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.DateTime, name, code);
        public IEnumPropertyDefinition CreateEnumPropertyDefinition(IPropDefGroup group, string name, string code) => (IEnumPropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.Enum, name, code);
        public IEnumPropertyDefinition CreateEnumPropertyDefinition(Guid id, IPropDefGroup group, string name, string code) => (IEnumPropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Enum, name, code);
        public IImagePropertyDefinition CreatePropDefImage(IPropDefGroup group, string name, string code) => (IImagePropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.Image, name, code);
        public IImagePropertyDefinition CreatePropDefImage(Guid id, IPropDefGroup group, string name, string code) => (IImagePropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Image, name, code);
        public IIntegerPropertyDefinition CreatePropDefInteger(IPropDefGroup group, string name, string code) => (IIntegerPropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.Integer, name, code);
        public IIntegerPropertyDefinition CreatePropDefInteger(Guid id, IPropDefGroup group, string name, string code) => (IIntegerPropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Integer, name, code);
        public IRtfPropertyDefinition CreatePropDefRtf(IPropDefGroup group, string name, string code) => (IRtfPropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.Rtf, name, code);
        public IRtfPropertyDefinition CreatePropDefRtf(Guid id, IPropDefGroup group, string name, string code) => (IRtfPropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Rtf, name, code);
        public IStringPropertyDefinition CreateStringPropertyDefinition(IPropDefGroup group, string name, string code) => (IStringPropertyDefinition)CreatePropertyDefinition(group, PropertyDefinitionType.String, name, code);
        public IStringPropertyDefinition CreateStringPropertyDefinition(Guid id, IPropDefGroup group, string name, string code) => (IStringPropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.String, name, code);
        public IDoublePropertyDefinition CreatePropDefDouble(IPropDefGroup group, string name, IMeasureEntity measureEntity, string code) => CreatePropDefDouble(Guid.NewGuid(), group, name, measureEntity, code);

        public IDoublePropertyDefinition CreatePropDefDouble(Guid id, IPropDefGroup group, string name, IMeasureEntity measureEntity, string code)
        {
            var definition = (IDoublePropertyDefinition)CreatePropertyDefinition(id, group, PropertyDefinitionType.Double, name, code);
            definition.MeasureEntity = measureEntity;
            return definition;
        }

        public ITablePropertyDefinition CreatePropDefTable(IPropDefGroup group, string name, string code) => CreatePropDefTable(Guid.NewGuid(), group, name, code);

        public ITablePropertyDefinition CreatePropDefTable(Guid id, IPropDefGroup group, string name, string code)
        {
            if (!string.IsNullOrEmpty(code) && GetPropertyDefinitionByCode(code) != null)
            {
                throw new WrappersException($"The code '{code}' is taken already.");
            }
            var definition = new TablePropertyDefinition(this, id, name, code);
            definition.MoveTo(group);
            _all.Assign(_all.Append(definition));
            RegisterUndo(definition.Delete);
            return definition;
        }

        public bool IsKnown(IPropertyDefinition definition) => _known.ContainsValue(definition);

        public bool IsNameTaken(string name) => _all.Any(d => d.Name == name);

        // The one stored value of the definition with this signature, or null.
        public IPropertyValue GetValue(IPropertyDefinition definition, Guid signature) =>
            _values.TryGetValue(definition, out var values) && values.TryGetValue(signature, out var value) && value.IsAlive ? value : null;

        public void AddValue(IPropertyValue value)
        {
            if (!_values.TryGetValue(value.Definition, out var values))
            {
                values = new Dictionary<Guid, IPropertyValue>();
                _values.Add(value.Definition, values);
            }
            values[value.GetSignature()] = value;
        }

        // How many owners hold each value: a value that nobody holds is dropped by CleanUnusedValues.
        private readonly Dictionary<IPropertyValue, int> _uses = new Dictionary<IPropertyValue, int>();

        public void Use(IPropertyValue value) => _uses[value] = _uses.GetValueOrDefault(value) + 1;

        public void Release(IPropertyValue value) => _uses[value] = Math.Max(0, _uses.GetValueOrDefault(value) - 1);

        public void CleanUnusedValues()
        {
            foreach (var value in _values.Values.SelectMany(v => v.Values).Where(v => _uses.GetValueOrDefault(v) == 0).ToList())
            {
                _values[value.Definition].Remove(value.GetSignature());
                _uses.Remove(value);
                (value as IDeleteable)?.Delete();
            }
        }

        public IPropertyValue EnsureValue(IPropertyDefinition definition, PropertyValueProxy proxy)
        {
            var value = GetValue(definition, proxy.GetSignature());
            if (value == null)
            {
                value = PropertyValueFactory.Create(Common, definition, proxy);
                AddValue(value);
            }
            return value;
        }

        // What uses the definition: the contracts whose sources use it and the owners that hold a value of it.
        internal List<IStatisticItem> StatisticOf(IPropertyDefinition definition) => CountStatisticItem.Lines(Common,
            (definition.ContractsWhereThisPropertyDefinitionIsUsed.Count, "Contracts"),
            (OwnerPropertyValues.Holders(Common).Count(h => h.Owner is IPropertyOwner && h.Qualifiers.Any(q => q.GetPropDef() == definition)), "Owners"));

        public bool HasValues(IPropertyDefinition definition) => _values.TryGetValue(definition, out var values) && values.Count > 0;

        internal void Removed(IPropertyDefinition definition)
        {
            _all.Assign(_all.Where(d => d != definition));
            _values.Remove(definition);
        }

        public IStringPropertyDefinition NamePropDef => (IStringPropertyDefinition)_known[nameof(NamePropDef)];
        public IPropertyDefinition DescriptionPropDef => _known[nameof(DescriptionPropDef)];
        public IPropertyDefinition DesignationPropDef => _known[nameof(DesignationPropDef)];
        public IPropertyDefinition DesignationKdPropDef => _known[nameof(DesignationKdPropDef)];
        public IDateTimePropertyDefinition DateOfCreationPropDef => (IDateTimePropertyDefinition)_known[nameof(DateOfCreationPropDef)];
        public IDateTimePropertyDefinition DateOfLastChangePropDef => (IDateTimePropertyDefinition)_known[nameof(DateOfLastChangePropDef)];
        public IPropertyDefinition DocumentTypePropDef => _known[nameof(DocumentTypePropDef)];
        public IPropertyDefinition SizePropDef => _known[nameof(SizePropDef)];
        public IPropertyDefinition CodePropDef => _known[nameof(CodePropDef)];
        public IPropertyDefinition UniqueIdPropDef => _known[nameof(UniqueIdPropDef)];
        public IPropertyDefinition ApplicabilityPropDef => _known[nameof(ApplicabilityPropDef)];
        public IPropertyDefinition PartLibCodePropDef => _known[nameof(PartLibCodePropDef)];
        public IPropertyDefinition PartLibLocationPropDef => _known[nameof(PartLibLocationPropDef)];
        public IPropertyDefinition PartLibMethodLocationPropDef => _known[nameof(PartLibMethodLocationPropDef)];
        public IPropertyDefinition PartLibMassPropDef => _known[nameof(PartLibMassPropDef)];
        public IPropertyDefinition PartLibProductClassPropDef => _known[nameof(PartLibProductClassPropDef)];
        public IPropertyDefinition PartLibProductGroupPropDef => _known[nameof(PartLibProductGroupPropDef)];
        public IPropertyDefinition OkpCodePropDef => _known[nameof(OkpCodePropDef)];
        public IPropertyDefinition Okpd2CodePropDef => _known[nameof(Okpd2CodePropDef)];
        public IPropertyDefinition PicturePropDef => _known[nameof(PicturePropDef)];
        public IPropertyDefinition Picture2PropDef => _known[nameof(Picture2PropDef)];
        public IPropertyDefinition Picture3PropDef => _known[nameof(Picture3PropDef)];
        public IPropertyDefinition PartLibDocDesignationPropDef => _known[nameof(PartLibDocDesignationPropDef)];
        public IPropertyDefinition PartLibDimensionTypePropDef => _known[nameof(PartLibDimensionTypePropDef)];
        public IPropertyDefinition PartLibSpcSectionPropDef => _known[nameof(PartLibSpcSectionPropDef)];
        public IPropertyDefinition PartLibSpcSubSectionPropDef => _known[nameof(PartLibSpcSubSectionPropDef)];
        public IPropertyDefinition PartLibSpcNestedSectionPropDef => _known[nameof(PartLibSpcNestedSectionPropDef)];
        public IPropertyDefinition PartLibSpcNestedBlockPropDef => _known[nameof(PartLibSpcNestedBlockPropDef)];
        public IPropertyDefinition PartLibSpcAdditionalBlockPropDef => _known[nameof(PartLibSpcAdditionalBlockPropDef)];
        public IPropertyDefinition PartLibSpcSectionNamePropDef => _known[nameof(PartLibSpcSectionNamePropDef)];
        public IPropertyDefinition PartLibSpcColumnsPropDef => _known[nameof(PartLibSpcColumnsPropDef)];
        public IPropertyDefinition PartLibViewPropDef => _known[nameof(PartLibViewPropDef)];
        public IPropertyDefinition PartLibDetalizationPropDef => _known[nameof(PartLibDetalizationPropDef)];
        public IPropertyDefinition PartLibFragmentNamePropDef => _known[nameof(PartLibFragmentNamePropDef)];
        public IPropertyDefinition PartLibInstrumentPropDef => _known[nameof(PartLibInstrumentPropDef)];
        public IPropertyDefinition PartLibShowAxisPropDef => _known[nameof(PartLibShowAxisPropDef)];
        public IPropertyDefinition PartLibUrlPropDef => _known[nameof(PartLibUrlPropDef)];
        public IPropertyDefinition PartLibMethodBodyPropDef => _known[nameof(PartLibMethodBodyPropDef)];
        public IPropertyDefinition PartLibPresentationTypePropDef => _known[nameof(PartLibPresentationTypePropDef)];
        public IPropertyDefinition PartLibHotPointAttrCodePropDef => _known[nameof(PartLibHotPointAttrCodePropDef)];
        public IPropertyDefinition PartLibHotPointAttrValuePropDef => _known[nameof(PartLibHotPointAttrValuePropDef)];
        public IPropertyDefinition PartLibHotPointHintPropDef => _known[nameof(PartLibHotPointHintPropDef)];
        public IPropertyDefinition PartLibHotPointKxPropDef => _known[nameof(PartLibHotPointKxPropDef)];
        public IPropertyDefinition PartLibHotPointKyPropDef => _known[nameof(PartLibHotPointKyPropDef)];
        public IPropertyDefinition PartLibHotPointKzPropDef => _known[nameof(PartLibHotPointKzPropDef)];
        public IPropertyDefinition PartLibHotPointTitlePropDef => _known[nameof(PartLibHotPointTitlePropDef)];
        public IPropertyDefinition PartLibHotPointVisiblePropDef => _known[nameof(PartLibHotPointVisiblePropDef)];
        public IPropertyDefinition PartLibHotPointXPropDef => _known[nameof(PartLibHotPointXPropDef)];
        public IPropertyDefinition PartLibHotPointYPropDef => _known[nameof(PartLibHotPointYPropDef)];
        public IPropertyDefinition PartLibHotPointZPropDef => _known[nameof(PartLibHotPointZPropDef)];
        public IPropertyDefinition EmailPropDef => _known[nameof(EmailPropDef)];
        public IPropertyDefinition WebSitePropDef => _known[nameof(WebSitePropDef)];
        public IPropertyDefinition AddressPropDef => _known[nameof(AddressPropDef)];
        public IPropertyDefinition LogoPropDef => _known[nameof(LogoPropDef)];
        public IPropertyDefinition FullOrgNamePropDef => _known[nameof(FullOrgNamePropDef)];
        public IPropertyDefinition PhonePropDef => _known[nameof(PhonePropDef)];
        public IPropertyDefinition FaxPropDef => _known[nameof(FaxPropDef)];
        public IPropertyDefinition DesignationK3DPropDef => _known[nameof(DesignationK3DPropDef)];
        public IPropertyDefinition DesignationSwPropDef => _known[nameof(DesignationSwPropDef)];
        public IPropertyDefinition Library1CPropDef => _known[nameof(Library1CPropDef)];
        public IPropertyDefinition Code1СPropDef => _known[nameof(Code1СPropDef)];
        public IPropertyDefinition Name1СPropDef => _known[nameof(Name1СPropDef)];
        public IPropertyDefinition PartLibConfigurationPropDef => _known[nameof(PartLibConfigurationPropDef)];
        public IPropertyDefinition PartLibExchangeFilePropDef => _known[nameof(PartLibExchangeFilePropDef)];
        public IPropertyDefinition ExternalObjectsParamsPropDef => _known[nameof(ExternalObjectsParamsPropDef)];
        public IPropertyDefinition LoodsmanNamePropDef => _known[nameof(LoodsmanNamePropDef)];
        public IPropertyDefinition LoodsmanObjectPropDef => _known[nameof(LoodsmanObjectPropDef)];
        public IPropertyDefinition LoodsmanVersionPropDef => _known[nameof(LoodsmanVersionPropDef)];
        public IPropertyDefinition LoodsmanTypePropDef => _known[nameof(LoodsmanTypePropDef)];
        public IPropertyDefinition LoodsmanNumericIDPropDef => _known[nameof(LoodsmanNumericIDPropDef)];
        public IPropertyDefinition CutIntoSectionsPropDef => _known[nameof(CutIntoSectionsPropDef)];
        public IPropertyDefinition ProductNameInOrderPropDef => _known[nameof(ProductNameInOrderPropDef)];
        public IPropertyDefinition DeliveryDocumentTypePropDef => _known[nameof(DeliveryDocumentTypePropDef)];
        public IPropertyDefinition OriginPlacePropDef => _known[nameof(OriginPlacePropDef)];
        public IPropertyDefinition VariantPropDef => _known[nameof(VariantPropDef)];
        public IStringPropertyDefinition Creator => (IStringPropertyDefinition)_known[nameof(Creator)];
        public IStringPropertyDefinition Editor => (IStringPropertyDefinition)_known[nameof(Editor)];
        public IPropertyDefinition PermanentRegistrationAddress => _known[nameof(PermanentRegistrationAddress)];
        public IPropertyDefinition ActualResidenceAddress => _known[nameof(ActualResidenceAddress)];
        public IPropertyDefinition EmailAddress => _known[nameof(EmailAddress)];
        public IPropertyDefinition DriverLicense => _known[nameof(DriverLicense)];
        public IPropertyDefinition Citizenship => _known[nameof(Citizenship)];
        public IPropertyDefinition EmailType => _known[nameof(EmailType)];
        public IPropertyDefinition IssueDate => _known[nameof(IssueDate)];
        public IPropertyDefinition PermanentRegistrationDate => _known[nameof(PermanentRegistrationDate)];
        public IPropertyDefinition AcceptanceApprovalDate => _known[nameof(AcceptanceApprovalDate)];
        public IPropertyDefinition ApplicationFeatures => _known[nameof(ApplicationFeatures)];
        public IPropertyDefinition Approved => _known[nameof(Approved)];
        public IPropertyDefinition ApprovedDocument => _known[nameof(ApprovedDocument)];
        public IPropertyDefinition ApprovingAuthority => _known[nameof(ApprovingAuthority)];
        public IPropertyDefinition ArticleNumber => _known[nameof(ArticleNumber)];
        public IPropertyDefinition Barcode => _known[nameof(Barcode)];
        public IPropertyDefinition BirthDate => _known[nameof(BirthDate)];
        public IPropertyDefinition BirthPlace => _known[nameof(BirthPlace)];
        public IPropertyDefinition ChangeNumber => _known[nameof(ChangeNumber)];
        public IPropertyDefinition ChangeRevisionDate => _known[nameof(ChangeRevisionDate)];
        public IPropertyDefinition ChangeType => _known[nameof(ChangeType)];
        public IPropertyDefinition CivilStatus => _known[nameof(CivilStatus)];
        public IPropertyDefinition Colour => _known[nameof(Colour)];
        public IPropertyDefinition CompleteSet => _known[nameof(CompleteSet)];
        public IPropertyDefinition ComplianceDocument => _known[nameof(ComplianceDocument)];
        public IPropertyDefinition ContactPhone => _known[nameof(ContactPhone)];
        public IPropertyDefinition ContactType => _known[nameof(ContactType)];
        public IPropertyDefinition CountryManufacturer => _known[nameof(CountryManufacturer)];
        public IPropertyDefinition DegreeComplianceStandard => _known[nameof(DegreeComplianceStandard)];
        public IPropertyDefinition Depth => _known[nameof(Depth)];
        public IPropertyDefinition DeveloperDocument => _known[nameof(DeveloperDocument)];
        public IPropertyDefinition Distributor => _known[nameof(Distributor)];
        public IPropertyDefinition DocumentClass => _known[nameof(DocumentClass)];
        public IPropertyDefinition DocumentIndex => _known[nameof(DocumentIndex)];
        public IPropertyDefinition DocumentStatus => _known[nameof(DocumentStatus)];
        public IPropertyDefinition DsopBelonging => _known[nameof(DsopBelonging)];
        public IPropertyDefinition Education => _known[nameof(Education)];
        public IPropertyDefinition EuropeanArticleNumber => _known[nameof(EuropeanArticleNumber)];
        public IPropertyDefinition ExpirationDate => _known[nameof(ExpirationDate)];
        public IPropertyDefinition FinishDate => _known[nameof(FinishDate)];
        public IPropertyDefinition FullName => _known[nameof(FullName)];
        public IPropertyDefinition GrossMass => _known[nameof(GrossMass)];
        public IPropertyDefinition GuaranteePeriod => _known[nameof(GuaranteePeriod)];
        public IPropertyDefinition HarmonizationDegree => _known[nameof(HarmonizationDegree)];
        public IPropertyDefinition Height => _known[nameof(Height)];
        public IPropertyDefinition IdentityDocument => _known[nameof(IdentityDocument)];
        public IPropertyDefinition IdentityDocumentType => _known[nameof(IdentityDocumentType)];
        public IPropertyDefinition InformationChangingName => _known[nameof(InformationChangingName)];
        public IPropertyDefinition InnSeriesNumber => _known[nameof(InnSeriesNumber)];
        public IPropertyDefinition KgsGroup => _known[nameof(KgsGroup)];
        public IPropertyDefinition Length => _known[nameof(Length)];
        public IPropertyDefinition LoodsmanDocGuid => _known[nameof(LoodsmanDocGuid)];
        public IPropertyDefinition LoodsmanDocKeyAttr => _known[nameof(LoodsmanDocKeyAttr)];
        public IPropertyDefinition LoodsmanDocType => _known[nameof(LoodsmanDocType)];
        public IPropertyDefinition LoodsmanDocVersion => _known[nameof(LoodsmanDocVersion)];
        public IPropertyDefinition Manufacturer => _known[nameof(Manufacturer)];
        public IPropertyDefinition ManufacturerCode => _known[nameof(ManufacturerCode)];
        public IPropertyDefinition MedicalInsurancePolicy => _known[nameof(MedicalInsurancePolicy)];
        public IPropertyDefinition MksCode => _known[nameof(MksCode)];
        public IPropertyDefinition ModelName => _known[nameof(ModelName)];
        public IPropertyDefinition NetMass => _known[nameof(NetMass)];
        public IPropertyDefinition Note => _known[nameof(Note)];
        public IPropertyDefinition NumberDesignationDocument => _known[nameof(NumberDesignationDocument)];
        public IPropertyDefinition OksCode => _known[nameof(OksCode)];
        public IPropertyDefinition PackageLength => _known[nameof(PackageLength)];
        public IPropertyDefinition PackingHeight => _known[nameof(PackingHeight)];
        public IPropertyDefinition PackingWidth => _known[nameof(PackingWidth)];
        public IPropertyDefinition Parameter => _known[nameof(Parameter)];
        public IPropertyDefinition PatronymicName => _known[nameof(PatronymicName)];
        public IPropertyDefinition PersonName => _known[nameof(PersonName)];
        public IPropertyDefinition Photo => _known[nameof(Photo)];
        public IPropertyDefinition Price => _known[nameof(Price)];
        public IPropertyDefinition ProcedureApplicationDocument => _known[nameof(ProcedureApplicationDocument)];
        public IPropertyDefinition ProductionDate => _known[nameof(ProductionDate)];
        public IPropertyDefinition PublicationInfo => _known[nameof(PublicationInfo)];
        public IPropertyDefinition ReplacedByInsteadOf => _known[nameof(ReplacedByInsteadOf)];
        public IPropertyDefinition ReplacementDocument => _known[nameof(ReplacementDocument)];
        public IPropertyDefinition ReplacementDocuments => _known[nameof(ReplacementDocuments)];
        public IPropertyDefinition ScientificDegreeRank => _known[nameof(ScientificDegreeRank)];
        public IPropertyDefinition Series => _known[nameof(Series)];
        public IPropertyDefinition SeriesNumber => _known[nameof(SeriesNumber)];
        public IPropertyDefinition ServiceLife => _known[nameof(ServiceLife)];
        public IPropertyDefinition Sex => _known[nameof(Sex)];
        public IPropertyDefinition Snils => _known[nameof(Snils)];
        public IPropertyDefinition StartDate => _known[nameof(StartDate)];
        public IPropertyDefinition StorageTemperature => _known[nameof(StorageTemperature)];
        public IPropertyDefinition SubdivisionCode => _known[nameof(SubdivisionCode)];
        public IPropertyDefinition Surname => _known[nameof(Surname)];
        public IPropertyDefinition ValidFrom => _known[nameof(ValidFrom)];
        public IPropertyDefinition Validity => _known[nameof(Validity)];
        public IPropertyDefinition ValueAddedTax => _known[nameof(ValueAddedTax)];
        public IPropertyDefinition Volume => _known[nameof(Volume)];
        public IPropertyDefinition WhomIssued => _known[nameof(WhomIssued)];
        public IPropertyDefinition Width => _known[nameof(Width)];
    }
}
