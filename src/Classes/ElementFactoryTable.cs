/*
 * Wraps an inner element-factory-table model object and exposes it through the API interfaces.
 * Each member forwards to that one inner object, reached through several interface-typed views,
 * and turns any inner object it returns into an API object through the factory or
 * Registry.Factory. Collections are built on first read and cached in fields, so later reads reuse
 * the same collection member. Adding or removing appointed concepts, creating rows and deleting
 * are passed as callbacks to event loggers taken from Registry.EventLoggersSource. The constructor
 * sets up the property subscription and the Identifier.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class ElementFactoryTable : ApiObject,
	IElementFactoryTable
{
	/// <summary>
	/// Turns inner model objects into API objects for properties, collections and lookups.
	/// </summary>
	private readonly IFullMdmFactory _factory;
	/// <summary>
	/// This field and the collection fields below it stay null until their property is first read.
	/// After that the cached member is reused, so its Collection is built once per instance.
	/// </summary>
	private ICollectionWrappingMember<IElementFactoryTableRow> _elementFactoryTableRowsMember;
	private ICollectionWrappingMember<IContractPropertySource> _coreContractPropertySourcesMember;
	private ICollectionWrappingMember<IContract> _coreContractsMember;
	private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
	private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
	private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
	private ICollectionWrappingMember<IConcept> _conceptsMember;
	private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;
	private ICollectionWrappingMember<IUser> _usersWithOwnTableSettingsMember;

	public ElementFactoryTable(Properties.Extensions.Model.ElementFactories.IElementFactoryTable wrapperElementFactoryTable, IFullMdmFactory factory, IFullMdmRegistry registry, Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
		: base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperElementFactoryTable = wrapperElementFactoryTable;
		_factory = factory;

		// This call reads the WrapperElementFactoryTable property, so the assignment above must
		// come first. Otherwise it would subscribe to null.
		MainPropertySubscriber.SubscribeTo(
			WrapperElementFactoryTable,
			new(SubscriptionPriority.Medium),
			SubscriptionMode.OnlyNotificators);

		// nameof gives "ElementFactoryTable", and TryParse maps it back to that ObjectType member.
		// The identifier pairs that type with the inner object's ObjectId.
		if (Enum.TryParse(nameof(Enums.ObjectType.ElementFactoryTable), out Enums.ObjectType objectType))
		{
			this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperElementFactoryTable.ObjectId);
		}
	}

	//===========================================================================================
	//================================    Met>a стурктуры    ====================================
	//===========================================================================================

	#region Meta

	[MetaMemberType(MemberTypes.Role)]
	public IElementFactory ElementFactory
		=> _factory.Create(WrapperElementFactoryTable.ElementFactory) as IElementFactory;
	/// <summary>
	/// On first read, ??= stores the member built from the inner rows, with this object as owner
	/// and the property name as label. Every later read returns the Collection of that stored
	/// member.
	/// </summary>
	public IModelCollection<IElementFactoryTableRow> ElementFactoryTableRows
		=> (_elementFactoryTableRowsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.ElementFactories.IElementFactoryTableRow, IElementFactoryTableRow>(WrapperElementFactoryTable.ElementFactoryTableRows, this, nameof(ElementFactoryTableRows))).Collection;
	public IModelCollection<IContractPropertySource> CoreContractPropertySources
		=> (_coreContractPropertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Contracts.IContractPropertySource, IContractPropertySource>(WrapperElementFactoryTable.CoreContractPropertySources, this, nameof(CoreContractPropertySources))).Collection;
	public IModelCollection<IContract> CoreContracts
		=> (_coreContractsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperElementFactoryTable.CoreContracts, this, nameof(CoreContracts))).Collection;
	/// <summary>
	/// These collections are read through WrapperConceptAppointer. That property returns the same
	/// inner instance as WrapperElementFactoryTable, viewed as a concept appointer.
	/// </summary>
	public IModelCollection<IAppointedConcept> AppointedConcepts
		=> (_appointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperConceptAppointer.AppointedConcepts, this, nameof(AppointedConcepts))).Collection;
	public IModelCollection<IAppointedConcept> AllAppointedConcepts
		=> (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperConceptAppointer.AllAppointedConcepts, this, nameof(AllAppointedConcepts))).Collection;
	public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts
		=> (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperConceptAppointer.EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts))).Collection;
	public IModelCollection<IConcept> Concepts
		=> (_conceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperConceptAppointer.Concepts, this, nameof(Concepts))).Collection;

	/// <summary>
	/// If the factory result is not an IConceptAppointer, the `as` cast yields null instead of
	/// throwing.
	/// </summary>
	public IConceptAppointer SuperAppointer
		=> _factory.Create(WrapperConceptAppointer.SuperAppointer) as IConceptAppointer;

	public IModelCollection<IConceptAppointer> SubAppointers
		=> (_subAppointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(WrapperConceptAppointer.SubAppointers, this, nameof(SubAppointers))).Collection;

	/// <summary>
	/// Both the getter and setter go straight to the inner appointer, so this object stores no
	/// state of its own.
	/// </summary>
	public bool IsReverseOrder
	{
		get => WrapperConceptAppointer.IsReverseOrder;
		set => WrapperConceptAppointer.IsReverseOrder = value;
	}

	public string Name
	{
		get => WrapperElementFactoryTable.Name;
		set => WrapperElementFactoryTable.Name = value;
	}

	/// <summary>
	/// Name and Prefix read and write the inner table directly.
	/// </summary>
	[MetaMemberType(MemberTypes.Attribute)]
	public string Prefix
	{
		get => WrapperElementFactoryTable.Prefix;
		set => WrapperElementFactoryTable.Prefix = value;
	}

	/// <summary>
	/// Read-only here, because the code view exposes only a getter.
	/// </summary>
	public string AbsoluteCode
		=> WrapperAbsoluteCodeableApiObject.AbsoluteCode;

	public Guid Id
		=> WrapperAbleToHaveId.Id;

	/// <summary>
	/// A new API object is requested from the factory on each read, unlike the cached collections.
	/// </summary>
	public IHierarchicalTableSettings TableSettings
		=> _factory.Create(WrapperStructureItemWithTableSettings.TableSettings) as IHierarchicalTableSettings;

	/// <summary>
	/// Reads and writes the inner flag for the current user.
	/// </summary>
	public bool TableSettingsAreOverriddenForCurrentUser
	{
		get => WrapperStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser;
		set => WrapperStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser = value;
	}

	public IUserTableSettings TableSettingsForCurrentUser
		=> _factory.Create(WrapperStructureItemWithTableSettings.TableSettingsForCurrentUser) as IUserTableSettings;

	public IModelCollection<IUser> UsersWithOwnTableSettings
		=> (_usersWithOwnTableSettingsMember ??= _factory.CreateCollectionMember<Security.Extensions.Model.IUser, IUser>(WrapperElementFactoryTable.UsersWithOwnTableSettings, this, nameof(UsersWithOwnTableSettings))).Collection;

	#endregion

	#region Wrapper

	/// <summary>
	/// Set only in the constructor. Every Wrapper* view below returns this same reference typed as
	/// another interface.
	/// </summary>
	public Properties.Extensions.Model.ElementFactories.IElementFactoryTable WrapperElementFactoryTable { get; }
	public Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer
		=> WrapperElementFactoryTable;
	public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId
		=> WrapperElementFactoryTable;
	public Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
		=> WrapperElementFactoryTable;
	public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName
		=> WrapperElementFactoryTable;
	public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName
		=> WrapperElementFactoryTable;
	public Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject
		=> WrapperElementFactoryTable;
	public Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope
		=> WrapperElementFactoryTable;
	public Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings
		=> WrapperElementFactoryTable;
	/// <summary>
	/// The inner storage type is converted to the API enum on each read.
	/// </summary>
	public override Enums.ObjectStorageType WrapperStorageType
		=> WrapperElementFactoryTable.StorageType.ToObjectStorageType();
	public override bool WrapperWriteAccess
		=> WrapperElementFactoryTable.WriteAccess;

	/// <summary>
	/// A null propertyOwner is passed on as null through ?. instead of throwing here.
	/// </summary>
	public bool Contains(IPropertyOwner propertyOwner)
		=> WrapperElementFactoryTable.Contains(propertyOwner?.WrapperPropertyOwner);
	/// <summary>
	/// A null concept becomes a null inner argument. The factory result is cast with `as`, so a
	/// mismatched type gives null.
	/// </summary>
	public IAppointedConcept GetAppointedConcept(IConcept concept)
	{
		var appointedConcept = WrapperConceptAppointer.GetAppointedConcept(concept?.WrapperConcept);

		return _factory.Create(appointedConcept) as IAppointedConcept;
	}
	public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
	{
		var overlappedAppointedConcept = WrapperConceptAppointer.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);

		return _factory.Create(overlappedAppointedConcept) as IOverlappedAppointedConcept;
	}

	/// <summary>
	/// A null cps is forwarded as null to the inner call.
	/// </summary>
	[MetaOperationOptions(OperationOptions.Unsafe)]
	public void AddCoreContractPropertySource(IContractPropertySource cps)
		=> WrapperElementFactoryTable.AddCoreContractPropertySource(cps?.WrapperContractPropertySource);

	[MetaOperationOptions(OperationOptions.Unsafe)]
	public void RemoveCoreContractPropertySource(IContractPropertySource cps)
		=> WrapperElementFactoryTable.RemoveCoreContractPropertySource(cps?.WrapperContractPropertySource);

	/// <summary>
	/// Returns false when the inner reference is null, and otherwise the inner IsAlive value.
	/// </summary>
	public override bool WrapperIsAlive()
		=> WrapperElementFactoryTable?.IsAlive ?? false;
	/// <summary>
	/// The base class runs its part first, and then the inner object is signed.
	/// </summary>
	public override void WrapperSignAllDerived()
	{
		base.WrapperSignAllDerived();

		WrapperElementFactoryTable?.SignAllDerived();
	}

	/// <summary>
	/// Returns a delegate rather than the rows themselves, so the rows are read whenever the
	/// delegate is called. CreateTableAsync relies on this.
	/// </summary>
	public Func<IModelCollection<Common.Extensions.Model.IModelObject>> WrapperItems
		=> () => WrapperElementFactoryTable.ElementFactoryTableRows;

	#endregion

	private Api.Service.Internal.EventLog.ConceptAppointerLogger ConceptAppointerLogger
		=> Registry.EventLoggersSource.ConceptAppointerLogger;

	/// <summary>
	/// appointedConcept starts as null and is assigned only inside the callback. If the logger does
	/// not run the callback, null reaches CreateAppointedConcept. A null concept throws at
	/// concept.WrapperConcept, since no ?. is used.
	/// </summary>
	public IAppointedConcept AddAppointedConcept(IConcept concept)
	{
		Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null!;

		ConceptAppointerLogger.LogAddAppointedConcept(() =>
		{
			appointedConcept = this.WrapperConceptAppointer.AddConcept(concept.WrapperConcept);
		}, this.WrapperConceptAppointer, concept.WrapperConcept);

		return Registry.Factory.CreateAppointedConcept(appointedConcept);
	}
	/// <summary>
	/// Returns whatever the logger returns for the wrapped RemoveConcept call. Like
	/// AddAppointedConcept, it dereferences concept without ?..
	/// </summary>
	public bool RemoveAppointedConcept(IConcept concept)
		=> ConceptAppointerLogger.LogRemoveAppointedConcept(()
			=> this.WrapperConceptAppointer.RemoveConcept(concept.WrapperConcept),
		this.WrapperConceptAppointer, concept.WrapperConcept);

	/// <summary>
	/// Uses GetRoleUser on the table-settings view and converts the result through
	/// Registry.Factory, not _factory.
	/// </summary>
	public IUserTableSettings GetTableSettingsForUser(IUser user)
	{
		var userTableSettings = WrapperStructureItemWithTableSettings.GetRoleUser(user.WrapperUser);

		return Registry.Factory.CreateUserTableSettings(userTableSettings);
	}
	/// <summary>
	/// Differs from GetTableSettingsForUser only in calling EnsureRoleUser instead of GetRoleUser.
	/// </summary>
	public IUserTableSettings CreateTableSettingsForUser(IUser user)
	{
		var userTableSettings = WrapperStructureItemWithTableSettings.EnsureRoleUser(user.WrapperUser);

		return Registry.Factory.CreateUserTableSettings(userTableSettings);
	}
	/// <summary>
	/// LogCreating receives the creation as a callback along with the inner table. Its result is
	/// then converted, and the `as` cast gives null on a type mismatch.
	/// </summary>
	public IElementFactoryTableRow CreateElementFactoryTableRow()
	{
		var elementFactoryTableRow = Registry.EventLoggersSource.ElementFactoryTableRowLogger.LogCreating(() =>
			WrapperElementFactoryTable.CreateElementFactoryTableRow(), WrapperElementFactoryTable);

		return _factory.Create(elementFactoryTableRow) as IElementFactoryTableRow;
	}

	/// <summary>
	/// Hands over the appointer view and the WrapperItems delegate, so the rows are read when that
	/// delegate is called.
	/// </summary>
	public IAsyncOperation<ITable> CreateTableAsync()
		=> Registry.AsyncOperationRegistry.CreateTableAsyncOperation(WrapperConceptAppointer, WrapperItems);

	/// <summary>
	/// Both enumeration helpers pass the inner table to PropertyOwnerScopeRegistry, which does the
	/// work for type T.
	/// </summary>
	public IEnumerable<T> GetEnumerable<T>()
		where T : class, IPropertyOwner
		=> Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperElementFactoryTable);

	public IModelCollection<T> ToCollection<T>()
		where T : class, IPropertyOwner
		=> Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperElementFactoryTable);


	/// <summary>
	/// Passes this API object, not the inner one, to the registry.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false)
		where T : class, IPropertyOwner
		=> Registry.GetPropertyOwnerScopeItems<T>(this, simplify);

	/// <summary>
	/// The scope argument is dereferenced without ?., so null throws. The result uses a hard cast,
	/// which throws InvalidCastException where the `as` casts elsewhere would give null.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

	/// <summary>
	/// The API options are converted by EnumConverter.FromLinkedWithOptions before they reach the
	/// inner LinkedWith.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

	/// <summary>
	/// Deletion goes through the IDeleteable view, inside a logger callback that also receives the
	/// inner table.
	/// </summary>
	public void Delete()
	{
		Registry.EventLoggersSource.ElementFactoryTableLogger.LogDeleting(() =>
		{
			WrapperDeleteableApiObject.Delete();
		}, this.WrapperElementFactoryTable);
	}
}
