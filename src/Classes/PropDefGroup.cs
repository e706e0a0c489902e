/*
 * Adapts one property-definition group from the properties wrapper layer into the full-MDM API
 * model. Calls are forwarded to the wrapped group or to the property definitions package registry,
 * and results are rewrapped through Registry.Factory. A typed creation method such as
 * CreateIntegerPropertyDefinition calls PropertyDefinitionLogger.LogCreating with a lambda. That
 * lambda calls the shared CreatePropertyDefinition switch, and the returned wrapper definition is
 * cast and handed to the factory. Group creation, moving and deletion run the same way through the
 * group logger set in the constructor. Child collections are built lazily and cached, while the
 * parent group, logger and registry are looked up again on every read.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Engine.Core.Helpers;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

    /// <summary>
    /// Exposes one wrapped property-definition group as an IPropDefGroup. WrapperPropDefGroup is
    /// the only wrapped object, and every Wrapper* interface property below returns that same
    /// instance under a different interface type.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class PropDefGroup : BaseGroup, IPropDefGroup
    {
        /// <summary>
        /// Factory kept from the constructor for building the child collection members and the
        /// parent wrapper. The creation methods further down use Registry.Factory instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Null until PropDefGroups is first read. After that the same member, and so the same
        /// collection object, is returned on every read.
        /// </summary>
        private ICollectionWrappingMember<IPropDefGroup> _propDefGroupsMember;
        /// <summary>
        /// Null until PropertyDefinitions is first read, then reused for the life of this object,
        /// like the field above.
        /// </summary>
        private ICollectionWrappingMember<IPropertyDefinition> _propertyDefinitionsMember;

        /// <summary>
        /// The ??= assignment builds the collection member only on the first read. It binds the
        /// member to the wrapped group's PropDefGroups, with this object as owner and the property
        /// name as its label. Later reads return the cached member's Collection.
        /// </summary>
        public IModelCollection<IPropDefGroup> PropDefGroups => (_propDefGroupsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup, IPropDefGroup>( WrapperPropDefGroup.PropDefGroups, this, nameof(PropDefGroups))).Collection;

		/// <summary>
		/// Not cached: each read asks the factory to wrap the wrapped group's current ParentGroup.
		/// The as cast yields null when the factory result is not an IPropDefGroup.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
        public IPropDefGroup ParentGroup => _factory.Create(WrapperPropDefGroup.ParentGroup) as IPropDefGroup;
        
        /// <summary>
        /// Same lazy, cached pattern as PropDefGroups, here over the wrapped group's property
        /// definitions.
        /// </summary>
        public IModelCollection<IPropertyDefinition> PropertyDefinitions => (_propertyDefinitionsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition, IPropertyDefinition>( WrapperPropDefGroup.PropertyDefinitions, this, nameof(PropertyDefinitions))).Collection;

        /// <inheritdoc cref="IApiObject.WrapperObject" />
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup WrapperPropDefGroup { get; }

        /// <summary>
        /// This property and the Wrapper* properties after it all return WrapperPropDefGroup
        /// itself, typed as the interface each consumer expects, so every view reads the same
        /// object.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => WrapperPropDefGroup;


        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperPropDefGroup;
        

        /// <summary>
        /// The owner views let this group serve as a destination for other groups: MoveTo and
        /// CanMoveTo read WrapperPropDefGroupOwner from the destination they are given.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroupOwner WrapperPropDefGroupOwner => WrapperPropDefGroup;
        

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperPropDefGroup;
		
        /// <inheritdoc />
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperPropDefGroup.StorageType.ToObjectStorageType();

        /// <inheritdoc />
        public override bool WrapperWriteAccess => WrapperPropDefGroup.WriteAccess;

        /// <inheritdoc />
        public override bool WrapperIsAlive()
        {
            // Reports false rather than throwing when the wrapped group does not implement
            // IAbleToDie.
            return (WrapperPropDefGroup as IAbleToDie)?.IsAlive ?? false;
        }

        /// <inheritdoc />
        public override void WrapperSignAllDerived()
        {
            // The base class is signed first, then the wrapped group if it is an IModelObject. A
            // wrapped group of any other type is skipped without error.
            base.WrapperSignAllDerived();
            (WrapperPropDefGroup as IModelObject)?.SignAllDerived();
        }

        /// <summary>
        /// Re-read from Registry on every access rather than stored, so property-definition
        /// creation logs through whatever logger the registry holds at call time.
        /// </summary>
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;
        /// <summary>
        /// The registry that actually builds property definitions in CreatePropertyDefinition. It
        /// is also resolved through Registry on each use.
        /// </summary>
        private IPropertyDefinitionsPackageRegistry PropertyDefinitionsPackageRegistry => Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="wrapperPropDefGroup">Обертка группы определений свойства.</param>
        /// <param name="factory"><inheritdoc cref="IFactoryMemberHolder.Factory" /></param>
        /// <param name="registry"><inheritdoc cref="IRegistryMemberHolder.Registry" /></param>
        /// <param name="subscriptionsManager"><inheritdoc cref="ISubscriptionsManager" /></param>
        /// <param name="objectIdMapper"><inheritdoc cref="IObjectIdMapper" /></param>
        public PropDefGroup(Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefGroup wrapperPropDefGroup, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperPropDefGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Group-level logger used by CreatePropDefGroup, MoveTo and Delete. Property
            // definitions are logged through PropertyDefinitionLogger instead.
            Logger = Registry.EventLoggersSource.PropDefGroupLogger;

            // Must be assigned before the subscription and identifier steps below, because both of
            // them read WrapperPropDefGroup.
            WrapperPropDefGroup = wrapperPropDefGroup;
            // Stored here because PropDefGroups, PropertyDefinitions and ParentGroup build their
            // values through this field.
            _factory = factory;
            // Registers the wrapped group with the main property subscriber at AfterImmediately
            // priority, once per wrapper instance.
            MainPropertySubscriber.SubscribeTo(WrapperPropDefGroup, new SubscriptionInfo(SubscriptionPriority.AfterImmediately), SubscriptionMode.None);

			// The identifier's object type is looked up by its name. If the ObjectType enum had no
			// member named PropDefGroup, TryParse would return false and Identifier would not be
			// assigned here.
			if (Enum.TryParse("PropDefGroup", out Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType res))
			{
				// The identifier pairs the parsed object type with the wrapped group's ObjectId.
				Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(res, WrapperPropDefGroup.ObjectId);
			}
		}
		#region Методы

        /// <summary>
        /// Создать определение свойства для группы.
        /// </summary>
        /// <param name="type">Тип свойства.</param>
        /// <param name="name">Имя.</param>
        /// <param name="code">Код.</param>
        /// <param name="description">Описание.</param>
        /// <param name="id">Глобальный идентификатор.</param>
        /// <param name="storageType">Тип хранения.</param>
        /// <param name="items">Элементы для группы(для создания определения свойства типа  <see cref="PropertyDefinitionType" /></param>
        /// <param name="measureEntity">Единица измерения для определения свойства типа <see cref="PropertyDefinitionType.Double" />
        ///  </param>
        /// <returns>Определение свойства.</returns>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition CreatePropertyDefinition(PropertyDefinitionType type, string name, string code = null, string description = null,
            Guid? id = null, Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent, IEnumerable<string> items = null,
            IMeasureEntity measureEntity = null)
        {
            // Stays null if type matches none of the cases below, and the method then returns
            // null.
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition propertyDefinition = null;
            // Each case picks the registry call for its type. The id-taking overload is used when
            // id.HasId() is true, and the id-less overload otherwise. Types without a dedicated
            // registry method go through the generic CreatePropertyDefinition and are cast to
            // their specific interface. That cast throws InvalidCastException if the registry
            // returns another type.
            switch (type)
            {
                case PropertyDefinitionType.Binary:
                    // Binary goes through the generic registry method with
                    // PropertyDefinitionType.Binary, creating the definition inside
                    // WrapperPropDefGroup with the given name and code.
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.Binary, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.Binary, name, code);
                    break;
                case PropertyDefinitionType.Boolean:
                    // Boolean has its own registry method, so no cast is needed.
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreatePropDefBoolean(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreatePropDefBoolean(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.Color:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.Color, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.Color, name, code);
                    break;
                case PropertyDefinitionType.DateTime:
                    // DateTime, Image, Integer, Rtf, String and Table also have dedicated registry
                    // methods whose results are assigned without a cast.
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreateDateTimePropertyDefinition(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreateDateTimePropertyDefinition(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.Enum:
                    {
                        // The Enum definition is created first with no items. Items are added to
                        // the returned definition afterwards.
                        propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreateEnumPropertyDefinition(id.Value, WrapperPropDefGroup, name, code) :
                            PropertyDefinitionsPackageRegistry.CreateEnumPropertyDefinition(WrapperPropDefGroup, name, code);
                        // Enum and Set definitions both expose AddItem through
                        // ISimpleRowPropertyDefinition. This cast runs even when items is null, so
                        // the registry result must implement that interface every time.
                        var enumDef = (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinition)propertyDefinition;
                        // A null items sequence leaves the definition with no items, and an empty
                        // sequence has the same effect.
                        if (items != null)
                        {
                            // Distinct drops repeated strings before AddItem is called and keeps
                            // first-occurrence order. For example, items a, b, a adds a and then
                            // b. Comparison is ordinal and case-sensitive, so A and a would both
                            // be added.
                            foreach (var item in items.Distinct())
                            {
                                enumDef.AddItem(item);
                            }
                        }
                        // Leaves the block; the description step after the switch still applies to
                        // the new enum definition.
                        break;
                    }
                case PropertyDefinitionType.Set:
                    {
                        // Set uses the generic registry method and is cast to
                        // ISetPropertyDefinition. It is then handled as a simple row definition,
                        // just like Enum.
                        propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.Set, name, code) :
                            (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.Set, name, code);
                        var setDef = (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinition)propertyDefinition;
                        if (items != null)
                        {
                            // Same duplicate filtering as in the Enum case, so repeated item
                            // strings reach AddItem only once.
                            foreach (var item in items.Distinct())
                            {
                                setDef.AddItem(item);
                            }
                        }
                        break;
                    }
                case PropertyDefinitionType.Guid:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.Guid, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.Guid, name, code);
                    break;
                case PropertyDefinitionType.Image:
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreatePropDefImage(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreatePropDefImage(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.Integer:
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreatePropDefInteger(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreatePropDefInteger(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.Optic:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.Optic, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.Optic, name, code);
                    break;
                case PropertyDefinitionType.Rtf:
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreatePropDefRtf(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreatePropDefRtf(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.String:
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreateStringPropertyDefinition(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreateStringPropertyDefinition(WrapperPropDefGroup, name, code);
                    break;
                case PropertyDefinitionType.Double:
                    // Only the Double case uses measureEntity. The API measure entity is unwrapped
                    // to its WrapperMeasureEntity, or null is passed when none was given. In these
                    // overloads code comes after the measure entity.
                    propertyDefinition = id.HasId()
                        ? PropertyDefinitionsPackageRegistry.CreatePropDefDouble(id.Value, WrapperPropDefGroup, name,
                            measureEntity != null ? measureEntity.WrapperMeasureEntity : null, code)
                        : PropertyDefinitionsPackageRegistry.CreatePropDefDouble(WrapperPropDefGroup, name,
                            measureEntity != null ? measureEntity.WrapperMeasureEntity : null, code);
                    break;
                case PropertyDefinitionType.EnumBool:
                    // EnumBool, EnumDouble, EnumInt and EnumString all go through the generic
                    // registry method with their own type value and are cast to their matching
                    // interface. Unlike Enum and Set, no items are added to them.
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.EnumBool, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.EnumBool, name, code);
                    break;
                case PropertyDefinitionType.EnumDouble:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.EnumDouble, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.EnumDouble, name, code);
                    break;
                case PropertyDefinitionType.EnumInt:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.EnumInt, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.EnumInt, name, code);
                    break;
                case PropertyDefinitionType.EnumString:
                    propertyDefinition = id.HasId() ? (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(id.Value, WrapperPropDefGroup, PropertyDefinitionType.EnumString, name, code) :
                        (Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition)PropertyDefinitionsPackageRegistry.CreatePropertyDefinition(WrapperPropDefGroup, PropertyDefinitionType.EnumString, name, code);
                    break;
                case PropertyDefinitionType.Table:
                    // Table has a dedicated registry method, like Integer and Image.
                    propertyDefinition = id.HasId() ? PropertyDefinitionsPackageRegistry.CreatePropDefTable(id.Value, WrapperPropDefGroup, name, code) :
                        PropertyDefinitionsPackageRegistry.CreatePropDefTable(WrapperPropDefGroup, name, code);
                    break;
            }

            // Description is applied after creation and only when it has text; a null or empty
            // value keeps whatever description the registry gave the new definition. The null
            // check also covers a type that fell through the switch.
            if (propertyDefinition is not null && !string.IsNullOrEmpty(description))
            {
                propertyDefinition.Description = description;
            }
            
            // The caller receives the wrapper-layer definition, not an API object. The typed
            // creation methods below do the wrapping.
            return propertyDefinition;
        }

        /// <inheritdoc />
        public IPropDefGroup CreatePropDefGroup(string name, Guid? id = null, Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
	        // Creation runs inside the group logger's LogCreating, with null as its second
	        // argument. The lambda's result becomes the wrapper group that is then wrapped for the
	        // API.
	        var wrapperPropDefGroup = Logger.LogCreating(() =>
	        {
		        // A transient parent group cannot get children. ChangePermanentObjectException is
		        // thrown inside the logged lambda before any catalog node is created.
		        if (WrapperPropDefGroup.StorageType == CoreObjectStorageType.Transient)
		        {
			        throw new ChangePermanentObjectException();
		        }

		        // With an id, the new node is created with that id; otherwise the id-less overload
		        // is used. Either way the node is created from this group.
		        return id.HasId()
			        ? WrapperPropDefGroup.CreatePropertyDefinitionCatalogNode(id.Value, name)
			        : WrapperPropDefGroup.CreatePropertyDefinitionCatalogNode(name);
	        }, null);

	        // Wraps the new catalog node for the API through the registry's factory.
	        return Registry.Factory.CreatePropDefGroup(wrapperPropDefGroup);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateIntegerPropertyDefinition" />
        /// </summary>        
        public IIntegerPropertyDefinition CreateIntegerPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // The logger is given PropertyDefinitionType.Integer, and the lambda forwards whatever
            // type it receives to CreatePropertyDefinition. The switch there therefore selects its
            // case from the value the logger passes through.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Integer);
            // The explicit cast throws InvalidCastException if the created definition is not an
            // IIntegerPropertyDefinition. A null result casts to null before it reaches the
            // factory.
            return Registry.Factory.CreateIntegerPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateDoublePropertyDefinition" />
        /// </summary>
        public IDoublePropertyDefinition CreateDoublePropertyDefinition(string name, string code = null, IMeasureEntity measureEntity = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Same pattern as the Integer method. measureEntity is passed by name because
            // CreatePropertyDefinition takes items before it, which leaves items null here.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType, measureEntity: measureEntity);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Double);
            // Only this Double path carries a measure entity into the switch; the cast then rules
            // out any non-double result.
            return Registry.Factory.CreateDoublePropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateStringPropertyDefinition" />
        /// </summary>   
        public IStringPropertyDefinition CreateStringPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the String case of the switch, which uses the dedicated string
            // registry method.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.String);
            return Registry.Factory.CreateStringPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateBooleanPropertyDefinition" />
        /// </summary>  
        public IBooleanPropertyDefinition CreateBooleanPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Boolean case, which calls CreatePropDefBoolean with or without
            // the id.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Boolean);
            return Registry.Factory.CreateBooleanPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateColorPropertyDefinition" />
        /// </summary>   
        public IColorPropertyDefinition CreateColorPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Color case, where the generic registry result is cast to
            // IColorPropertyDefinition before it returns here.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Color);
            return Registry.Factory.CreateColorPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateOpticPropertyDefinition" />
        /// </summary>  
        public IOpticPropertyDefinition CreateOpticPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Optic case, created generically and cast to
            // IOpticPropertyDefinition inside the switch.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Optic);
            return Registry.Factory.CreateOpticPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateBinaryPropertyDefinition" />
        /// </summary>  
        public IBinaryPropertyDefinition CreateBinaryPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Binary case, the first case of the switch.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Binary);
            return Registry.Factory.CreateBinaryPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateImagePropertyDefinition" />
        /// </summary> 
        public IImagePropertyDefinition CreateImagePropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Image case, which calls CreatePropDefImage.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Image);
            return Registry.Factory.CreateImagePropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition)wrapperPropertyDefinition);
        }


        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateRtfPropertyDefinition" />
        /// </summary>  
        public IRtfPropertyDefinition CreateRtfPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Rtf case, which calls CreatePropDefRtf.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Rtf);
            return Registry.Factory.CreateRtfPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateDateTimePropertyDefinition" />
        /// </summary> 
        public IDateTimePropertyDefinition CreateDateTimePropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the DateTime case, which calls the dedicated date-time registry
            // method.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.DateTime);
            return Registry.Factory.CreateDateTimePropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateEnumPropertyDefinition" />
        /// </summary> 
        public IEnumPropertyDefinition CreateEnumPropertyDefinition(string name, string code = null, string description = null, IEnumerable<string> items = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Items are forwarded positionally as the items argument. The Enum case removes
            // duplicates before adding them.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType, items);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Enum);
            return Registry.Factory.CreateEnumPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateSetPropertyDefinition" />
        /// </summary> 
        public ISetPropertyDefinition CreateSetPropertyDefinition(string name, string code = null, string description = null, IEnumerable<string> items = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Items are forwarded to the Set case, which filters duplicates the same way as Enum.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType, items);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Set);
            return Registry.Factory.CreateSetPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateGuidPropertyDefinition" />
        /// </summary>
        public IGuidPropertyDefinition CreateGuidPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Guid case, created generically and cast to
            // IGuidPropertyDefinition.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Guid);
            return Registry.Factory.CreateGuidPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateEnumBoolPropertyDefinition" />
        /// </summary> 
        public IEnumBoolPropertyDefinition CreateEnumBoolPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // EnumBool takes no items here, because CreatePropertyDefinition only adds items for
            // Enum and Set.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.EnumBool);
            return Registry.Factory.CreateEnumBoolPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateEnumDoublePropertyDefinition" />
        /// </summary>
        public IEnumDoublePropertyDefinition CreateEnumDoublePropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // EnumDouble takes no items either; its definition is created generically and cast in
            // the switch.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.EnumDouble);
            return Registry.Factory.CreateEnumDoublePropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateEnumIntPropertyDefinition" />
        /// </summary>
        public IEnumIntPropertyDefinition CreateEnumIntPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // EnumInt follows the same generic-create-then-cast path as EnumDouble.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.EnumInt);
            return Registry.Factory.CreateEnumIntPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateTablePropertyDefinition" />
        /// </summary>
        public ITablePropertyDefinition CreateTablePropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // Routed through the Table case, which calls CreatePropDefTable.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.Table);
            return Registry.Factory.CreateTablePropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition)wrapperPropertyDefinition);
        }

        /// <summary>
        /// <inheritdoc cref="IPropDefGroup.CreateEnumStringPropertyDefinition" />
        /// </summary>
        public IEnumStringPropertyDefinition CreateEnumStringPropertyDefinition(string name, string code = null, string description = null, Guid? id = null,
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType storageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType.Persistent)
        {
            // EnumString also follows the generic path, with no items added.
            var wrapperPropertyDefinition = PropertyDefinitionLogger.LogCreating((typeToCreate) =>
            {
                return CreatePropertyDefinition(typeToCreate, name, code, description, id, storageType);
            }, Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType.EnumString);
            return Registry.Factory.CreateEnumStringPropertyDefinition((Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition)wrapperPropertyDefinition);
        }

        /// <inheritdoc />
        public void MoveTo(IPropDefGroupOwner destinationGroupOwner)
        {
            // Read before the type test, so a null destinationGroupOwner throws
            // NullReferenceException here.
            var destinationPropDefGroupOwner = destinationGroupOwner.WrapperPropDefGroupOwner;

            // A destination that is a group receives this group. Any other owner falls through to
            // the branch below, which moves with a null destination.
            if (destinationPropDefGroupOwner is Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup destinationBaseGroup)
            {
                // The name arguments are evaluated before LogMoving runs. The source name is
                // therefore the parent group's name as it was before the move, or the catalog's
                // name when there is no parent. The destination name is the target group's Name.
                Logger.LogMoving((propDefGroup) =>
                {
                    // This group and the destination must both be non-transient. Otherwise an
                    // exception is thrown inside the logged action before MoveTo is called.
                    if (WrapperPropDefGroup.StorageType == CoreObjectStorageType.Transient || destinationGroupOwner.WrapperPropDefGroupOwner.StorageType == CoreObjectStorageType.Transient)
                    {
                        throw new Exception();
                    }
                    WrapperPropDefGroup.MoveTo(destinationBaseGroup);
                }, WrapperPropDefGroup, WrapperPropDefGroup.ParentGroup != null ? WrapperPropDefGroup.ParentGroup.Name : WrapperPropDefGroup.Catalog.Name,
                                                     destinationBaseGroup.Name);

                // Returns here so the null-destination move below does not also run.
                return;
            }

            // Only this group's storage type is checked in this branch, since there is no
            // destination group.
            Logger.LogMoving((propDefGroup) =>
            {
                if (WrapperPropDefGroup.StorageType == CoreObjectStorageType.Transient)
                {
                    throw new Exception();
                }
                // Moves with a null destination group. The log names this group's own catalog as
                // the destination.
                WrapperPropDefGroup.MoveTo(null);
            }, WrapperPropDefGroup, WrapperPropDefGroup.ParentGroup != null ? WrapperPropDefGroup.ParentGroup.Name : WrapperPropDefGroup.Catalog.Name,
                                                 WrapperPropDefGroup.Catalog.Name);
        }
        /// <inheritdoc />
        public bool CanMoveTo(IPropDefGroupOwner destinationGroupOwner)
        {
            // The as cast gives null for an owner that is not a group. The wrapped check is then
            // asked about the same null destination that MoveTo uses in its second branch.
            return WrapperPropDefGroup.CanMoveTo(destinationGroupOwner.WrapperPropDefGroupOwner as Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup);
        }
        /// <inheritdoc />
        public void Delete()
        {
            // The wrapped group is deleted inside LogDeleting, which is also handed the wrapped
            // group as the object being deleted.
            Logger.LogDeleting(() => { WrapperPropDefGroup.Delete(); }, WrapperPropDefGroup);
        }
		#endregion Методы
	}
}
