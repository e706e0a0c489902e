/*
 * Serves as the session-wide entry point of the API. It reaches the wrapper model through
 * Registry, inherited from ApiObject, and hands most results back through Registry.Factory, which
 * wraps wrapper or model objects as API objects. Collection properties build their collection
 * member on the first read and keep it in a field, while the catalog, manager and tree members ask
 * the registry and factory again on each call. Lookups go through LocationHelper for location
 * strings, through GetObjectType for ids and codes (it maps the requested API interface to an
 * ObjectType), or through the class id carried by an ApiObjectIdentifier. References, concepts,
 * measure entities and restricted lists are created inside an event logger's LogCreating, and
 * optional values are set before the result is wrapped; WideOperation is a separate queue of
 * actions run in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.StorageService;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.EventLogRoots;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;
using Welletec.Polynom.Engine.Common.Extensions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.LinkGraph;
using Welletec.Polynom.Common.Helpers;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
	using Welletec.Polynom.Wrapper.FullMdm.Classes;
	using Welletec.Polynom.Wrapper.FullMdm.Enums;
	using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
	using Welletec.Polynom.Wrapper.FullMdm.Helpers;
	using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
	using WrapperProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model;
	using WrapperMeasurements = Welletec.Polynom.Wrapper.Measurements.Extensions.Model;

	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal partial class SessionObjects : ApiObject, ISessionObjects
	{
		/// <summary>
		/// Объекты помощников по расположениям
		/// </summary>
		private readonly LocationHelper _locationHelper;
		/// <summary>
		/// Collection member behind AllConcepts. The ??= in that property builds it on the first
		/// read and keeps it, so every later read returns the Collection of this same member
		/// instead of asking the factory again.
		/// </summary>
		private ICollectionWrappingMember<IConcept> _allConcepts;
		/// <summary>
		/// Same lazy pattern for AllIndexableContractPropertySources, wrapping the contracts
		/// package's indexable property sources.
		/// </summary>
		private ICollectionWrappingMember<IContractPropertySource> _allIndexableContractPropertySources;
		/// <summary>
		/// Same lazy pattern for AllPublicContractPropertySources, wrapping the contracts package's
		/// public property sources.
		/// </summary>
		private ICollectionWrappingMember<IContractPropertySource> _allPublicContractPropertySources;
		/// <summary>
		/// Backs AllLinkDefinitions, taken from the links package registry on the first read.
		/// </summary>
		private ICollectionWrappingMember<ILinkDefinition> _allLinkDefinitions;
		/// <summary>
		/// Backs AllMeasureEntities, taken from MeasurementsModelRegistry on the first read.
		/// </summary>
		private ICollectionWrappingMember<IMeasureEntity> _allMeasureEntities;
		/// <summary>
		/// Backs AllPropertyDefinitions, taken from the property definitions package registry on
		/// the first read.
		/// </summary>
		private ICollectionWrappingMember<IPropertyDefinition> _allPropertyDefinitions;
		/// <summary>
		/// Backs AllReferences; it wraps the standard references registry's
		/// AllStandardReferencesOrderedCollection rather than a plain set.
		/// </summary>
		private ICollectionWrappingMember<IReference> _allReference;
		/// <summary>
		/// Backs RootConcepts, which reads the concept manager's RootConcepts, whereas _allConcepts
		/// reads the package registry's AllConcepts.
		/// </summary>
		private ICollectionWrappingMember<IConcept> _rootConcepts;
		/// <summary>
		/// Backs AllRestrictedLists, which is declared further down, after the contract source
		/// properties.
		/// </summary>
		private ICollectionWrappingMember<IRestrictedList> _restrictedList;

		/// <summary>
		/// The registry is handed to the base constructor, which runs before this body, and the
		/// body then reads it back through Registry.
		/// </summary>
		public SessionObjects(IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, ApiObjectIdentifier identifier)
			: base(subscriptionsManager, objectIdMapper, registry)
		{
			// The identifier comes from the caller. Nothing here derives it from the registry.
			Identifier = identifier;
			// One helper is created per session object and shared by Locate, LocateObjects,
			// IsValidLocation and SplitTcsLocation.
			_locationHelper = new LocationHelper(Registry);
		}

		/// <summary>
		/// Unlike the collection properties, each read asks the factory again, here with the
		/// AllPropDefsCatalog reached through TicketsModelRegistry's PropertiesModelRegistry;
		/// nothing is cached in this class.
		/// </summary>
		public IPropDefCatalog PropDefCatalog => Registry.Factory.CreatePropDefCatalog(Registry.TicketsModelRegistry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.AllPropDefsCatalog);

		/// <inheritdoc />
		public ILinkDefCatalog LinkDefCatalog => Registry.Factory.CreateLinkDefCatalog(Registry.TicketsModelRegistry.PropertiesModelRegistry.LinksPackageRegistry.LinkDefCatalog);

		/// <inheritdoc />
		public IFormulaCatalog FormulaCatalog => Registry.Factory.CreateFormulaCatalog(Registry.TicketsModelRegistry.PropertiesModelRegistry.FormulasPackageRegistry.FormulaCatalog);

		///<inheritdoc cref="ISessionObjects.EventLogRoot"/>
		[MetaMemberType(MemberTypes.Role)]
		public IEventLogRoot EventLogRoot => Registry.Factory.CreateEventLogRoot(Registry.EventLogRecordsModelRegistry.EventLogRoot);

		/// <inheritdoc />
		public IFullMetaInformation FullMetaInformation => Registry.Factory.CreateFullMetaInformation(Registry.TicketsModelRegistry.CommonModelRegistry.FullMetaInformation);

		/// <summary>
		/// Also built anew by the factory on each read. Whether repeated reads give the same
		/// wrapper instance depends on the factory, not on this class.
		/// </summary>
		public ITicketsManager TicketsManager => Registry.Factory.CreateTicketsManager(Registry.TicketsModelRegistry.TicketsManager);

		/// <inheritdoc />
		public IModelCollection<IConcept> RootConcepts => (_rootConcepts ??= Registry.Factory.CreateCollectionMember<WrapperProperties.Concepts.IConcept, IConcept>(Registry.PropertiesModelRegistry.ConceptsPackageRegistry.ConceptManager.RootConcepts, this, nameof(RootConcepts))).Collection;

		/// <inheritdoc />
		public IModelCollection<IConcept> AllConcepts => (_allConcepts ??= Registry.Factory.CreateCollectionMember<WrapperProperties.Concepts.IConcept, IConcept>(Registry.PropertiesModelRegistry.ConceptsPackageRegistry.AllConcepts, this, nameof(AllConcepts))).Collection;

		/// <inheritdoc />
		public IModelCollection<IMeasureEntity> AllMeasureEntities => (_allMeasureEntities ??= Registry.Factory.CreateCollectionMember<WrapperMeasurements.IMeasureEntity, IMeasureEntity>(Registry.PropertiesModelRegistry.MeasurementsModelRegistry.AllMeasureEntities, this, nameof(AllMeasureEntities))).Collection;

		/// <inheritdoc />
		public IModelCollection<IReference> AllReferences => (_allReference ??= Registry.Factory.CreateCollectionMember<WrapperProperties.StandardReferences.IReference, IReference>(Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.AllStandardReferences.AllStandardReferencesOrderedCollection, this, nameof(AllReferences))).Collection;

		/// <inheritdoc />
		public IModelCollection<IPropertyDefinition> AllPropertyDefinitions => (_allPropertyDefinitions ??= Registry.Factory.CreateCollectionMember<WrapperProperties.PropertyDefinitions.IPropertyDefinition, IPropertyDefinition>(Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.AllPropertyDefinitions, this, nameof(AllPropertyDefinitions))).Collection;

		/// <inheritdoc />
		public IModelCollection<ILinkDefinition> AllLinkDefinitions => (_allLinkDefinitions ??= Registry.Factory.CreateCollectionMember<WrapperProperties.Links.ILinkDefinition, ILinkDefinition>(Registry.PropertiesModelRegistry.LinksPackageRegistry.AllLinkDefinitions, this, nameof(AllLinkDefinitions))).Collection;

		/// <inheritdoc />
		public bool CheckModified() => Registry.CoreObjectManager.IsNeedSave;

		/// <inheritdoc />
		public IConcept GetKnownConcept(KnownConceptKind conceptKind)
		{
			// The package registry is read once, and every arm below picks one of its known
			// concepts. Only the Ticket kind is taken from TicketsModelRegistry instead.
			var conceptsPackageRegistry = Registry.PropertiesModelRegistry.ConceptsPackageRegistry;
			// The switch is evaluated before CreateConcept runs, so a kind without an arm throws
			// ArgumentOutOfRangeException and the factory is never called. For example,
			// KnownConceptKind.Own selects OwnConcept, and the factory wraps it as an IConcept.
			return Registry.Factory.CreateConcept(conceptKind switch
			{
				KnownConceptKind.NameAndDescription      => conceptsPackageRegistry.NameAndDescriptionConcept,
				KnownConceptKind.Element                 => conceptsPackageRegistry.ElementConcept,
				KnownConceptKind.Group                   => conceptsPackageRegistry.GroupConcept,
				KnownConceptKind.Document                => conceptsPackageRegistry.DocumentConcept,
				KnownConceptKind.File                    => conceptsPackageRegistry.FileConcept,
				KnownConceptKind.Viewpoint               => conceptsPackageRegistry.ViewpointConcept,
				KnownConceptKind.Own                     => conceptsPackageRegistry.OwnConcept,
				KnownConceptKind.Code                    => conceptsPackageRegistry.CodeConcept,
				KnownConceptKind.Applicability           => conceptsPackageRegistry.ApplicabilityConcept,
				KnownConceptKind.Materials               => conceptsPackageRegistry.MaterialsConcept,
				KnownConceptKind.SortamentExemplars      => conceptsPackageRegistry.SortamentExemplarsConcept,
				KnownConceptKind.PartLib                 => conceptsPackageRegistry.PartLibConcept,
				KnownConceptKind.PartLibComponentLib     => conceptsPackageRegistry.PartLibComponentLibConcept,
				KnownConceptKind.PartLibComponent        => conceptsPackageRegistry.PartLibComponentConcept,
				KnownConceptKind.PartLibPart             => conceptsPackageRegistry.PartLibPartConcept,
				KnownConceptKind.PartLibElement          => conceptsPackageRegistry.PartLibElementConcept,
				KnownConceptKind.PartLibMass             => conceptsPackageRegistry.PartLibMassConcept,
				KnownConceptKind.PartLibMaterial         => conceptsPackageRegistry.PartLibMaterialConcept,
				KnownConceptKind.PartLibMethod           => conceptsPackageRegistry.PartLibMethodConcept,
				KnownConceptKind.PartLibPresentation     => conceptsPackageRegistry.PartLibPresentationConcept,
				KnownConceptKind.PartLibCoating          => conceptsPackageRegistry.PartLibCoatingConcept,
				KnownConceptKind.PartLibComponentPresentation   => conceptsPackageRegistry.PartLibComponentPresentationConcept,
				KnownConceptKind.PartLibSpcSection       => conceptsPackageRegistry.PartLibSpcSectionConcept,
				KnownConceptKind.PartLibHotSpots         => conceptsPackageRegistry.PartLibHotSpotsConcept,
				KnownConceptKind.PartLibHotSpot1         => conceptsPackageRegistry.PartLibHotSpot1Concept,
				KnownConceptKind.PartLibHotSpot2         => conceptsPackageRegistry.PartLibHotSpot2Concept,
				KnownConceptKind.PartLibHotSpot3         => conceptsPackageRegistry.PartLibHotSpot3Concept,
				KnownConceptKind.ManufacturersSuppliers  => conceptsPackageRegistry.ManufacturersSuppliersConcept,
				KnownConceptKind.Manufacturer            => conceptsPackageRegistry.ManufacturerConcept,
				KnownConceptKind.ProductManufacturerSupplier => conceptsPackageRegistry.ProductManufacturerSupplierConcept,
				KnownConceptKind.Integration             => conceptsPackageRegistry.IntegrationConcept,
				KnownConceptKind.LinkTo1C                => conceptsPackageRegistry.LinkTo1CConcept,
				KnownConceptKind.ExternalObjects         => conceptsPackageRegistry.ExternalObjectsConcept,
				KnownConceptKind.Loodsman                => conceptsPackageRegistry.LoodsmanConcept,
				KnownConceptKind.StandardPartClasses     => conceptsPackageRegistry.StandardPartClassesConcept,
				KnownConceptKind.Ticket                  => Registry.TicketsModelRegistry.TicketConcept,
				_ => throw new ArgumentOutOfRangeException()
			});
		}

		/// <inheritdoc />
		public IPropertyDefinition GetKnownPropertyDefinition(KnownPropertyDefinitionKind definitionKind)
		{
			// Most kinds map to members of this package registry. Number, the Ticket kinds and
			// PlannedDateOfCompletion are read from TicketsModelRegistry instead.
			var propertyDefinitionsPackageRegistry = Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry;
			// The general Factory.Create is used and its result converted with as. If the factory
			// returns something that is not an IPropertyDefinition, the caller gets null instead
			// of an exception; only an unlisted kind throws, through the default arm.
			return Registry.Factory.Create(definitionKind switch
			{
				KnownPropertyDefinitionKind.Name                => propertyDefinitionsPackageRegistry.NamePropDef,
				KnownPropertyDefinitionKind.Description         => propertyDefinitionsPackageRegistry.DescriptionPropDef,
				KnownPropertyDefinitionKind.Designation         => propertyDefinitionsPackageRegistry.DesignationPropDef,
				KnownPropertyDefinitionKind.DesignationKd       => propertyDefinitionsPackageRegistry.DesignationKdPropDef,
				KnownPropertyDefinitionKind.CreationDate        => propertyDefinitionsPackageRegistry.DateOfCreationPropDef,
				KnownPropertyDefinitionKind.ModificationDate    => propertyDefinitionsPackageRegistry.DateOfLastChangePropDef,
				KnownPropertyDefinitionKind.DocumentType        => propertyDefinitionsPackageRegistry.DocumentTypePropDef,
				KnownPropertyDefinitionKind.FileSize            => propertyDefinitionsPackageRegistry.SizePropDef,
				KnownPropertyDefinitionKind.Code                => propertyDefinitionsPackageRegistry.CodePropDef,
				KnownPropertyDefinitionKind.UniqueId            => propertyDefinitionsPackageRegistry.UniqueIdPropDef,
				KnownPropertyDefinitionKind.Applicability       => propertyDefinitionsPackageRegistry.ApplicabilityPropDef,
				KnownPropertyDefinitionKind.PartLibCode         => propertyDefinitionsPackageRegistry.PartLibCodePropDef,
				KnownPropertyDefinitionKind.PartLibLocation     => propertyDefinitionsPackageRegistry.PartLibLocationPropDef,
				KnownPropertyDefinitionKind.PartLibMethodLocation   => propertyDefinitionsPackageRegistry.PartLibMethodLocationPropDef,
				KnownPropertyDefinitionKind.PartLibMass         => propertyDefinitionsPackageRegistry.PartLibMassPropDef,
				KnownPropertyDefinitionKind.PartLibProductClass     => propertyDefinitionsPackageRegistry.PartLibProductClassPropDef,
				KnownPropertyDefinitionKind.PartLibProductGroup     => propertyDefinitionsPackageRegistry.PartLibProductGroupPropDef,
				KnownPropertyDefinitionKind.OkpCode                 => propertyDefinitionsPackageRegistry.OkpCodePropDef,
				KnownPropertyDefinitionKind.Okpd2Code               => propertyDefinitionsPackageRegistry.Okpd2CodePropDef,
				KnownPropertyDefinitionKind.Picture                 => propertyDefinitionsPackageRegistry.PicturePropDef,
				KnownPropertyDefinitionKind.Picture2                => propertyDefinitionsPackageRegistry.Picture2PropDef,
				KnownPropertyDefinitionKind.Picture3                => propertyDefinitionsPackageRegistry.Picture3PropDef,
				KnownPropertyDefinitionKind.PartLibDocDesignation                   => propertyDefinitionsPackageRegistry.PartLibDocDesignationPropDef,
				KnownPropertyDefinitionKind.PartLibDimensionType                    => propertyDefinitionsPackageRegistry.PartLibDimensionTypePropDef,
				KnownPropertyDefinitionKind.PartLibSpcSection                       => propertyDefinitionsPackageRegistry.PartLibSpcSectionPropDef,
				KnownPropertyDefinitionKind.PartLibSpcSubSection                    => propertyDefinitionsPackageRegistry.PartLibSpcSubSectionPropDef,
				KnownPropertyDefinitionKind.PartLibSpcNestedSection                 => propertyDefinitionsPackageRegistry.PartLibSpcNestedSectionPropDef,
				KnownPropertyDefinitionKind.PartLibSpcNestedBlock                   => propertyDefinitionsPackageRegistry.PartLibSpcNestedBlockPropDef,
				KnownPropertyDefinitionKind.PartLibSpcAdditionalBlock               => propertyDefinitionsPackageRegistry.PartLibSpcAdditionalBlockPropDef,
				KnownPropertyDefinitionKind.PartLibSpcSectionName                   => propertyDefinitionsPackageRegistry.PartLibSpcSectionNamePropDef,
				KnownPropertyDefinitionKind.PartLibSpcColumns                       => propertyDefinitionsPackageRegistry.PartLibSpcColumnsPropDef,
				KnownPropertyDefinitionKind.PartLibView                             => propertyDefinitionsPackageRegistry.PartLibViewPropDef,
				KnownPropertyDefinitionKind.PartLibDetalization                     => propertyDefinitionsPackageRegistry.PartLibDetalizationPropDef,
				KnownPropertyDefinitionKind.PartLibFragmentName                     => propertyDefinitionsPackageRegistry.PartLibFragmentNamePropDef,
				KnownPropertyDefinitionKind.PartLibInstrument                       => propertyDefinitionsPackageRegistry.PartLibInstrumentPropDef,
				KnownPropertyDefinitionKind.PartLibShowAxis                         => propertyDefinitionsPackageRegistry.PartLibShowAxisPropDef,
				KnownPropertyDefinitionKind.PartLibUrl                              => propertyDefinitionsPackageRegistry.PartLibUrlPropDef,
				KnownPropertyDefinitionKind.PartLibMethodBody                       => propertyDefinitionsPackageRegistry.PartLibMethodBodyPropDef,
				KnownPropertyDefinitionKind.PartLibPresentationType                 => propertyDefinitionsPackageRegistry.PartLibPresentationTypePropDef,
				KnownPropertyDefinitionKind.PartLibHotPointAttrCode                 => propertyDefinitionsPackageRegistry.PartLibHotPointAttrCodePropDef,
				KnownPropertyDefinitionKind.PartLibHotPointAttrValue                => propertyDefinitionsPackageRegistry.PartLibHotPointAttrValuePropDef,
				KnownPropertyDefinitionKind.PartLibHotPointHint                     => propertyDefinitionsPackageRegistry.PartLibHotPointHintPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointKx                       => propertyDefinitionsPackageRegistry.PartLibHotPointKxPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointKy                       => propertyDefinitionsPackageRegistry.PartLibHotPointKyPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointKz                       => propertyDefinitionsPackageRegistry.PartLibHotPointKzPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointTitle                    => propertyDefinitionsPackageRegistry.PartLibHotPointTitlePropDef,
				KnownPropertyDefinitionKind.PartLibHotPointVisible                  => propertyDefinitionsPackageRegistry.PartLibHotPointVisiblePropDef,
				KnownPropertyDefinitionKind.PartLibHotPointX                        => propertyDefinitionsPackageRegistry.PartLibHotPointXPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointY                        => propertyDefinitionsPackageRegistry.PartLibHotPointYPropDef,
				KnownPropertyDefinitionKind.PartLibHotPointZ                        => propertyDefinitionsPackageRegistry.PartLibHotPointZPropDef,
				KnownPropertyDefinitionKind.EMail                         => propertyDefinitionsPackageRegistry.EmailPropDef,
				KnownPropertyDefinitionKind.Website                       => propertyDefinitionsPackageRegistry.WebSitePropDef,
				KnownPropertyDefinitionKind.Address                       => propertyDefinitionsPackageRegistry.AddressPropDef,
				KnownPropertyDefinitionKind.Logo                          => propertyDefinitionsPackageRegistry.LogoPropDef,
				KnownPropertyDefinitionKind.FullOrgName                   => propertyDefinitionsPackageRegistry.FullOrgNamePropDef,
				KnownPropertyDefinitionKind.Phone                         => propertyDefinitionsPackageRegistry.PhonePropDef,
				KnownPropertyDefinitionKind.Fax                           => propertyDefinitionsPackageRegistry.FaxPropDef,
				KnownPropertyDefinitionKind.DesignationK3D                => propertyDefinitionsPackageRegistry.DesignationK3DPropDef,
				KnownPropertyDefinitionKind.DesignationSw                 => propertyDefinitionsPackageRegistry.DesignationSwPropDef,
				KnownPropertyDefinitionKind.Library1C                     => propertyDefinitionsPackageRegistry.Library1CPropDef,
				KnownPropertyDefinitionKind.Code1C                        => propertyDefinitionsPackageRegistry.Code1СPropDef,
				KnownPropertyDefinitionKind.Name1C                        => propertyDefinitionsPackageRegistry.Name1СPropDef,
				KnownPropertyDefinitionKind.PartLibConfiguration          => propertyDefinitionsPackageRegistry.PartLibConfigurationPropDef,
				KnownPropertyDefinitionKind.PartLibExchangeFile           => propertyDefinitionsPackageRegistry.PartLibExchangeFilePropDef,
				KnownPropertyDefinitionKind.ExternalParameters            => propertyDefinitionsPackageRegistry.ExternalObjectsParamsPropDef,
				KnownPropertyDefinitionKind.LoodsmanName                  => propertyDefinitionsPackageRegistry.LoodsmanNamePropDef,
				KnownPropertyDefinitionKind.LoodsmanObject                => propertyDefinitionsPackageRegistry.LoodsmanObjectPropDef,
				KnownPropertyDefinitionKind.LoodsmanVersion               => propertyDefinitionsPackageRegistry.LoodsmanVersionPropDef,
				KnownPropertyDefinitionKind.LoodsmanType                  => propertyDefinitionsPackageRegistry.LoodsmanTypePropDef,
				KnownPropertyDefinitionKind.LoodmanNumericID              => propertyDefinitionsPackageRegistry.LoodsmanNumericIDPropDef,
				KnownPropertyDefinitionKind.CutIntoSections               => propertyDefinitionsPackageRegistry.CutIntoSectionsPropDef,
				KnownPropertyDefinitionKind.ProductNameInOrder            => propertyDefinitionsPackageRegistry.ProductNameInOrderPropDef,
				KnownPropertyDefinitionKind.DeliveryDocumentType          => propertyDefinitionsPackageRegistry.DeliveryDocumentTypePropDef,
				KnownPropertyDefinitionKind.OriginPlace                   => propertyDefinitionsPackageRegistry.OriginPlacePropDef,
				KnownPropertyDefinitionKind.Variant                       => propertyDefinitionsPackageRegistry.VariantPropDef,
				KnownPropertyDefinitionKind.Creator                       => propertyDefinitionsPackageRegistry.Creator,
				KnownPropertyDefinitionKind.Editor                        => propertyDefinitionsPackageRegistry.Editor,
				KnownPropertyDefinitionKind.PermanentRegistrationAddress  => propertyDefinitionsPackageRegistry.PermanentRegistrationAddress,
				KnownPropertyDefinitionKind.ActualResidenceAddress        => propertyDefinitionsPackageRegistry.ActualResidenceAddress,
				KnownPropertyDefinitionKind.EmailAddress                  => propertyDefinitionsPackageRegistry.EmailAddress,
				KnownPropertyDefinitionKind.DriverLicense                 => propertyDefinitionsPackageRegistry.DriverLicense,
				KnownPropertyDefinitionKind.Citizenship                   => propertyDefinitionsPackageRegistry.Citizenship,
				KnownPropertyDefinitionKind.EmailType                     => propertyDefinitionsPackageRegistry.EmailType,
				KnownPropertyDefinitionKind.IssueDate                     => propertyDefinitionsPackageRegistry.IssueDate,
				KnownPropertyDefinitionKind.PermanentRegistrationDate     => propertyDefinitionsPackageRegistry.PermanentRegistrationDate,
				KnownPropertyDefinitionKind.BirthDate                     => propertyDefinitionsPackageRegistry.BirthDate,
				KnownPropertyDefinitionKind.ValidFrom                     => propertyDefinitionsPackageRegistry.ValidFrom,
				KnownPropertyDefinitionKind.IdentityDocumentType          => propertyDefinitionsPackageRegistry.IdentityDocumentType,
				KnownPropertyDefinitionKind.IdentityDocument              => propertyDefinitionsPackageRegistry.IdentityDocument,
				KnownPropertyDefinitionKind.PersonName                    => propertyDefinitionsPackageRegistry.PersonName,
				KnownPropertyDefinitionKind.InnSeriesNumber               => propertyDefinitionsPackageRegistry.InnSeriesNumber,
				KnownPropertyDefinitionKind.WhomIssued                    => propertyDefinitionsPackageRegistry.WhomIssued,
				KnownPropertyDefinitionKind.SubdivisionCode               => propertyDefinitionsPackageRegistry.SubdivisionCode,
				KnownPropertyDefinitionKind.ContactType                   => propertyDefinitionsPackageRegistry.ContactType,
				KnownPropertyDefinitionKind.BirthPlace                    => propertyDefinitionsPackageRegistry.BirthPlace,
				KnownPropertyDefinitionKind.Education                     => propertyDefinitionsPackageRegistry.Education,
				KnownPropertyDefinitionKind.PatronymicName                => propertyDefinitionsPackageRegistry.PatronymicName,
				KnownPropertyDefinitionKind.Sex                           => propertyDefinitionsPackageRegistry.Sex,
				KnownPropertyDefinitionKind.MedicalInsurancePolicy        => propertyDefinitionsPackageRegistry.MedicalInsurancePolicy,
				KnownPropertyDefinitionKind.InformationChangingName       => propertyDefinitionsPackageRegistry.InformationChangingName,
				KnownPropertyDefinitionKind.FullName                      => propertyDefinitionsPackageRegistry.FullName,
				KnownPropertyDefinitionKind.CivilStatus                   => propertyDefinitionsPackageRegistry.CivilStatus,
				KnownPropertyDefinitionKind.SeriesNumber                  => propertyDefinitionsPackageRegistry.SeriesNumber,
				KnownPropertyDefinitionKind.Snils                         => propertyDefinitionsPackageRegistry.Snils,
				KnownPropertyDefinitionKind.Validity                      => propertyDefinitionsPackageRegistry.Validity,
				KnownPropertyDefinitionKind.ContactPhone                  => propertyDefinitionsPackageRegistry.ContactPhone,
				KnownPropertyDefinitionKind.ScientificDegreeRank          => propertyDefinitionsPackageRegistry.ScientificDegreeRank,
				KnownPropertyDefinitionKind.Surname                       => propertyDefinitionsPackageRegistry.Surname,
				KnownPropertyDefinitionKind.Photo                         => propertyDefinitionsPackageRegistry.Photo,
				KnownPropertyDefinitionKind.Parameter                     => propertyDefinitionsPackageRegistry.Parameter,
				KnownPropertyDefinitionKind.EuropeanArticleNumber         => propertyDefinitionsPackageRegistry.EuropeanArticleNumber,
				KnownPropertyDefinitionKind.ArticleNumber                 => propertyDefinitionsPackageRegistry.ArticleNumber,
				KnownPropertyDefinitionKind.Height                        => propertyDefinitionsPackageRegistry.Height,
				KnownPropertyDefinitionKind.PackingHeight                 => propertyDefinitionsPackageRegistry.PackingHeight,
				KnownPropertyDefinitionKind.GuaranteePeriod               => propertyDefinitionsPackageRegistry.GuaranteePeriod,
				KnownPropertyDefinitionKind.Depth                         => propertyDefinitionsPackageRegistry.Depth,
				KnownPropertyDefinitionKind.ProductionDate                => propertyDefinitionsPackageRegistry.ProductionDate,
				KnownPropertyDefinitionKind.Length                        => propertyDefinitionsPackageRegistry.Length,
				KnownPropertyDefinitionKind.PackageLength                 => propertyDefinitionsPackageRegistry.PackageLength,
				KnownPropertyDefinitionKind.ManufacturerCode              => propertyDefinitionsPackageRegistry.ManufacturerCode,
				KnownPropertyDefinitionKind.CompleteSet                   => propertyDefinitionsPackageRegistry.CompleteSet,
				KnownPropertyDefinitionKind.GrossMass                     => propertyDefinitionsPackageRegistry.GrossMass,
				KnownPropertyDefinitionKind.NetMass                       => propertyDefinitionsPackageRegistry.NetMass,
				KnownPropertyDefinitionKind.ModelName                     => propertyDefinitionsPackageRegistry.ModelName,
				KnownPropertyDefinitionKind.ValueAddedTax                 => propertyDefinitionsPackageRegistry.ValueAddedTax,
				KnownPropertyDefinitionKind.Volume                        => propertyDefinitionsPackageRegistry.Volume,
				KnownPropertyDefinitionKind.Manufacturer                  => propertyDefinitionsPackageRegistry.Manufacturer,
				KnownPropertyDefinitionKind.Series                        => propertyDefinitionsPackageRegistry.Series,
				KnownPropertyDefinitionKind.ExpirationDate                => propertyDefinitionsPackageRegistry.ExpirationDate,
				KnownPropertyDefinitionKind.ServiceLife                   => propertyDefinitionsPackageRegistry.ServiceLife,
				KnownPropertyDefinitionKind.CountryManufacturer           => propertyDefinitionsPackageRegistry.CountryManufacturer,
				KnownPropertyDefinitionKind.StorageTemperature            => propertyDefinitionsPackageRegistry.StorageTemperature,
				KnownPropertyDefinitionKind.Colour                        => propertyDefinitionsPackageRegistry.Colour,
				KnownPropertyDefinitionKind.Price                         => propertyDefinitionsPackageRegistry.Price,
				KnownPropertyDefinitionKind.Width                         => propertyDefinitionsPackageRegistry.Width,
				KnownPropertyDefinitionKind.PackingWidth                  => propertyDefinitionsPackageRegistry.PackingWidth,
				KnownPropertyDefinitionKind.Barcode                       => propertyDefinitionsPackageRegistry.Barcode,
				KnownPropertyDefinitionKind.Number                        => Registry.TicketsModelRegistry.NumberPropertyDefinition,
				KnownPropertyDefinitionKind.TicketNature                  => Registry.TicketsModelRegistry.TicketNaturePropertyDefinition,
				KnownPropertyDefinitionKind.TicketInitiator               => Registry.TicketsModelRegistry.TicketInitiatorPropertyDefinition,
				KnownPropertyDefinitionKind.TicketCurrentAccountableUser  => Registry.TicketsModelRegistry.TicketCurrentAccountableUserPropertyDefinition,
				KnownPropertyDefinitionKind.TicketStatus                  => Registry.TicketsModelRegistry.TicketStatusPropertyDefinition,
				KnownPropertyDefinitionKind.TicketPriority                => Registry.TicketsModelRegistry.TicketPriorityPropertyDefinition,
				KnownPropertyDefinitionKind.PlannedDateOfCompletion       => Registry.TicketsModelRegistry.PlannedDateOfCompletionPropertyDefinition,
				KnownPropertyDefinitionKind.Note                          => propertyDefinitionsPackageRegistry.Note,
				KnownPropertyDefinitionKind.Distributor                   => propertyDefinitionsPackageRegistry.Distributor,
				KnownPropertyDefinitionKind.DocumentClass                 => propertyDefinitionsPackageRegistry.DocumentClass,
				KnownPropertyDefinitionKind.NumberDesignationDocument     => propertyDefinitionsPackageRegistry.NumberDesignationDocument,
				KnownPropertyDefinitionKind.ChangeType                    => propertyDefinitionsPackageRegistry.ChangeType,
				KnownPropertyDefinitionKind.KgsGroup                      => propertyDefinitionsPackageRegistry.KgsGroup,
				KnownPropertyDefinitionKind.MksCode                       => propertyDefinitionsPackageRegistry.MksCode,
				KnownPropertyDefinitionKind.OksCode                       => propertyDefinitionsPackageRegistry.OksCode,
				KnownPropertyDefinitionKind.ApprovingAuthority            => propertyDefinitionsPackageRegistry.ApprovingAuthority,
				KnownPropertyDefinitionKind.PublicationInfo               => propertyDefinitionsPackageRegistry.PublicationInfo,
				KnownPropertyDefinitionKind.DeveloperDocument             => propertyDefinitionsPackageRegistry.DeveloperDocument,
				KnownPropertyDefinitionKind.Approved                      => propertyDefinitionsPackageRegistry.Approved,
				KnownPropertyDefinitionKind.StartDate                     => propertyDefinitionsPackageRegistry.StartDate,
				KnownPropertyDefinitionKind.FinishDate                    => propertyDefinitionsPackageRegistry.FinishDate,
				KnownPropertyDefinitionKind.ChangeRevisionDate            => propertyDefinitionsPackageRegistry.ChangeRevisionDate,
				KnownPropertyDefinitionKind.AcceptanceApprovalDate        => propertyDefinitionsPackageRegistry.AcceptanceApprovalDate,
				KnownPropertyDefinitionKind.ComplianceDocument            => propertyDefinitionsPackageRegistry.ComplianceDocument,
				KnownPropertyDefinitionKind.ReplacedByInsteadOf           => propertyDefinitionsPackageRegistry.ReplacedByInsteadOf,
				KnownPropertyDefinitionKind.ReplacementDocument           => propertyDefinitionsPackageRegistry.ReplacementDocument,
				KnownPropertyDefinitionKind.ReplacementDocuments          => propertyDefinitionsPackageRegistry.ReplacementDocuments,
				KnownPropertyDefinitionKind.ChangeNumber                  => propertyDefinitionsPackageRegistry.ChangeNumber,
				KnownPropertyDefinitionKind.ApplicationFeatures           => propertyDefinitionsPackageRegistry.ApplicationFeatures,
				KnownPropertyDefinitionKind.DsopBelonging                 => propertyDefinitionsPackageRegistry.DsopBelonging,
				KnownPropertyDefinitionKind.DocumentStatus                => propertyDefinitionsPackageRegistry.DocumentStatus,
				KnownPropertyDefinitionKind.HarmonizationDegree           => propertyDefinitionsPackageRegistry.HarmonizationDegree,
				KnownPropertyDefinitionKind.DegreeComplianceStandard      => propertyDefinitionsPackageRegistry.DegreeComplianceStandard,
				KnownPropertyDefinitionKind.ProcedureApplicationDocument  => propertyDefinitionsPackageRegistry.ProcedureApplicationDocument,
				KnownPropertyDefinitionKind.ApprovedDocument              => propertyDefinitionsPackageRegistry.ApprovedDocument,
				KnownPropertyDefinitionKind.DocumentIndex                 => propertyDefinitionsPackageRegistry.DocumentIndex,
				KnownPropertyDefinitionKind.LoodsmanDocGuid               => propertyDefinitionsPackageRegistry.LoodsmanDocGuid,
				KnownPropertyDefinitionKind.LoodsmanDocKeyAttr            => propertyDefinitionsPackageRegistry.LoodsmanDocKeyAttr,
				KnownPropertyDefinitionKind.LoodsmanDocType               => propertyDefinitionsPackageRegistry.LoodsmanDocType,
				KnownPropertyDefinitionKind.LoodsmanDocVersion            => propertyDefinitionsPackageRegistry.LoodsmanDocVersion,

				_ => throw new ArgumentOutOfRangeException()
			}) as IPropertyDefinition;
		}

		/// <inheritdoc />
		public ILinkDefinition GetKnownLinkDefinition(KnownLinkDefinitionKind linkKind)
		{
			// Four link kinds are known here, all read from the links package registry.
			var linksPackageRegistry = Registry.PropertiesModelRegistry.LinksPackageRegistry;
			// Any other KnownLinkDefinitionKind value reaches the default arm and throws
			// ArgumentOutOfRangeException before the factory is called.
			return Registry.Factory.CreateLinkDefinition(linkKind switch
			{
				KnownLinkDefinitionKind.MaterialPart => linksPackageRegistry.PartLibMaterialLink,
				KnownLinkDefinitionKind.ProductManufacturer => linksPackageRegistry.ProductManufacturerLink,
				KnownLinkDefinitionKind.SpecificationObjectSettingsTemplate => linksPackageRegistry.SpecificationObjectSettingsTemplate,
				KnownLinkDefinitionKind.ConsistOf => linksPackageRegistry.ConsistOfLink,
				_ => throw new ArgumentOutOfRangeException()
			});
		}

		/// <inheritdoc />
		public IRole GetKnownRole(KnownRoleKind roleKind)
		{
			// All four known roles, including the tickets administrators role, come from
			// SecurityModelRegistry.
			var securityModelRegistry = Registry.PropertiesModelRegistry.SecurityModelRegistry;
			// An unlisted role kind throws ArgumentOutOfRangeException, and no role is wrapped.
			return Registry.Factory.CreateRole(roleKind switch
			{
				KnownRoleKind.Administrators => securityModelRegistry.AdministratorsRole,
				KnownRoleKind.Experts        => securityModelRegistry.ExpertsRole,
				KnownRoleKind.Users          => securityModelRegistry.UsersRole,
				KnownRoleKind.TicketsAdministrators => securityModelRegistry.TicketsAdministratorsRole,
				_ => throw new ArgumentOutOfRangeException()
			});
		}

		/// <inheritdoc />
		public IPermission GetKnownPermission(KnownPermissionKind permissionKind)
		{
			// Thirteen permission kinds are mapped, all read from SecurityModelRegistry. Some
			// members carry a Permission suffix and some do not, so each arm names its member
			// exactly.
			var securityModelRegistry = Registry.PropertiesModelRegistry.SecurityModelRegistry;
			// As in the other known-kind lookups, an unlisted value throws before the factory is
			// reached.
			return Registry.Factory.CreatePermission(permissionKind switch
			{
				KnownPermissionKind.AddLibraryComponents    => securityModelRegistry.AddLibraryComponentsPermission,
				KnownPermissionKind.EditApplicability       => securityModelRegistry.EditApplicabilityPermission,
				KnownPermissionKind.VerticalAdministration  => securityModelRegistry.VerticalAdministrationPermission,
				KnownPermissionKind.VerticalEditreports     => securityModelRegistry.VerticalEditreportsPermission,
				KnownPermissionKind.CuttingModesAdministration => securityModelRegistry.CuttingModesAdministrationPermission,
				KnownPermissionKind.WeldingAdministration   => securityModelRegistry.WeldingAdministrationPermission,
				KnownPermissionKind.ModnormAdministration   => securityModelRegistry.ModnormAdministrationPermission,
				KnownPermissionKind.WorknormAdministration  => securityModelRegistry.WorknormAdministrationPermission,
				KnownPermissionKind.UseAllTypesizesTab      => securityModelRegistry.UseAllTypesizesTabPermission,
				KnownPermissionKind.EditRestrictiveLists    => securityModelRegistry.EditRestrictiveLists,
				KnownPermissionKind.ObjectInAllRestrictiveLists => securityModelRegistry.ObjectInAllRestrictiveLists,
				KnownPermissionKind.UseAllTicketsCategory   => securityModelRegistry.UseAllTicketsCategory,
				KnownPermissionKind.ObjectsWithoutRestrictiveLists => securityModelRegistry.ObjectsWithoutRestrictiveLists,
				_ => throw new ArgumentOutOfRangeException()
			});
		}

		/// <inheritdoc />
		public ILocateableApiObject Locate(string location, LocateOptions options = LocateOptions.None)
		{
			// The helper resolves the string to a wrapper object according to the options. The
			// string is used as given, without the PreprocessLocation step that LocateObjects
			// applies first.
			var locationableObject = _locationHelper.GetLocationableObject(location, options);
			// The as conversion yields null when the factory result is not an
			// ILocateableApiObject, so callers of Locate, CompareLocations among them, have to
			// expect null.
			return Registry.Factory.Create(locationableObject) as ILocateableApiObject;
		}

		/// <inheritdoc />
		public int CompareLocations(string locationA, string locationB)
		{
			// Equal strings, including two nulls, compare as 0 without any lookup.
			if (locationA == locationB)
				return 0;

			// If either side is null or empty here, the strings differ, and the result is -1.
			if (string.IsNullOrEmpty(locationA) || string.IsNullOrEmpty(locationB))
				return -1;

			// Both lookups use the same option, NotSynhronizeLinksByPartLibLocation, so both
			// objects are located the same way for the comparison.
			var options = LocateOptions.NotSynhronizeLinksByPartLibLocation;
			var targetObjectA = Locate(locationA, options);
			var targetObjectB = Locate(locationB, options);

			// A location that cannot be resolved makes the pair incomparable. This is reported as
			// -1, the same as a mismatch.
			if (targetObjectA == null || targetObjectB == null)
				return -1;

			// Different strings that resolve to different objects give -1. The result never says
			// which location would sort first.
			if (!targetObjectA.Identifier.Equals(targetObjectB.Identifier))
				return -1;

			// 1 means the strings differ but both locate objects with the same Identifier, for
			// example two different location strings for one element. So the method returns only
			// 0, 1 or -1, and 0 is reserved for identical strings.
			return 1;
		}

		/// <summary>
		/// Resolves a batch of locations, each first normalized by the helper's PreprocessLocation
		/// with the same options and then passed to Locate. The result has one entry per input
		/// location, in input order. Duplicates are not removed, and entries that Locate returned
		/// as null stay in the list, unlike GetObjects, which drops them.
		/// </summary>
		public IReadOnlyList<ILocateableApiObject> LocateObjects(IEnumerable<string> locations, LocateOptions options = LocateOptions.None)
		{
			// Select is lazy. The preprocessing runs only when AddRange below enumerates it,
			// interleaved with the Locate calls, and the locations sequence is enumerated once,
			// there.
			var preprocessLocations = locations
				.Select(location => _locationHelper.PreprocessLocation(location, options));
			var apiObjects = new List<ILocateableApiObject>();
			apiObjects.AddRange(preprocessLocations.Select(t => Locate(t, options)));
			// A new list is built on every call and returned as IReadOnlyList.
			return apiObjects;
		}

		/// <inheritdoc />
		public bool IsValidLocation(string location) => _locationHelper.IsPolynomLocation(location)
													 || _locationHelper.IsOldUnireferLocation(location, out _)
													 || _locationHelper.IsOldMaterialLocation(location, out _)
													 || _locationHelper.IsBoSimpleLocation(location, out _)
													 || _locationHelper.IsOldPartLibLocation(location, out _);

		/// <inheritdoc />
		public string RepairLocation(string location)
		{
			// The repair is a static helper call. Neither the registry nor the location helper of
			// this object takes part in it.
			return RepairPartlibLocation.RepairLoc(location);
		}

		/// <inheritdoc />
		public T Get<T>(Guid objectId) where T : class, IAbleToHaveId
		{
			// Starts as null so every early exit returns null. Guid.Empty is rejected before the
			// registry is consulted.
			T result = null;
			if (objectId == Guid.Empty)
				return result;
			// GetObjectType throws ArgumentOutOfRangeException for an interface it does not know,
			// so an unsupported T fails here rather than returning null.
			ObjectType objectType = GetObjectType(typeof(T));
			// Null means no set of runtime classes has been found yet; the two steps below try to
			// fill it.
			IEnumerable<IRunTimeClass> classes = null;
			// First choice: the ObjectType is mapped to a short class id, and the model manager's
			// runtime class for that id supplies its Implementors. Both Try calls must succeed; if
			// either fails, classes stays null and the switch below decides.
			if (Registry.Factory.ObjectIdMapper.TryGetShortClassId(objectType, out short classId)
				&& Registry.CoreObjectManager.ModelManager.TryGetClass(classId, out IRunTimeClass runTimeClass))
				classes = runTimeClass.Implementors;

			// The fallback covers interface-like kinds of ObjectType and takes the implementors of
			// the matching data proxy's runtime interface.
			if (classes == null)
			{
				// For example, Get<IPropertyOwner> gives InterfacePropertyOwner; if that kind has
				// no class id, the search covers the implementors of IPropertyOwnerDataProxy.
				// InterfaceStructureItemWithSecurity joins the catalog-with-security and
				// group-with-security implementors with Union, and a kind without an arm uses the
				// IAbleToHaveIdDataProxy implementors.
				classes = objectType switch
				{
					ObjectType.InterfacePropertyOwner                   => Welletec.Polynom.Wrapper.Properties.IPropertyOwnerDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceFormulaAppointer                => Welletec.Polynom.Wrapper.Properties.IFormulaAppointerDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceLocateableApiObject             => Welletec.Polynom.Wrapper.Common.ILocationableObjectDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceApplicableApiObject             => Welletec.Polynom.Wrapper.Properties.IApplicableApiObjectDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceConceptAppointer                => Welletec.Polynom.Wrapper.Properties.IConceptAppointerDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceDocumentOwner                   => Welletec.Polynom.Wrapper.Properties.IDocumentOwnerDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceAbleToHaveUniqueId              => Welletec.Polynom.Wrapper.Properties.IAbleToHaveUniqueIdDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceAbleToHaveId                    => Welletec.Polynom.Wrapper.Common.IAbleToHaveIdDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceContract                        => Welletec.Polynom.Wrapper.Properties.IContractDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceGroupPropertyOwner              => Welletec.Polynom.Wrapper.Properties.IGroupPropertyOwnerDataProxy.RunTimeInterface().Implementors,
					ObjectType.BaseGroup                                => Welletec.Polynom.Wrapper.Common.IBaseGroupDataProxy.RunTimeInterface().Implementors,
					ObjectType.BaseCatalog                              => Welletec.Polynom.Wrapper.Common.IBaseCatalogDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceStructureItemWithSecurity       => Welletec.Polynom.Wrapper.Properties.ICatalogWithSecurityDataProxy.RunTimeInterface().Implementors.Union(Welletec.Polynom.Wrapper.Properties.IGroupWithSecurityDataProxy.RunTimeInterface().Implementors),
					ObjectType.InterfaceCatalogWithSecurity             => Welletec.Polynom.Wrapper.Properties.ICatalogWithSecurityDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceGroupWithSecurity               => Welletec.Polynom.Wrapper.Properties.IGroupWithSecurityDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceLinkScope                       => Welletec.Polynom.Wrapper.Properties.IScopeDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceSerialNumberOwner               => Welletec.Polynom.Wrapper.Properties.ISerialNumberOwnerDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceAbleToHaveClassId               => Welletec.Polynom.Wrapper.Properties.IAbleToHaveClassIdDataProxy.RunTimeInterface().Implementors,
					ObjectType.ContractPropertySource                   => Welletec.Polynom.Wrapper.Properties.IContractPropertySourceDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceAbleToBeRecent                  => Welletec.Polynom.Wrapper.Security.IAbleToBeRecentDataProxy.RunTimeInterface().Implementors,
					ObjectType.InterfaceAbleToBeFavorite                    => Welletec.Polynom.Wrapper.Properties.IAbleToBeFavoriteDataProxy.RunTimeInterface().Implementors,
					_ => Welletec.Polynom.Wrapper.Common.IAbleToHaveIdDataProxy.RunTimeInterface().Implementors,
				};
			}

			// If the chosen Implementors is itself null, the method returns null instead of
			// searching without a class filter.
			if (classes == null)
				return result;

			// The properties registry searches for the id only among the chosen classes.
			var coreObject = Registry.PropertiesModelRegistry.GetAbleToHaveIdObject(objectId, classes);
			// The as T conversion gives null when the object found is not a T, for example when
			// the searched classes are broader than T and the id belongs to another kind.
			return Registry.Factory.Create(coreObject) as T;
		}

		/// <inheritdoc />
		public T Get<T>(ApiObjectIdentifier objectIdenitifier) where T : class, IApiObject
		{
			// An empty identifier returns null. Unlike the Guid overload, T plays no part in
			// choosing where to look.
			T result = null;
			if (objectIdenitifier.IsEmpty)
				return result;

			// The ObjectType is taken from the identifier itself, so the identifier alone decides
			// which class is searched.
			ObjectType objectType = objectIdenitifier.ObjectType;

			// Without a class id for that type there is nothing to build a CoreObjectIdentifier
			// from, and the method returns null.
			if (Registry.Factory.ObjectIdMapper.TryGetShortClassId(objectType, out short classId))
			{
				// The event log records registry is asked first. Only when it returns null is the
				// tickets registry asked with the same class id and object id; no other registry
				// is asked here.
				IModelObject modelObject =
					Registry.EventLogRecordsModelRegistry.GetObject(CoreObjectIdentifier.Create(classId, objectIdenitifier.ObjectId)) ??
					Registry.TicketsModelRegistry.GetObject(CoreObjectIdentifier.Create(classId, objectIdenitifier.ObjectId));
				// The model object found is wrapped and converted with as, so a T that does not
				// match what was found yields null.
				return Registry.Factory.Create(modelObject) as T;
			}

			// Reached only when the identifier's ObjectType has no short class id.
			return null;
		}

		/// <inheritdoc />
		public IApiObject Get(ApiObjectIdentifier objectIdentifier)
		{
			// Same path as the generic overload. The result is only converted to IApiObject, so no
			// caller-chosen type filters it.
			if (objectIdentifier.IsEmpty)
				return null;

			ObjectType objectType = objectIdentifier.ObjectType;

			if (Registry.Factory.ObjectIdMapper.TryGetShortClassId(objectType, out short classId))
			{
				// Same order of registries: event log records first, then tickets.
				IModelObject modelObject =
					Registry.EventLogRecordsModelRegistry.GetObject(CoreObjectIdentifier.Create(classId, objectIdentifier.ObjectId)) ??
					Registry.TicketsModelRegistry.GetObject(CoreObjectIdentifier.Create(classId, objectIdentifier.ObjectId));
				return Registry.Factory.Create(modelObject) as IApiObject;
			}

			// An ObjectType without a class id gives null here too.
			return null;
		}

		/// <inheritdoc />
		public IReadOnlyList<IApiObject> GetObjects(IEnumerable<ApiObjectIdentifier> objectIdentifiers)
		{
			// Duplicate identifiers are removed first, so each object is fetched once, and
			// identifiers that resolve to null are dropped. The list can therefore be shorter than
			// the input: [a, b, a] where b finds nothing gives one entry, the object for a. Order
			// follows the first occurrence of each identifier.
			return objectIdentifiers.Distinct().Select(Get).Where(apiObjectData => apiObjectData != null).ToList();
		}

		/// <inheritdoc />
		public IReadOnlyList<T> GetObjects<T>(IEnumerable<Guid> objectIds) where T : class, IAbleToHaveId
		{
			// Same shape for Guids. Distinct removes repeated ids, Get<T> runs once per id, and
			// nulls, including those from Guid.Empty or ids of another kind, are dropped.
			return objectIds.Distinct().Select(Get<T>).Where(apiObjectData => apiObjectData != null).ToList();
		}

		/// <summary>
		/// Unlike the two overloads above, codes are not passed through Distinct, so a code listed
		/// twice yields its object twice. Null or empty codes and codes that find nothing are
		/// dropped.
		/// </summary>
		public IReadOnlyList<T> GetObjects<T>(IEnumerable<string> absoluteCodes) where T : class, IAbsoluteCodeableApiObject
		{
			// The method group Get<T> binds to the absolute-code overload because the elements are
			// strings.
			return absoluteCodes.Select(Get<T>).Where(apiObjectData => apiObjectData != null).ToList();
		}

		/// <inheritdoc />
		public T Get<T>(string absoluteCode) where T : class, IAbsoluteCodeableApiObject
		{
			// Null or empty codes return null before GetObjectType runs, so even an unsupported T
			// does not throw for them.
			T result = null;
			if (string.IsNullOrEmpty(absoluteCode))
				return result;

			// The ObjectType of T picks the registry lookup in GetByAbsoluteCode; an unknown T
			// throws in GetObjectType.
			ObjectType objectType = GetObjectType(typeof(T));
			// Types without an absolute-code lookup reach the default branch of GetByAbsoluteCode,
			// which gives null; the lookup result is then wrapped and converted with as T.
			return Registry.Factory.Create(GetByAbsoluteCode(objectType, absoluteCode)) as T;
		}

		/// <inheritdoc />
		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public T GetByCode<T>(string code) where T : class, ICodeableApiObject
		{
			T result = null;

			// As with absolute codes, an empty code returns null before the type is mapped.
			if (string.IsNullOrEmpty(code))
				return result;

			ObjectType objectType = GetObjectType(typeof(T));

			// GetApiObjectByCode has its own list of supported kinds. Concepts, measure units,
			// positions and formulas can be found by plain code, while InterfaceContract, which
			// the absolute-code lookup handles, is not in that list, so its lookup result is null.
			return Registry.Factory.Create(GetApiObjectByCode(objectType, code)) as T;
		}

		/// <inheritdoc />
		public IElement GetByUniqueId(string uniqueId)
		{
			// A null or empty unique id returns null without any lookup.
			if (string.IsNullOrEmpty(uniqueId))
				return null;

			// The unique id is resolved only among classification items of the standard references
			// registry.
			var element = Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.GetClassificationItemByUniqueId(uniqueId);
			// The item is wrapped specifically as an element through CreateElement.
			return Registry.Factory.CreateElement(element);
		}

		/// <inheritdoc />
		public IPropertyOwnerScope Search(string searchText)
		{
			// A missing or uninitialized search engine returns null. Callers have to handle this
			// separately from a scope that finds nothing.
			ISearchEngineRegistry searchEngineRegistry = Registry.SearchEngineRegistry;
			if (searchEngineRegistry == null || !searchEngineRegistry.Initialized)
				return null;

			// The search text is passed on unchecked; the search engine builds the full-text scope
			// from it.
			var propertyOwnerScope = searchEngineRegistry.GetFullTextSearchScope(searchText);
			// Converted with as, so a factory result of another type comes back as null.
			return Registry.Factory.Create(propertyOwnerScope) as IPropertyOwnerScope;
		}

		/// <inheritdoc />
		public void Refresh()
		{
			// The properties object space is updated first and the event log records registry
			// second; both are updated on every call.
			Registry.PropertiesModelRegistry.UpdateObjectSpace();
			Registry.EventLogRecordsModelRegistry.Update();
		}

		/// <inheritdoc />
		public IReference CreateReference(string name,
										  int? iconCode = null,
										  Guid? id = null,
										  ObjectStorageType storageType = ObjectStorageType.Persistent,
										  Guid? documentCatalogId = null,
										  Guid? viewpointCatalogId = null)
		{
			// LogCreating receives a delegate and returns what it builds, so the reference is
			// created through the reference logger. The given id is used when HasId() is true for
			// it; otherwise CombGuidHelper.NewGuid supplies one.
			var reference = Registry.EventLoggersSource.ReferenceLogger.LogCreating(
				() => Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.CreateReference(id.HasId() ? id.Value : CombGuidHelper.NewGuid(), name));
			// The icon code is written only when a value is given, so null leaves the reference's
			// own icon in place.
			if (iconCode != null)
				reference.IconCode = iconCode.Value;
			// A given document catalog id replaces the catalog the new reference already has. The
			// existing one is deleted first, then a catalog with that id is created.
			if (documentCatalogId != null)
			{
				reference.DocumentCatalog.Delete();
				reference.CreateDocumentCatalog(documentCatalogId.Value);
			}

			// The viewpoint catalog is replaced the same way, delete first, then create with the
			// given id.
			if (viewpointCatalogId != null)
			{
				reference.ViewpointCatalog.Delete();
				reference.CreateViewpointCatalog(viewpointCatalogId.Value);
			}

			// The wrapper reference, with catalogs and icon already set, is wrapped for the API.
			return Registry.Factory.CreateReference(reference);
		}

		/// <inheritdoc />
		public IComplexCondition CreateComplexCondition(IntersectionType intersectionType,
														IEnumerable<ICondition> conditions = null,
														Guid? id = null,
														ObjectStorageType storageType = ObjectStorageType.Transient)
		{
			// The API storage type is converted to the core storage type the search registry
			// takes. Conditions made here are transient unless the caller asks otherwise.
			var coreObjectStorageType = EnumConverter.FromObjectStorageType(storageType);
			var searchPackageRegistry = Registry.PropertiesModelRegistry.SearchPackageRegistry;
			// With an id for which HasId() is true, the condition gets that id; otherwise the
			// overload without an id is used.
			var wrapperComplexCondition = id.HasId() ? searchPackageRegistry.CreateComplexCondition(id.Value, coreObjectStorageType)
													 : searchPackageRegistry.CreateComplexCondition(coreObjectStorageType);

			// A null list leaves the complex condition without subconditions. Otherwise each
			// condition's WrapperCondition is added in the order given.
			if (conditions != null)
				foreach (var condition in conditions)
					wrapperComplexCondition.AddCondition(condition.WrapperCondition);
			
			// The wrapper stores the intersection as a bool: true only for IntersectionType.And,
			// false for any other value.
			bool isAnd = intersectionType == IntersectionType.And;
			wrapperComplexCondition.IntersectionType = isAnd;

			// The configured wrapper condition is wrapped for the API.
			return Registry.Factory.CreateComplexCondition(wrapperComplexCondition);
		}

		/// <inheritdoc />
		public IConcept CreateConcept(string name,
									  string code = null,
									  IConcept superConcept = null,
									  string description = null,
									  Guid? id = null,
									  ObjectStorageType storageType = ObjectStorageType.Persistent)
		{
			// The super concept's wrapper is read before the logger runs, so the delegate below
			// only uses the captured value.
			WrapperProperties.Concepts.IConcept wrapperSuperConcept = null;
			if (superConcept != null)
				wrapperSuperConcept = superConcept.WrapperConcept;
			var wrapperConceptsPackageRegistry = Registry.PropertiesModelRegistry.ConceptsPackageRegistry;
			// The concept is built inside ConceptLogger.LogCreating, which runs the delegate and
			// returns its result.
			WrapperProperties.Concepts.IConcept concept = Registry.EventLoggersSource.ConceptLogger.LogCreating(() =>
			{
				WrapperProperties.Concepts.IConcept wrapperConcept;
				if (superConcept != null)
				{
					// When a super concept is given but has no WrapperConcept, the delegate
					// returns null and no concept is created; it does not fall back to creating a
					// root concept.
					if (wrapperSuperConcept == null)
						return null;
					// A sub concept takes the given id when HasId() is true for it, otherwise the
					// overload without an id is used.
					wrapperConcept = id.HasId() ? wrapperSuperConcept.CreateSubConcept(id.Value, name) : wrapperSuperConcept.CreateSubConcept(name);
				}
				else
				{
					// Without a super concept, the concept is created as a root concept of the
					// package registry, again with the given id only when HasId() is true.
					wrapperConcept = id.HasId() ? wrapperConceptsPackageRegistry.CreateRootConcept(id.Value, name) : wrapperConceptsPackageRegistry.CreateRootConcept(name);
				}

				return wrapperConcept;
			});
			// Code and description are assigned only when they contain non-whitespace text, so
			// null, empty or blank values are not written. CreateMeasureEntity, by contrast,
			// checks only for null.
			if (!string.IsNullOrWhiteSpace(code))
				concept.Code = code;
			if (!string.IsNullOrWhiteSpace(description))
				concept.Description = description;
			// The finished wrapper concept is wrapped for the API.
			return Registry.Factory.CreateConcept(concept);
		}

		/// <inheritdoc />
		public IClassificationTree CreateClassificationTree(ClassificationTreeOptions options = ClassificationTreeOptions.Default)
		{
			// Tree creation is delegated to TreeRegistry with the given options; the factory only
			// wraps the returned tree.
			var classificationTree = Registry.TreeRegistry.CreateClassificationTree(options);
			return Registry.Factory.CreateClassificationTree(classificationTree);
		}

		/// <inheritdoc />
		public IFormulaTree CreateFormulaTree(FormulaTreeOptions options = FormulaTreeOptions.ShowFormulas)
		{
			// Same delegation to TreeRegistry, with ShowFormulas as the default option.
			var formulaTree = Registry.TreeRegistry.CreateFormulaTree(options);
			return Registry.Factory.CreateFormulaTree(formulaTree);
		}

		/// <inheritdoc />
		public IConceptClassificationTree CreateConceptClassificationTree(ConceptClassificationTreeOptions options = ConceptClassificationTreeOptions.ShowNameAndDescription)
		{
			// Same delegation, with ShowNameAndDescription as the default option.
			var conceptClassification = Registry.TreeRegistry.CreateConceptClassificationTree(options);
			return Registry.Factory.CreateConceptClassificationTree(conceptClassification);
		}

		/// <inheritdoc />
		public IConceptPropertySourceTree CreateConceptPropertySourceTree(IEnumerable<IPropertyOwnerScope> scopes = null,
																		  ConceptPropertySourcesTreeOptions options = ConceptPropertySourcesTreeOptions.None,
																		  IEnumerable<IConcept> exceptConcepts = null,
																		  IEnumerable<PropertyType> allowedPropertyTypes = null)
		{
			// All four filters go to TreeRegistry unchanged, null ones included.
			WrapperProperties.Concepts.TreeView.ConceptPropertySourceTree conceptPropertySourceTree = Registry.TreeRegistry.CreateConceptPropertySourceTree(scopes, options, exceptConcepts, allowedPropertyTypes);
			return Registry.Factory.CreateConceptPropertySourceTree(conceptPropertySourceTree);
		}

		/// <inheritdoc />
		public ILinkableEndsTree CreateLinkableEndsTree(IEnumerable<IPropertyOwnerScope> scopes,
														LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
														ISet<LinkEndMultiplicity> showMultiplicities = null)
		{
			// showMultiplicities may be null and is passed on as it is.
			var linkableEndsTree = Registry.TreeRegistry.CreateLinkableEndsTree(scopes, options, showMultiplicities);
			return Registry.Factory.CreateLinkableEndsTree(linkableEndsTree);
		}

		/// <inheritdoc />
		public IElementLinksTree CreateLinksTree(IEnumerable<IPropertyOwnerScope> scopes,
												 IEnumerable<ILinkDefinitionEnd> linkDefinitionEnds = null,
												 ElementLinksTreeOptions options = ElementLinksTreeOptions.None)
		{
			// linkDefinitionEnds may be null and is passed on as it is, together with the scopes.
			var linksTree = Registry.TreeRegistry.CreateElementLinksTree(scopes, linkDefinitionEnds, options);
			return Registry.Factory.CreateElementLinksTree(linksTree);
		}

		/// <inheritdoc />
		public INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners, string name = null)
		{
			// The owners are first gathered into a fixed scope, which is then named like any
			// existing scope.
			var fixedScope = Registry.PropertiesModelRegistry.ScopesPackageRegistry.CreateFixedPropertyOwnerScope([.. owners.Select(owner => owner.WrapperPropertyOwner)], false);
			// The fixed scope built from the owners is passed to CreateNamedPropertyOwnerScope
			// with the optional name. The owners sequence is enumerated once, into the collection
			// expression above.
			var namedScope = Registry.PropertiesModelRegistry.ScopesPackageRegistry.CreateNamedPropertyOwnerScope(fixedScope, name);
			// The as conversion yields null if the factory result is not an
			// INamedPropertyOwnerScope.
			return Registry.Factory.Create(namedScope) as INamedPropertyOwnerScope;
		}

		/// <inheritdoc />
		public INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IPropertyOwnerScope scope, string name = null)
		{
			// Here an existing scope is named directly through its WrapperPropertyOwnerScope,
			// without building a fixed scope first.
			var namedScope = Registry.PropertiesModelRegistry.ScopesPackageRegistry.CreateNamedPropertyOwnerScope(scope.WrapperPropertyOwnerScope, name);
			return Registry.Factory.Create(namedScope) as INamedPropertyOwnerScope;
		}

		/// <inheritdoc />
		public ILinkDefClassificationTree CreateLinkDefClassificationTree(LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
																		  ISet<LinkEndMultiplicity> showMultiplicities = null)
		{
			// The multiplicity filter may be null and goes to TreeRegistry unchanged.
			var linkDefinitionClassification = Registry.TreeRegistry.CreateLinkDefClassificationTree(options, showMultiplicities);
			return Registry.Factory.CreateLinkDefClassificationTree(linkDefinitionClassification);
		}

		/// <inheritdoc />
		public IMeasureClassificationTree CreateMeasureClassificationTree()
		{
			// Unlike most trees, the measure classification tree is constructed here directly from
			// the measurements registry and the object space's subscriptions manager, not through
			// TreeRegistry.
			var measureClassificationTree = new WrapperMeasurements.MeasureTreeView.MeasureClassificationTree(Registry.PropertiesModelRegistry.MeasurementsModelRegistry, Registry.ObjectSpace.SubscriptionsManager);
			return Registry.Factory.CreateMeasureClassificationTree(measureClassificationTree);
		}

		/// <inheritdoc />
		public IMeasureEntity CreateMeasureEntity(string name,
												  string code = null,
												  string description = null,
												  Guid? id = null,
												  ObjectStorageType storageType = ObjectStorageType.Persistent)
		{
			// The measure entity is created inside MeasureEntityLogger.LogCreating, with the given
			// id when HasId() is true for it.
			WrapperMeasurements.IMeasureEntity entity = Registry.EventLoggersSource.MeasureEntityLogger.LogCreating(() => id.HasId() ? Registry.PropertiesModelRegistry.MeasurementsModelRegistry.CreateMeasureEntity(id.Value, name) : Registry.PropertiesModelRegistry.MeasurementsModelRegistry.CreateMeasureEntity(name));
			// Code and description are assigned whenever they are not null, so an empty string is
			// written too; CreateConcept skips blank values instead.
			if (code != null)
				entity.Code = code;
			if (description != null)
				entity.Description = description;
			// The wrapper entity is wrapped for the API.
			return Registry.Factory.CreateMeasureEntity(entity);
		}

		/// <inheritdoc />
		public IPropDefClassificationTree CreatePropDefClassificationTree(PropDefClassificationTreeOptions options = PropDefClassificationTreeOptions.None, IEnumerable<PropertyType> allowedPropertyTypes = null)
		{
			// The options and the optional property-type filter go to TreeRegistry unchanged.
			WrapperProperties.PropertyDefinitions.TreeView.PropDefClassificationTree propDefinitionClassification = Registry.TreeRegistry.CreatePropDefClassificationTree(options, allowedPropertyTypes);
			return Registry.Factory.CreatePropDefClassificationTree(propDefinitionClassification);
		}

		/// <inheritdoc />
		public IScopeClassificationTree CreateScopeClassificationTree(IEnumerable<IPropertyOwnerScope> scopes, ClassificationTreeOptions options = ClassificationTreeOptions.ShowElements)
		{
			// The scopes and options go to TreeRegistry; ShowElements is the default option here.
			var scopeClassification = Registry.TreeRegistry.CreateScopeClassificationTree(scopes, options);
			return Registry.Factory.CreateScopeClassificationTree(scopeClassification);
		}

		/// <inheritdoc />
		public IScopeTree CreateScopeTree(ScopeTreeKind kind, ILinkDefinitionEnd linkDefinitionEnd = null, ScopeTreeOptions options = ScopeTreeOptions.Default)
		{
			// The kind, the optional link definition end and the options go to TreeRegistry
			// unchanged.
			WrapperProperties.Scopes.TreeView.ScopeTree scopeTree = Registry.TreeRegistry.CreateScopeTree(kind, linkDefinitionEnd, options);
			return Registry.Factory.CreateScopeTree(scopeTree);
		}

		/// <inheritdoc />
		public ISecurityTree CreateSecurityTree()
		{
			// Built directly like the measure tree, here from SecurityModelRegistry and the object
			// space's subscriptions manager.
			var securityTree = new Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree(Registry.PropertiesModelRegistry.SecurityModelRegistry, Registry.ObjectSpace.SubscriptionsManager);
			return Registry.Factory.CreateSecurityTree(securityTree);
		}

		/// <inheritdoc />
		public IEventLogTree CreateEventLogTree()
		{
			// The event log tree is also built directly; besides the event log registry and
			// subscriptions manager, it takes PropertiesModelRegistry.
			var eventLogTree = new Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTree(Registry.EventLogRecordsModelRegistry, Registry.ObjectSpace.SubscriptionsManager, Registry.PropertiesModelRegistry);
			return Registry.Factory.CreateEventLogTree(eventLogTree);
		}

		/// <inheritdoc />
		public ISimpleCondition CreateSimpleCondition(
			IContract contract,
			IPropertyDefinition definition,
			int operation,
			IPropertyValueData data,
			ILinkDefinitionEnd linkDefinitionEnd = null,
			int options = 0,
			Guid? id = null,
			ObjectStorageType storageType = ObjectStorageType.Transient)
		{
			// All arguments, storage type included, go to ConditionRegistry unchanged. This method
			// adds no wrapping of its own.
			return Registry.ConditionRegistry.CreateSimpleCondition(
				contract,
				definition,
				operation,
				data,
				linkDefinitionEnd,
				options,
				id,
				storageType);
		}

		/// <inheritdoc />
		public ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier, int operation, IPropertyValueData data, int options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient)
		{
			// Same pass-through for a condition aimed at a target qualifier instead of a contract
			// and a definition.
			return Registry.ConditionRegistry.CreateSimpleCondition(searchConditionTargetQualifier, operation, data, options, id, storageType);
		}

		/// <inheritdoc />
		public ITransaction StartTransaction()
		{
			// Each call starts a transaction in TransactionManager and returns it wrapped.
			return Registry.Factory.CreateTransaction(Registry.TransactionManager.StartTransaction());
		}

		/// <inheritdoc />
		public ITransaction GetActiveTransaction()
		{
			// The active transaction is returned as TransactionManager holds it, without a factory
			// call, unlike StartTransaction.
			return Registry.TransactionManager.ActiveTransaction;
		}

		/// <inheritdoc />
		public IReadOnlyList<IScopeTree> GetScopeTrees(ScopeTreeOptions options)
		{
			// Each tree view from TreeRegistry is wrapped, and a new list is built on every call.
			return Registry.TreeRegistry.GetScopeTrees(options).Select(treeView => Registry.Factory.CreateScopeTree(treeView)).ToList();
		}

		/// <inheritdoc />
		public IWideOperation CreateWideOperation()
		{
			// Each call returns an independent queue. Nothing is shared between WideOperation
			// instances or with this session.
			return new WideOperation();
		}

		/// <inheritdoc />
		public IReadOnlyList<UserFromSqlData> GetSqlLogins()
		{
			// Database tools are built for the object space's driver on each call. Disabled logins
			// are skipped, and each remaining login becomes a UserFromSqlData with its name and
			// Windows-authorization flag; the result is an array.
			return Registry.OrmRegistry.CreateDatabaseTools(Registry.ObjectSpace.Driver).GetLogins().Where(info => !info.IsDisabled).Select(info => new UserFromSqlData(info.UserName, info.IsWindowsAuthorization)).ToArray();
		}

		/// <inheritdoc />
		public string SplitTcsLocation(string location)
		{
			// The same enclosing prefixes that PreprocessLocation strips; a location without them
			// comes back unchanged.
			_locationHelper.TryParseLocation(location, new[] { "\u0003", "\u00030;", "\u0003" }, out var tcsLocation, out _);
			// The parse flag is discarded, so only the out location is returned.
			return tcsLocation;
		}

		/// <inheritdoc />
		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public IReadOnlyDictionary<IPropertyOwner, IReadOnlyDictionary<IPropertyQualifier, IPropertyValue>> GetPropertyValues(
			IEnumerable<IPropertyOwner> propertyOwners,
			IEnumerable<IPropertyQualifier> propertyQualifiers)
		{
			// propertyOwners is enumerated twice, once by Count for the list capacity and once by
			// the loop below, so it has to yield the same owners both times.
			var ownersWrapperPropertyOwnerList = new List<WrapperProperties.Ownership.IPropertyOwner>(propertyOwners.Count());
			// Stays null when no qualifiers are given, so the registry then receives null rather
			// than an empty list.
			List<WrapperProperties.Ownership.IPropertyQualifier> qualifierList = null;
			// A new cache object is made per call and used only by this one registry query.
			var temporaryCacheInformation = new ScopeTemporaryCacheInformation();

			// Owners are converted to their wrapper owners in the order given.
			foreach (var propertyOwner in propertyOwners)
				ownersWrapperPropertyOwnerList.Add(propertyOwner.WrapperPropertyOwner);

			// ?.Any() == true treats a null sequence and an empty one alike, as no qualifiers.
			if (propertyQualifiers?.Any() == true)
			{
				qualifierList = new List<WrapperProperties.Ownership.IPropertyQualifier>(propertyQualifiers.Count());
				foreach (IPropertyQualifier propertyQualifier in propertyQualifiers)
					qualifierList.Add(propertyQualifier.WrapperPropertyQualifier);
			}

			// Values are read through SafeGetAssignedPropValues with the factory's
			// protection-check callback. Each entry pairs a wrapper owner with a tuple whose Item2
			// holds the qualifier–value pairs.
			var propertyValues = Registry.PropertiesModelRegistry.OwnershipPackageRegistry.SafeGetAssignedPropValues(
				ownersWrapperPropertyOwnerList,
				qualifierList,
				temporaryCacheInformation,
				Registry.Factory.CheckProtectionCallbackFunc());
			// One outer entry is added per owner returned by the registry, not per owner passed
			// in.
			var result = new Dictionary<IPropertyOwner, IReadOnlyDictionary<IPropertyQualifier, IPropertyValue>>();

			foreach (var pair in propertyValues)
			{
				var propertiesPairs = new Dictionary<IPropertyQualifier, IPropertyValue>();
				// The owner key is rebuilt from its identifier through the properties registry,
				// not taken from the caller's owner objects.
				var modelObject = Registry.PropertiesModelRegistry.GetObject(pair.Key.Identifier);
				// Direct casts are used here, so a factory result of another type throws
				// InvalidCastException instead of becoming null.
				var owner = (IPropertyOwner)Registry.Factory.Create(modelObject);
				// The inner dictionary is added before it is filled; it is the same instance, so
				// the pairs added below appear in the result. Add throws if an equal owner key is
				// already present.
				result.Add(owner, propertiesPairs);

				foreach (var property in pair.Value.Item2)
				{
					// Each qualifier is wrapped from the key of the registry's entry.
					var qualifier = (IPropertyQualifier)Registry.Factory.Create(property.Key);
					// Only the PropertyValue part of each entry is wrapped; any other data in the
					// entry is not returned.
					var value = (IPropertyValue)Registry.Factory.Create(property.Value.PropertyValue);
					propertiesPairs.Add(qualifier, value);
				}
			}

			return result;
		}

		/// <inheritdoc />
		public bool CheckSimilarName(IPropertyOwner propertyOwner, string name)
		{
			// The check is delegated entirely to SimilarNameRegistry.
			return Registry.SimilarNameRegistry.CheckSimilarName(propertyOwner, name);
		}

		/// <inheritdoc />
		public void PrepareSubscribe()
		{
			// In this process events reach the subscribers directly, so nothing has to be prepared.
		}

		/// <inheritdoc />
		public void CompleteSubscribe()
		{
			// Nothing was held back by PrepareSubscribe, so nothing is left to complete.
		}

		/// <inheritdoc />
		public IModelCollection<T> ToCollectionFromEnumerable<T>(IEnumerable<T> enumerable) where T : class, IApiObject
		{
			// The items are copied once, bound to the registry's subscriptions manager.
			var collection = new ModelCollection<T>(Registry.SubscriptionsManager);
			// Assign fills the collection from the enumerable. A new collection is returned on
			// every call, so two calls with the same items give two separate collections.
			collection.Assign(enumerable);
			return collection;
		}

		/// <inheritdoc />
		public IModelCollection<IContractPropertySource> AllIndexableContractPropertySources =>
			(_allIndexableContractPropertySources ??= Registry.Factory.CreateCollectionMember<WrapperProperties.Contracts.IContractPropertySource, IContractPropertySource>(Registry.PropertiesModelRegistry.ContractsPackageRegistry.AllIndexableContractPropertySources, this, nameof(AllIndexableContractPropertySources))).Collection;

		/// <inheritdoc />
		public IModelCollection<IContractPropertySource> AllPublicContractPropertySources =>
			(_allPublicContractPropertySources ??= Registry.Factory.CreateCollectionMember<WrapperProperties.Contracts.IContractPropertySource, IContractPropertySource>(Registry.PropertiesModelRegistry.ContractsPackageRegistry.AllPublicContractPropertySources, this, nameof(AllPublicContractPropertySources))).Collection;

		/// <inheritdoc />
		public ICompatibilityConditionForElement CreateCompatibilityCondition(ILinkDefinitionEnd linkDefinitionEnd, IElement element)
		{
			// The condition is always created transient. The link definition end and the element
			// are passed as their wrapper objects.
			var compatibilityConditionForElement = Registry.PropertiesModelRegistry
				.SearchPackageRegistry.CreateCompatibilityConditionForElement(
					linkDefinitionEnd.WrapperLinkDefinitionEnd,
					element.WrapperElement,
					Welletec.Polynom.Engine.Core.Entity.CoreObjectStorageType.Transient);
			// The wrapper condition is wrapped for the API.
			return Registry.Factory.CreateCompatibilityConditionForElement(compatibilityConditionForElement);
		}

		/// <inheritdoc />
		public ICompatibilityConditionForPropValue CreateCompatibilityCondition(ILinkDefinitionEnd linkDefinitionEnd)
		{
			// This overload takes no element, only the link definition end, again with transient
			// storage.
			var compatibilityConditionForPropValue = Registry.PropertiesModelRegistry
				.SearchPackageRegistry.CreateCompatibilityConditionForPropValue(
					linkDefinitionEnd.WrapperLinkDefinitionEnd,
					Welletec.Polynom.Engine.Core.Entity.CoreObjectStorageType.Transient);
			return Registry.Factory.CreateCompatibilityConditionForPropValue(compatibilityConditionForPropValue);
		}

		/// <inheritdoc />
		public IRestrictedList CreateRestrictedList(string name, string code = null)
		{
			// A null or empty code is replaced with a new random Guid string, so every restricted
			// list created here gets a code.
			if (string.IsNullOrEmpty(code))
				code = Guid.NewGuid().ToString();

			// The restricted list is created inside RestrictedListLogger.LogCreating with the
			// final name and code.
			var restrictedList = Registry.EventLoggersSource.RestrictedListLogger.LogCreating(() => Registry.PropertiesModelRegistry.RestrictedListPackageRegistry.CreateRestrictedList(name, code));
			return Registry.Factory.CreateRestrictedList(restrictedList);
		}

		/// <inheritdoc />
		public IModelCollection<IRestrictedList> AllRestrictedLists => (_restrictedList ??= Registry.Factory.CreateCollectionMember<WrapperProperties.RestrictedLists.IRestrictedList, IRestrictedList>(Registry.PropertiesModelRegistry.RestrictedListPackageRegistry.AllRestrictedLists, this, nameof(AllRestrictedLists))).Collection;

		/// <inheritdoc />
		public INotificationSystem NotificationSystem => Registry.Factory.CreateNotificationSystem(Registry.TicketsModelRegistry.PropertiesModelRegistry.NotificationSystem);

		/// <summary>
		/// Maps a requested API interface to the ObjectType used by the lookups above by testing it
		/// against a fixed list from top to bottom. The first match wins, so the order of the
		/// checks decides the result. IsAssignableFrom checks match the interface and every type
		/// assignable to it, while == checks match only that exact type.
		/// </summary>
		private static ObjectType GetObjectType(Type type)
		{
			// Because the IsAssignableFrom checks come first, a type assignable to several listed
			// interfaces is mapped by the earliest of them; a type assignable to both IElement and
			// IPropertyOwner gives Element, since the exact IPropertyOwner check comes much later.
			if (typeof(IDataPatch).IsAssignableFrom(type))
				return ObjectType.DataPatch;
			if (typeof(IUser).IsAssignableFrom(type))
				return ObjectType.User;
			if (typeof(IRole).IsAssignableFrom(type))
				return ObjectType.Role;
			if (typeof(IElement).IsAssignableFrom(type))
				return ObjectType.Element;
			if (typeof(IMeasureEntity).IsAssignableFrom(type))
				return ObjectType.MeasureEntity;
			if (typeof(IMeasureUnit).IsAssignableFrom(type))
				return ObjectType.MeasureUnit;
			// The typed property definitions are tested before IPropertyDefinition, so a type
			// assignable to IIntegerPropertyDefinition maps to IntegerPropertyDefinition before
			// the general check is reached.
			if (typeof(IIntegerPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.IntegerPropertyDefinition;
			if (typeof(IDoublePropertyDefinition).IsAssignableFrom(type))
				return ObjectType.DoublePropertyDefinition;
			if (typeof(IStringPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.StringPropertyDefinition;
			if (typeof(IBooleanPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.BooleanPropertyDefinition;
			if (typeof(IColorPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.ColorPropertyDefinition;
			if (typeof(IOpticPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.OpticPropertyDefinition;
			if (typeof(IImagePropertyDefinition).IsAssignableFrom(type))
				return ObjectType.ImagePropertyDefinition;
			if (typeof(IBinaryPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.BinaryPropertyDefinition;
			if (typeof(IRtfPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.RtfPropertyDefinition;
			if (typeof(IDateTimePropertyDefinition).IsAssignableFrom(type))
				return ObjectType.DateTimePropertyDefinition;
			if (typeof(IEnumPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.EnumPropertyDefinition;
			if (typeof(ISetPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.SetPropertyDefinition;
			if (typeof(IGuidPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.GuidPropertyDefinition;
			if (typeof(ITablePropertyDefinition).IsAssignableFrom(type))
				return ObjectType.TablePropertyDefinition;
			// General case for property definitions that matched none of the typed checks. Placed
			// above them, it would map every typed definition assignable to IPropertyDefinition to
			// the general kind.
			if (typeof(IPropertyDefinition).IsAssignableFrom(type))
				return ObjectType.PropertyDefinition;
			if (typeof(IPropDefGroup).IsAssignableFrom(type))
				return ObjectType.PropDefGroup;
			if (typeof(IPosition).IsAssignableFrom(type))
				return ObjectType.Position;
			if (typeof(IDepartment).IsAssignableFrom(type))
				return ObjectType.Department;
			// Property values follow the same rule: the typed value checks come before the general
			// IPropertyValue check.
			if (typeof(IIntegerPropertyValue).IsAssignableFrom(type))
				return ObjectType.IntegerPropertyValue;
			if (typeof(IDoublePropertyValue).IsAssignableFrom(type))
				return ObjectType.DoublePropertyValue;
			if (typeof(IStringPropertyValue).IsAssignableFrom(type))
				return ObjectType.StringPropertyValue;
			if (typeof(IBooleanPropertyValue).IsAssignableFrom(type))
				return ObjectType.BooleanPropertyValue;
			if (typeof(IColorPropertyValue).IsAssignableFrom(type))
				return ObjectType.ColorPropertyValue;
			if (typeof(IOpticPropertyValue).IsAssignableFrom(type))
				return ObjectType.OpticPropertyValue;
			if (typeof(IBinaryPropertyValue).IsAssignableFrom(type))
				return ObjectType.BinaryPropertyValue;
			if (typeof(IImagePropertyValue).IsAssignableFrom(type))
				return ObjectType.ImagePropertyValue;
			if (typeof(IRtfPropertyValue).IsAssignableFrom(type))
				return ObjectType.RtfPropertyValue;
			if (typeof(IEnumPropertyValue).IsAssignableFrom(type))
				return ObjectType.EnumPropertyValue;
			if (typeof(ISetPropertyValue).IsAssignableFrom(type))
				return ObjectType.SetPropertyValue;
			if (typeof(IDateTimePropertyValue).IsAssignableFrom(type))
				return ObjectType.DateTimePropertyValue;
			if (typeof(IGuidPropertyValue).IsAssignableFrom(type))
				return ObjectType.GuidPropertyValue;
			// General case for property values that matched none of the typed checks above.
			if (typeof(IPropertyValue).IsAssignableFrom(type))
				return ObjectType.PropertyValue;
			if (typeof(ILinkDefinitionEnd).IsAssignableFrom(type))
				return ObjectType.LinkDefinitionEnd;
			if (typeof(ILinkDefinition).IsAssignableFrom(type))
				return ObjectType.LinkDefinition;
			if (typeof(IConcept).IsAssignableFrom(type))
				return ObjectType.Concept;
			if (typeof(IGroup).IsAssignableFrom(type))
				return ObjectType.Group;
			if (typeof(ICatalog).IsAssignableFrom(type))
				return ObjectType.Catalog;
			if (typeof(IReference).IsAssignableFrom(type))
				return ObjectType.Reference;
			if (typeof(INestedContractPropertySourceWrapper).IsAssignableFrom(type))
				return ObjectType.NestedContractPropertySourceWrapper;
			if (typeof(ILink).IsAssignableFrom(type))
				return ObjectType.Link;
			if (typeof(ILinkInstance).IsAssignableFrom(type))
				return ObjectType.LinkInstance;
			if (typeof(ILinkDefGroup).IsAssignableFrom(type))
				return ObjectType.LinkDefGroup;
			if (typeof(ISimpleCondition).IsAssignableFrom(type))
				return ObjectType.SimpleCondition;
			if (typeof(IComplexCondition).IsAssignableFrom(type))
				return ObjectType.ComplexCondition;
			if (typeof(IPropertySource).IsAssignableFrom(type))
				return ObjectType.PropertySource;
			if (typeof(IConceptPropertySource).IsAssignableFrom(type))
				return ObjectType.ConceptPropertySource;
			if (typeof(IAppointedConcept).IsAssignableFrom(type))
				return ObjectType.AppointedConcept;
			if (typeof(IAppointedFormula).IsAssignableFrom(type))
				return ObjectType.AppointedFormula;
			if (typeof(ILinkInstance).IsAssignableFrom(type))
				return ObjectType.LinkInstance;
			if (typeof(IPropDefCatalog).IsAssignableFrom(type))
				return ObjectType.PropDefCatalog;
			if (typeof(IFormulaCatalog).IsAssignableFrom(type))
				return ObjectType.FormulaCatalog;
			if (typeof(ILinkDefCatalog).IsAssignableFrom(type))
				return ObjectType.LinkDefCatalog;
			if (typeof(IDocumentCatalog).IsAssignableFrom(type))
				return ObjectType.DocumentCatalog;
			if (typeof(IDocumentGroup).IsAssignableFrom(type))
				return ObjectType.DocumentGroup;
			if (typeof(IDocument).IsAssignableFrom(type))
				return ObjectType.Document;
			if (typeof(IFile).IsAssignableFrom(type))
				return ObjectType.File;
			if (typeof(IViewpoint).IsAssignableFrom(type))
				return ObjectType.Viewpoint;
			if (typeof(IViewpointGroup).IsAssignableFrom(type))
				return ObjectType.ViewpointGroup;
			if (typeof(IViewpointCatalog).IsAssignableFrom(type))
				return ObjectType.ViewpointCatalog;
			if (typeof(IStructureConceptRight).IsAssignableFrom(type))
				return ObjectType.StructureConceptRight;
			if (typeof(IStructureConceptSecurity).IsAssignableFrom(type))
				return ObjectType.StructureConceptSecurity;
			if (typeof(IGroupSecurity).IsAssignableFrom(type))
				return ObjectType.StructureSecurity;
			if (typeof(IStructureRight).IsAssignableFrom(type))
				return ObjectType.StructureRight;
			if (typeof(IReferenceSecurity).IsAssignableFrom(type))
				return ObjectType.ReferenceSecurity;
			if (typeof(IReferenceRight).IsAssignableFrom(type))
				return ObjectType.ReferenceRight;
			if (typeof(IFormulaGroup).IsAssignableFrom(type))
				return ObjectType.FormulaGroup;
			if (typeof(IFormula).IsAssignableFrom(type))
				return ObjectType.Formula;
			if (typeof(IFormulaParameter).IsAssignableFrom(type))
				return ObjectType.FormulaParameter;
			if (typeof(IEventLogRoot).IsAssignableFrom(type))
				return ObjectType.EventLogRoot;
			if (typeof(ISessionRecordsGroup).IsAssignableFrom(type))
				return ObjectType.SessionRecordsGroup;
			if (typeof(ITransactionRecordsGroup).IsAssignableFrom(type))
				return ObjectType.TransactionRecordsGroup;
			if (typeof(IEventRecord).IsAssignableFrom(type))
				return ObjectType.EventRecord;
			if (typeof(ITablePropertyValueColumn).IsAssignableFrom(type))
				return ObjectType.TablePropertyValueColumn;
			// From here on, exact-type checks are mixed in. These kinds are chosen only when the
			// type is exactly the listed interface, so an interface derived from IPermission does
			// not map to Permission.
			if (type == typeof(IPermission))
				return ObjectType.Permission;
			if (type == typeof(IPermissionItem))
				return ObjectType.PermissionItem;
			if (type == typeof(ISerialNumbers))
				return ObjectType.SerialNumbers;
			if (type == typeof(IUserOptions))
				return ObjectType.UserOptions;
			if (type == typeof(ITablePropertyDefinitionColumn))
				return ObjectType.TablePropertyDefinitionColumn;
			if (type == typeof(ITablePropertyDefinition))
				return ObjectType.TablePropertyDefinition;
			if (type == typeof(ITablePropertyRow))
				return ObjectType.TablePropertyRow;
			if (type == typeof(ITablePropertyValue))
				return ObjectType.TablePropertyValue;
			if (type == typeof(IFavoritesCatalog))
				return ObjectType.FavoritesCatalog;
			if (type == typeof(IFavoritesGroup))
				return ObjectType.FavoritesGroup;
			if (typeof(IElementFactory).IsAssignableFrom(type))
				return ObjectType.ElementFactory;
			if (type == typeof(IElementFactoryTable))
				return ObjectType.ElementFactoryTable;
			if (typeof(IElementFactoryTableRow).IsAssignableFrom(type))
				return ObjectType.ElementFactoryTableRow;
			if (typeof(IViewpointTableDefinition).IsAssignableFrom(type))
				return ObjectType.ViewpointTableDefinition;
			if (typeof(IViewpointFactoryTable).IsAssignableFrom(type))
				return ObjectType.ViewpointFactoryTable;
			if (typeof(IViewpointFactoryTableRow).IsAssignableFrom(type))
				return ObjectType.ViewpointFactoryTableRow;
			if (typeof(ITicketsManager).IsAssignableFrom(type))
				return ObjectType.TicketsManager;
			if (typeof(ITicket).IsAssignableFrom(type))
				return ObjectType.Ticket;
			if (typeof(ITicketMessage).IsAssignableFrom(type))
				return ObjectType.TicketMessage;
			if (typeof(IBusinessProcessCommand).IsAssignableFrom(type))
				return ObjectType.BusinessProcessCommand;
			if (typeof(IBusinessProcessDisplayItem).IsAssignableFrom(type))
				return ObjectType.BusinessProcessDisplayItem;
			if (type == typeof(IRestrictedList))
				return ObjectType.RestrictedList;
			if (type == typeof(IRestrictedListRole))
				return ObjectType.RestrictedListRole;
			if (typeof(INumerator).IsAssignableFrom(type))
				return ObjectType.Numerator;
			if (typeof(ITicketConceptAppointer).IsAssignableFrom(type))
				return ObjectType.TicketConceptAppointer;
			if (typeof(INotificationSystem).IsAssignableFrom(type))
				return ObjectType.NotificationSystem;
			if (typeof(IMailNotificationSystem).IsAssignableFrom(type))
				return ObjectType.MailNotificationSystem;
			if (typeof(ITicketsLog).IsAssignableFrom(type))
				return ObjectType.TicketsLog;
			if (typeof(ITicketsLogRecord).IsAssignableFrom(type))
				return ObjectType.TicketsLogRecord;
			// The exact checks from here on map base and marker interfaces to their own kinds.
			// Most of these kinds have an arm in the fallback switch of Get<T>(Guid), which is
			// used when no class id is found.
			if (type == typeof(IApplicableApiObject))
				return ObjectType.InterfaceApplicableApiObject;
			if (type == typeof(IBaseCatalog))
				return ObjectType.BaseCatalog;
			if (type == typeof(IBaseGroup))
				return ObjectType.BaseGroup;
			if (type == typeof(IConceptAppointer))
				return ObjectType.InterfaceConceptAppointer;
			if (type == typeof(IDocumentOwner))
				return ObjectType.InterfaceDocumentOwner;
			if (type == typeof(IFormulaAppointer))
				return ObjectType.InterfaceFormulaAppointer;
			if (type == typeof(ILinkScope))
				return ObjectType.InterfaceLinkScope;
			if (type == typeof(ILocateableApiObject))
				return ObjectType.InterfaceLocateableApiObject;
			if (type == typeof(IPropertyOwner))
				return ObjectType.InterfacePropertyOwner;
			if (type == typeof(ICatalogWithSecurity))
				return ObjectType.InterfaceCatalogWithSecurity;
			if (type == typeof(IContractPropertySource))
				return ObjectType.ContractPropertySource;
			if (type == typeof(IGroupWithSecurity))
				return ObjectType.InterfaceGroupWithSecurity;
			if (type == typeof(ISerialNumberOwner))
				return ObjectType.InterfaceSerialNumberOwner;
			if (type == typeof(IStructureItemWithSecurity))
				return ObjectType.InterfaceStructureItemWithSecurity;
			if (type == typeof(IAbleToHaveClassId))
				return ObjectType.InterfaceAbleToHaveClassId;
			if (type == typeof(IAbleToHaveUniqueId))
				return ObjectType.InterfaceAbleToHaveUniqueId;
			if (type == typeof(IAbleToBeRecent))
				return ObjectType.InterfaceAbleToBeRecent;
			if (type == typeof(IAbleToBeFavorite))
				return ObjectType.InterfaceAbleToBeFavorite;
			if (type == typeof(IStoredCondition))
				return ObjectType.StoredCondition;
			if (type == typeof(IAbleToHaveId))
				return ObjectType.InterfaceAbleToHaveId;
			if (type == typeof(IContract))
				return ObjectType.InterfaceContract;
			if (type == typeof(ITicketMessagesOwner))
				return ObjectType.InterfaceTicketMessagesOwner;
			if (type == typeof(IGroupPropertyOwner))
				return ObjectType.InterfaceGroupPropertyOwner;
			// IAbsoluteCodeableApiObject maps to its own kind, which GetByAbsoluteCode resolves by
			// trying a concept first and then a property definition.
			if (type == typeof(IAbsoluteCodeableApiObject))
				return ObjectType.InterfaceAbsoluteCodeableApiObject;
			// IApiObject itself, the most general request, maps to None instead of throwing.
			if (type == typeof(IApiObject))
				return ObjectType.None;
			// A type that passes none of the checks throws ArgumentOutOfRangeException. An API
			// interface that should be found by id or code needs an entry in this list.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Picks the registry whose absolute-code lookup fits the ObjectType and returns its raw
		/// result, which the caller wraps; kinds without a lookup give null.
		/// </summary>
		private object GetByAbsoluteCode(ObjectType objectType, string absoluteCode)
		{
			switch (objectType)
			{
				case ObjectType.Concept:
					return Registry.PropertiesModelRegistry.ConceptsPackageRegistry.GetConceptByAbsoluteCode(absoluteCode);
				case ObjectType.LinkDefinition:
					return Registry.PropertiesModelRegistry.LinksPackageRegistry.GetLinkDefinitionByAbsoluteCode(absoluteCode);
				// Every property definition kind shares one lookup in the property definitions
				// registry. A request for IStringPropertyDefinition therefore finds any property
				// definition with that absolute code, and the caller's as T conversion then
				// applies the type.
				case ObjectType.IntegerPropertyDefinition:
				case ObjectType.DoublePropertyDefinition:
				case ObjectType.StringPropertyDefinition:
				case ObjectType.BooleanPropertyDefinition:
				case ObjectType.ColorPropertyDefinition:
				case ObjectType.OpticPropertyDefinition:
				case ObjectType.ImagePropertyDefinition:
				case ObjectType.BinaryPropertyDefinition:
				case ObjectType.RtfPropertyDefinition:
				case ObjectType.DateTimePropertyDefinition:
				case ObjectType.EnumPropertyDefinition:
				case ObjectType.SetPropertyDefinition:
				case ObjectType.PropertyDefinition:
				case ObjectType.GuidPropertyDefinition:
				case ObjectType.EnumBoolPropertyDefinition:
				case ObjectType.EnumDoublePropertyDefinition:
				case ObjectType.EnumIntPropertyDefinition:
				case ObjectType.EnumStringPropertyDefinition:
				case ObjectType.TablePropertyDefinition:
					return Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.GetPropertyDefinitionByAbsoluteCode(absoluteCode);
				case ObjectType.LinkDefinitionEnd:
					return Registry.PropertiesModelRegistry.LinksPackageRegistry.GetLinkDefinitionEndByAbsoluteCode(absoluteCode);
				case ObjectType.ConceptPropertySource:
					return Registry.PropertiesModelRegistry.ConceptsPackageRegistry.GetConceptPropertySourceByAbsoluteCode(absoluteCode);
				// Contracts and the general absolute-codeable kind try a concept first. Only if no
				// concept has that absolute code is the property definition lookup tried, reached
				// by recursing with TablePropertyDefinition as one of its cases. When a concept
				// and a property definition share an absolute code, the concept is returned.
				case ObjectType.InterfaceContract:
				case ObjectType.InterfaceAbsoluteCodeableApiObject:
					return GetByAbsoluteCode(ObjectType.Concept, absoluteCode) ?? GetByAbsoluteCode(ObjectType.TablePropertyDefinition, absoluteCode);
				// Every other kind has no absolute-code lookup and gives null.
				default:
					return null;
			}
		}

		/// <summary>
		/// Same scheme for plain codes with a wider set: measure entities and units, positions,
		/// formulas and restricted lists also have code lookups. The combined contract case is
		/// absent, so InterfaceContract gives null here.
		/// </summary>
		private object GetApiObjectByCode(ObjectType objectType, string code)
		{
			switch (objectType)
			{
				case ObjectType.Concept:
					return Registry.PropertiesModelRegistry.ConceptsPackageRegistry.GetConceptByCode(code);
				case ObjectType.LinkDefinition:
					return Registry.PropertiesModelRegistry.LinksPackageRegistry.GetLinkDefinitionByCode(code);
				case ObjectType.LinkDefinitionEnd:
					return Registry.PropertiesModelRegistry.LinksPackageRegistry.GetLinkDefinitionEndByCode(code);
				case ObjectType.MeasureEntity:
					return Registry.PropertiesModelRegistry.MeasurementsModelRegistry.GetMeasureEntityByCode(code);
				case ObjectType.MeasureUnit:
					return Registry.PropertiesModelRegistry.MeasurementsModelRegistry.GetMeasureUnitByCode(code);
				// As in GetByAbsoluteCode, all property definition kinds share a single code
				// lookup, and the requested type is applied only by the caller's conversion.
				case ObjectType.IntegerPropertyDefinition:
				case ObjectType.DoublePropertyDefinition:
				case ObjectType.StringPropertyDefinition:
				case ObjectType.BooleanPropertyDefinition:
				case ObjectType.ColorPropertyDefinition:
				case ObjectType.OpticPropertyDefinition:
				case ObjectType.ImagePropertyDefinition:
				case ObjectType.BinaryPropertyDefinition:
				case ObjectType.RtfPropertyDefinition:
				case ObjectType.DateTimePropertyDefinition:
				case ObjectType.EnumPropertyDefinition:
				case ObjectType.SetPropertyDefinition:
				case ObjectType.PropertyDefinition:
				case ObjectType.GuidPropertyDefinition:
				case ObjectType.EnumBoolPropertyDefinition:
				case ObjectType.EnumDoublePropertyDefinition:
				case ObjectType.EnumIntPropertyDefinition:
				case ObjectType.EnumStringPropertyDefinition:
				case ObjectType.TablePropertyDefinition:
					return Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.GetPropertyDefinitionByCode(code);
				case ObjectType.Position:
					return Registry.PropertiesModelRegistry.SecurityModelRegistry.GetPositionByCode(code);
				case ObjectType.Formula:
					return Registry.PropertiesModelRegistry.FormulasPackageRegistry.GetFormulaByCode(code);
				case ObjectType.RestrictedList:
					return Registry.PropertiesModelRegistry.RestrictedListPackageRegistry.GetRestrictedListByCode(code);
				// Kinds without a code lookup give null, which GetByCode passes on to the factory.
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Collects the changes made within the operation and performs them, in the order they were
	/// added, when Run is called.
	/// </summary>
	internal class WideOperation : IWideOperation
	{
		/// <summary>
		/// Pending changes, kept in the order Add received them.
		/// </summary>
		private readonly List<Action> _changes = new List<Action>();

		/// <summary>
		/// Adds a change to be performed by Run.
		/// </summary>
		public void Add(Action change)
		{
			// Adding the same delegate twice stores it twice, so Run performs it twice.
			_changes.Add(change);
		}

		/// <summary>
		/// Each change is performed once; a second Run performs only what was added since.
		/// </summary>
		public void Run()
		{
			// The list is copied and emptied before any change runs. A change that calls Add
			// during Run therefore queues its action for the next Run instead of modifying the
			// list being iterated, which would throw InvalidOperationException.
			var changes = _changes.ToList();
			// Because the queue is already empty, an exception from one change stops the loop, and
			// the changes after it in the copy are not kept for a later Run.
			_changes.Clear();
			// Changes run one by one on the calling thread in insertion order: Add(a), Add(b),
			// Run() calls a and then b.
			foreach (var change in changes)
				change();
		}
	}
}
