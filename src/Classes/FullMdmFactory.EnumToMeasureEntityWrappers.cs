/*
 * Adapts objects from the wrapper model libraries into their FullMdm interface counterparts,
 * covering enumerations, event logs, favorites, formulas, links, groups, typed properties,
 * measurements, notifications and external authorizations. Every Create method follows one
 * pattern. It passes the incoming object and a constructor lambda to Ensure<T>, with T naming the
 * concrete FullMdm class, and returns what Ensure gives back as the matching Interfaces type. Each
 * constructed object receives the source object, this factory, and the _registry,
 * _subscriptionsManager and _objectIdMapper fields, so every object built here shares one set of
 * collaborators. The lambda runs only if Ensure invokes it, so Ensure decides whether a new object
 * is built for a given input.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	public partial class FullMdmFactory : Interfaces.IFullMdmFactory, Extensions.IWrappingFactory
	{
		#region IFullMdmFactory Members

		/// <summary>
		/// The parameter type is the imported wrapper interface, while the return type is the one
		/// under the Interfaces prefix. Callers pass in a wrapper-side object and get back its
		/// FullMdm-side counterpart.
		/// </summary>
		public Interfaces.IEnumDoublePropertyDefinition CreateEnumDoublePropertyDefinition(IEnumDoublePropertyDefinition wrapperEnumDoublePropertyDefinition)
		{
			// The type argument names the concrete FullMdm class. The constructor call sits in a
			// lambda, so building the object is left to Ensure: if Ensure returns without calling
			// the lambda, no new EnumDoublePropertyDefinition is created.
			return Ensure<EnumDoublePropertyDefinition>(wrapperEnumDoublePropertyDefinition,
				() => new EnumDoublePropertyDefinition(wrapperEnumDoublePropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Property values follow the same route as their definitions. A value and its definition
		/// are produced by separate calls, and each is handed the same registry, subscriptions
		/// manager and object id mapper held by this factory.
		/// </summary>
		public Interfaces.IEnumDoublePropertyValue CreateEnumDoublePropertyValue(IEnumDoublePropertyValue wrapperEnumDoublePropertyValue)
		{
			return Ensure<EnumDoublePropertyValue>(wrapperEnumDoublePropertyValue,
				() => new EnumDoublePropertyValue(wrapperEnumDoublePropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Enum items of the int, string and with-description kinds each get their own method and
		/// concrete class. The caller picks the method matching the interface it holds, and the
		/// compiler rejects any other input type.
		/// </summary>
		public Interfaces.IEnumIntItem CreateEnumIntItem(IEnumIntItem wrapperEnumIntItem)
		{
			return Ensure<EnumIntItem>(wrapperEnumIntItem,
				() => new EnumIntItem(wrapperEnumIntItem, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumIntPropertyDefinition CreateEnumIntPropertyDefinition(IEnumIntPropertyDefinition wrapperEnumIntPropertyDefinition)
		{
			return Ensure<EnumIntPropertyDefinition>(wrapperEnumIntPropertyDefinition,
				() => new EnumIntPropertyDefinition(wrapperEnumIntPropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumIntPropertyValue CreateEnumIntPropertyValue(IEnumIntPropertyValue wrapperEnumIntPropertyValue)
		{
			return Ensure<EnumIntPropertyValue>(wrapperEnumIntPropertyValue,
				() => new EnumIntPropertyValue(wrapperEnumIntPropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The untyped enum definition and its item type are wrapped through their own method pair,
		/// separate from the int, string and double variants. Each kind of enumeration therefore
		/// maps to its own concrete classes.
		/// </summary>
		public Interfaces.IEnumPropertyDefinition CreateEnumPropertyDefinition(IEnumPropertyDefinition wrapperEnumPropertyDefinition)
		{
			return Ensure<EnumPropertyDefinition>(wrapperEnumPropertyDefinition,
				() => new EnumPropertyDefinition(wrapperEnumPropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumPropertyDefinitionItem CreateEnumPropertyDefinitionItem(IEnumPropertyDefinitionItem wrapperEnumPropertyDefinitionItem)
		{
			return Ensure<EnumPropertyDefinitionItem>(wrapperEnumPropertyDefinitionItem,
				() => new EnumPropertyDefinitionItem(wrapperEnumPropertyDefinitionItem, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumPropertyValue CreateEnumPropertyValue(IEnumPropertyValue wrapperEnumPropertyValue)
		{
			return Ensure<EnumPropertyValue>(wrapperEnumPropertyValue,
				() => new EnumPropertyValue(wrapperEnumPropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumStringItem CreateEnumStringItem(IEnumStringItem wrapperEnumStringItem)
		{
			return Ensure<EnumStringItem>(wrapperEnumStringItem,
				() => new EnumStringItem(wrapperEnumStringItem, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumStringPropertyDefinition CreateEnumStringPropertyDefinition(IEnumStringPropertyDefinition wrapperEnumStringPropertyDefinition)
		{
			return Ensure<EnumStringPropertyDefinition>(wrapperEnumStringPropertyDefinition,
				() => new EnumStringPropertyDefinition(wrapperEnumStringPropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumStringPropertyValue CreateEnumStringPropertyValue(IEnumStringPropertyValue wrapperEnumStringPropertyValue)
		{
			return Ensure<EnumStringPropertyValue>(wrapperEnumStringPropertyValue,
				() => new EnumStringPropertyValue(wrapperEnumStringPropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEnumWithDescriptionItem CreateEnumWithDescriptionItem(IEnumWithDescriptionItem wrapperEnumWithDescriptionItem)
		{
			return Ensure<EnumWithDescriptionItem>(wrapperEnumWithDescriptionItem,
				() => new EnumWithDescriptionItem(wrapperEnumWithDescriptionItem, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Evaluation property info goes through the same Ensure call as the model objects. It
		/// receives the same five constructor arguments, including this factory as the second one.
		/// </summary>
		public Interfaces.IEvaluationPropertyInfo CreateEvaluationPropertyInfo(IEvaluationPropertyInfo wrapperEvaluationPropertyInfo)
		{
			return Ensure<EvaluationPropertyInfo>(wrapperEvaluationPropertyInfo,
				() => new EvaluationPropertyInfo(wrapperEvaluationPropertyInfo, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The event log root, tree and record are wrapped by three separate methods. Each call
		/// stands alone, so wrapping a root here does not itself produce a wrapped tree or record.
		/// </summary>
		public Interfaces.IEventLogRoot CreateEventLogRoot(IEventLogRoot wrapperEventLogRoot)
		{
			return Ensure<EventLogRoot>(wrapperEventLogRoot,
				() => new EventLogRoot(wrapperEventLogRoot, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The parameter type is spelled out with its full namespace because, inside this
		/// namespace, the bare name EventLogTree resolves to the FullMdm class constructed below.
		/// Names in the current namespace take precedence over imported ones, so without the
		/// qualification the method would accept its own output type.
		/// </summary>
		public Interfaces.IEventLogTree CreateEventLogTree(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView.EventLogTree wrapperEventLogTree)
		{
			// Here the unqualified EventLogTree, both as the type argument and in the lambda, is
			// the FullMdm class from the current namespace.
			return Ensure<EventLogTree>(wrapperEventLogTree,
				() => new EventLogTree(wrapperEventLogTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IEventRecord CreateEventRecord(IEventRecord wrapperEventRecord)
		{
			return Ensure<EventRecord>(wrapperEventRecord,
				() => new EventRecord(wrapperEventRecord, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// External authorization comes from the imported security model namespace, yet it is
		/// handled exactly like the property-model objects and receives the same registry and
		/// mapper.
		/// </summary>
		public Interfaces.IExternalAuthorization CreateExternalAuthorization(IExternalAuthorization wrapperExternalAuthorization)
		{
			return Ensure<ExternalAuthorization>(wrapperExternalAuthorization,
				() => new ExternalAuthorization(wrapperExternalAuthorization, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFavoritesCatalog CreateFavoritesCatalog(IFavoritesCatalog wrapperFavoritesCatalog)
		{
			return Ensure<FavoritesCatalog>(wrapperFavoritesCatalog,
				() => new FavoritesCatalog(wrapperFavoritesCatalog, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFavoritesGroup CreateFavoritesGroup(IFavoritesGroup wrapperFavoritesGroup)
		{
			return Ensure<FavoritesGroup>(wrapperFavoritesGroup,
				() => new FavoritesGroup(wrapperFavoritesGroup, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Like the other TreeView inputs, the favorites tree is taken as a concrete class with its
		/// full namespace rather than as an interface. The short name FavoritesTree here means the
		/// FullMdm class built by the lambda.
		/// </summary>
		public Interfaces.IFavoritesTree CreateFavoritesTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.FavoritesTree wrapperFavoritesTree)
		{
			return Ensure<FavoritesTree>(wrapperFavoritesTree,
				() => new FavoritesTree(wrapperFavoritesTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Inside this namespace the name File resolves to the FullMdm File class, so the lambda
		/// builds that wrapper and not a file system type. A using directive for another namespace
		/// would not change this, because names in the enclosing namespace win over imports.
		/// </summary>
		public Interfaces.IFile CreateFile(IFile wrapperFile)
		{
			return Ensure<File>(wrapperFile,
				() => new File(wrapperFile, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFormula CreateFormula(IFormula wrapperFormula)
		{
			return Ensure<Formula>(wrapperFormula,
				() => new Formula(wrapperFormula, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFormulaCatalog CreateFormulaCatalog(IFormulaCatalog wrapperFormulaCatalog)
		{
			return Ensure<FormulaCatalog>(wrapperFormulaCatalog,
				() => new FormulaCatalog(wrapperFormulaCatalog, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFormulaGroup CreateFormulaGroup(IFormulaGroup wrapperFormulaGroup)
		{
			return Ensure<FormulaGroup>(wrapperFormulaGroup,
				() => new FormulaGroup(wrapperFormulaGroup, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IFormulaParameter CreateFormulaParameter(IFormulaParameter wrapperFormulaParameter)
		{
			return Ensure<FormulaParameter>(wrapperFormulaParameter,
				() => new FormulaParameter(wrapperFormulaParameter, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The formula tree is qualified with the Formulas.TreeView namespace for the same reason
		/// as the other trees: the unqualified FormulaTree in the body is the FullMdm class.
		/// </summary>
		public Interfaces.IFormulaTree CreateFormulaTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.FormulaTree wrapperFormulaTree)
		{
			return Ensure<FormulaTree>(wrapperFormulaTree,
				() => new FormulaTree(wrapperFormulaTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Full meta information comes from the common meta-information namespace. Like every other
		/// object here, it receives this factory and the same _objectIdMapper instance shared with
		/// the property and link wrappers.
		/// </summary>
		public Interfaces.IFullMetaInformation CreateFullMetaInformation(IFullMetaInformation wrapperFullMetaInformation)
		{
			return Ensure<FullMetaInformation>(wrapperFullMetaInformation,
				() => new FullMetaInformation(wrapperFullMetaInformation, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IGroup CreateGroup(IGroup wrapperGroup)
		{
			return Ensure<Group>(wrapperGroup,
				() => new Group(wrapperGroup, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Group rights and group security are wrapped apart from the group itself. Each result
		/// comes from its own Ensure call with its own concrete type argument.
		/// </summary>
		public Interfaces.IGroupRight CreateGroupRight(IGroupRight wrapperGroupRight)
		{
			return Ensure<GroupRight>(wrapperGroupRight,
				() => new GroupRight(wrapperGroupRight, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IGroupSecurity CreateGroupSecurity(IGroupSecurity wrapperGroupSecurity)
		{
			return Ensure<GroupSecurity>(wrapperGroupSecurity,
				() => new GroupSecurity(wrapperGroupSecurity, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IGuidPropertyDefinition CreateGuidPropertyDefinition(IGuidPropertyDefinition wrapperGuidPropertyDefinition)
		{
			return Ensure<GuidPropertyDefinition>(wrapperGuidPropertyDefinition,
				() => new GuidPropertyDefinition(wrapperGuidPropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IGuidPropertyValue CreateGuidPropertyValue(IGuidPropertyValue wrapperGuidPropertyValue)
		{
			return Ensure<GuidPropertyValue>(wrapperGuidPropertyValue,
				() => new GuidPropertyValue(wrapperGuidPropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Hierarchical table settings come from the ownership table model rather than a tree view
		/// namespace. Its parameter is therefore an interface and needs no namespace qualification.
		/// </summary>
		public Interfaces.IHierarchicalTableSettings CreateHierarchicalTableSettings(IHierarchicalTableSettings wrapperHierarchicalTableSettings)
		{
			return Ensure<HierarchicalTableSettings>(wrapperHierarchicalTableSettings,
				() => new HierarchicalTableSettings(wrapperHierarchicalTableSettings, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IImagePropertyDefinition CreateImagePropertyDefinition(IImagePropertyDefinition wrapperImagePropertyDefinition)
		{
			return Ensure<ImagePropertyDefinition>(wrapperImagePropertyDefinition,
				() => new ImagePropertyDefinition(wrapperImagePropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IImagePropertyValue CreateImagePropertyValue(IImagePropertyValue wrapperImagePropertyValue)
		{
			return Ensure<ImagePropertyValue>(wrapperImagePropertyValue,
				() => new ImagePropertyValue(wrapperImagePropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IIntegerPropertyDefinition CreateIntegerPropertyDefinition(IIntegerPropertyDefinition wrapperIntegerPropertyDefinition)
		{
			return Ensure<IntegerPropertyDefinition>(wrapperIntegerPropertyDefinition,
				() => new IntegerPropertyDefinition(wrapperIntegerPropertyDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IIntegerPropertyValue CreateIntegerPropertyValue(IIntegerPropertyValue wrapperIntegerPropertyValue)
		{
			return Ensure<IntegerPropertyValue>(wrapperIntegerPropertyValue,
				() => new IntegerPropertyValue(wrapperIntegerPropertyValue, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.IJoinPointsCount CreateJoinPointsCount(IJoinPointsCount wrapperJoinPointsCount)
		{
			return Ensure<JoinPointsCount>(wrapperJoinPointsCount,
				() => new JoinPointsCount(wrapperJoinPointsCount, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILink CreateLink(ILink wrapperLink)
		{
			return Ensure<Link>(wrapperLink,
				() => new Link(wrapperLink, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The full Links.TreeView namespace keeps the parameter pointing at the imported type,
		/// while the unqualified LinkableEndsTree in the body means the FullMdm class.
		/// </summary>
		public Interfaces.ILinkableEndsTree CreateLinkableEndsTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkableEndsTree wrapperLinkableEndsTree)
		{
			return Ensure<LinkableEndsTree>(wrapperLinkableEndsTree,
				() => new LinkableEndsTree(wrapperLinkableEndsTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILinkDefCatalog CreateLinkDefCatalog(ILinkDefCatalog wrapperLinkDefCatalog)
		{
			return Ensure<LinkDefCatalog>(wrapperLinkDefCatalog,
				() => new LinkDefCatalog(wrapperLinkDefCatalog, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The link definition classification tree is the second Links.TreeView input. It uses the
		/// same qualification so the parameter and the constructed object refer to different
		/// classes that share one short name.
		/// </summary>
		public Interfaces.ILinkDefClassificationTree CreateLinkDefClassificationTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree wrapperLinkDefClassificationTree)
		{
			return Ensure<LinkDefClassificationTree>(wrapperLinkDefClassificationTree,
				() => new LinkDefClassificationTree(wrapperLinkDefClassificationTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILinkDefGroup CreateLinkDefGroup(ILinkDefGroup wrapperLinkDefGroup)
		{
			return Ensure<LinkDefGroup>(wrapperLinkDefGroup,
				() => new LinkDefGroup(wrapperLinkDefGroup, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Link definitions, their ends, groups, catalog and instances each map one input interface
		/// to one concrete class, keeping the mapping one-to-one across the link model.
		/// </summary>
		public Interfaces.ILinkDefinition CreateLinkDefinition(ILinkDefinition wrapperLinkDefinition)
		{
			return Ensure<LinkDefinition>(wrapperLinkDefinition,
				() => new LinkDefinition(wrapperLinkDefinition, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILinkDefinitionEnd CreateLinkDefinitionEnd(ILinkDefinitionEnd wrapperLinkDefinitionEnd)
		{
			return Ensure<LinkDefinitionEnd>(wrapperLinkDefinitionEnd,
				() => new LinkDefinitionEnd(wrapperLinkDefinitionEnd, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILinkedPropertyInfo CreateLinkedPropertyInfo(ILinkedPropertyInfo wrapperLinkedPropertyInfo)
		{
			return Ensure<LinkedPropertyInfo>(wrapperLinkedPropertyInfo,
				() => new LinkedPropertyInfo(wrapperLinkedPropertyInfo, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		public Interfaces.ILinkInstance CreateLinkInstance(ILinkInstance wrapperLinkInstance)
		{
			return Ensure<LinkInstance>(wrapperLinkInstance,
				() => new LinkInstance(wrapperLinkInstance, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The mail notification system is imported from the notifications model. It is wrapped
		/// with the same five constructor arguments, so it shares the subscriptions manager with
		/// all the other wrappers.
		/// </summary>
		public Interfaces.IMailNotificationSystem CreateMailNotificationSystem(IMailNotificationSystem wrapperMailNotificationSystem)
		{
			return Ensure<MailNotificationSystem>(wrapperMailNotificationSystem,
				() => new MailNotificationSystem(wrapperMailNotificationSystem, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// The measure classification tree is qualified with the Measurements MeasureTreeView
		/// namespace. It is the one TreeView input here that comes from the measurements library
		/// rather than the properties or event log libraries.
		/// </summary>
		public Interfaces.IMeasureClassificationTree CreateMeasureClassificationTree(Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.MeasureClassificationTree wrapperMeasureClassificationTree)
		{
			return Ensure<MeasureClassificationTree>(wrapperMeasureClassificationTree,
				() => new MeasureClassificationTree(wrapperMeasureClassificationTree, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}

		/// <summary>
		/// Unlike the measure tree, the measure entity is taken as an interface, so its parameter
		/// needs no full namespace. The FullMdm MeasureEntity is still named explicitly as the type
		/// argument.
		/// </summary>
		public Interfaces.IMeasureEntity CreateMeasureEntity(IMeasureEntity wrapperMeasureEntity)
		{
			return Ensure<MeasureEntity>(wrapperMeasureEntity,
				() => new MeasureEntity(wrapperMeasureEntity, this, _registry, this._subscriptionsManager, this._objectIdMapper));
		}
		#endregion
	}
}
