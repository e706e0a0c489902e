using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbsoluteCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
using IAppointedConcept = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept;
using IBaseGroup = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBaseGroup;
using IBaseGroupMember = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using IComparingConditionDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinition;
using IConcept = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept;
using IConceptAppointer = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConceptAppointer;
using ILinkDefGroup = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup;
using ILinkDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinition;
using ILinkDefinitionEnd = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd;
using IOverlappedAppointedConcept = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IOverlappedAppointedConcept;
using IStatisticItem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStatisticItem;
using CompatibilityDirection = Welletec.Polynom.Wrapper.FullMdm.Enums.CompatibilityDirection;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkDefinition : ApiObject, ILinkDefinition
    {
        private readonly IFullMdmFactory _factory;

        #region Member fields

        private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember = null;
        private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember = null;
        private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember = null;
        private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember = null;
        private ICollectionWrappingMember<IConcept> _conceptsMember = null;
        private ICollectionWrappingMember<IComparingConditionDefinition> _comparingConditionDefinitionsMember = null;

        #endregion Member fields

        public LinkDefinition(
            Properties.Extensions.Model.Links.ILinkDefinition wrapperLinkDefinition,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperLinkDefinition = wrapperLinkDefinition;
            _factory = factory;
            // Subscribing at the lowest priority in sequential mode means this wrapper handles the
            // wrapped object's events after higher-priority subscribers. OnEventProcessingOverride
            // relies on receiving those events.
            MainPropertySubscriber.SubscribeTo(
                WrapperLinkDefinition,
                new SubscriptionInfo(SubscriptionPriority.Lowest),
                SubscriptionMode.Sequential);

            // The object type is parsed from its name, so Identifier is set only if ObjectType
            // contains a member with exactly this name. Otherwise Identifier stays at whatever the
            // base class gives it.
            if (Enum.TryParse("LinkDefinition", out ObjectType objectType))
            {
                // ReSharper disable once VirtualMemberCallInConstructor
                Identifier = new ApiObjectIdentifier(objectType, WrapperLinkDefinition.ObjectId);
            }
        }
        #region Properties

        #region AbsoluteCode

        public string AbsoluteCode => ((IAbsoluteCodeableApiObject)WrapperLinkDefinition).AbsoluteCode;

        #endregion AbsoluteCode

        #region AllAppointedConcepts

        public IModelCollection<IAppointedConcept> AllAppointedConcepts
        {
            get
            {
                // Each collection member is created lazily on first access and then cached, so
                // repeated reads return the same collection object. The member is given this
                // object and the property name, which identify the owner and property for its
                // notifications.
                _allAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                    WrapperConceptAppointer.AllAppointedConcepts,
                    this,
                    nameof(AllAppointedConcepts));
                return _allAppointedConceptsMember.Collection;
            }
        }

        #endregion AllAppointedConcepts

        #region AppointedConcepts

        public IModelCollection<IAppointedConcept> AppointedConcepts
        {
            get
            {
                _appointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                    WrapperConceptAppointer.AppointedConcepts,
                    this,
                    nameof(AppointedConcepts));
                return _appointedConceptsMember.Collection;
            }
        }

        #endregion AppointedConcepts

        #region CompatibilityDirection

        [MetaMemberType(MemberTypes.Attribute)]
        public CompatibilityDirection CompatibilityDirection
        {
            get => EnumConverter.ToCompatibilityDirection(WrapperLinkDefinition.CompatibilityDirection);
            set => WrapperLinkDefinition.CompatibilityDirection = EnumConverter.FromCompatibilityDirection(value);
        }

        #endregion CompatibilityDirection

        #region ComparingConditionDefinitions

        public IModelCollection<IComparingConditionDefinition> ComparingConditionDefinitions
        {
            get
            {
                // Comparing conditions come from the link definition itself; the other collections
                // come from the concept-appointer view of the same object.
                _comparingConditionDefinitionsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Search.IComparingConditionDefinition, IComparingConditionDefinition>(
                    WrapperLinkDefinition.ComparingConditionDefinitions,
                    this,
                    nameof(ComparingConditionDefinitions));
                return _comparingConditionDefinitionsMember.Collection;
            }
        }

        #endregion ComparingConditionDefinitions

        #region Concepts

        public IModelCollection<IConcept> Concepts
        {
            get
            {
                _conceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(
                    WrapperConceptAppointer.Concepts,
                    this,
                    nameof(Concepts));
                return _conceptsMember.Collection;
            }
        }

        #endregion Concepts

        #region DisplayName

        public string DisplayName => WrapperLinkDefinition.Name;
        #endregion DisplayName

        #region Code

        public string Code
        {
            get => ((ICodeableApiObject)WrapperLinkDefinition).Code;
            set
            {
                // The comparison is done through the getter, so an assignment that leaves the
                // value unchanged writes no event-log entry. The same guard is used in the other
                // logged setters.
                if (Code != value)
                {
                    LinkDefinitionLogger.LogPropertyEditing(
                        (definition, _, newValue) => ((ICodeableApiObject)definition).Code = newValue,
                        WrapperLinkDefinition,
                        StringResources.Code,
                        Code,
                        value);
                }
            }
        }

        #endregion Code

        #region DescriptionRtf

        /// <summary>
        /// Описание в формате RTF.
        /// </summary>
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => ((IAbleToHaveDescription)WrapperLinkDefinition).Description;
            set
            {
                if (Description != value)
                {
                    // The log records that the description was edited but not its old or new text.
                    // This fits RTF bodies, which may be large.
                    LinkDefinitionLogger.LogPropertyEditingWithoutValues(
                        (definition, _, newValue) => ((IAbleToHaveDescription)definition).Description = newValue,
                        WrapperLinkDefinition,
                        StringResources.Description,
                        Description,
                        value);
                }
            }
        }

        #endregion DescriptionRtf

        #region Direction

        /// <summary>Direction from source to destination, if allowed -
        /// LinkDefDirection.Both.</summary>
        public LinkDefinitionDirection Direction
        {
            get => EnumConverter.ToLinkDefinitionDirection(WrapperLinkDefinition.Direction);
            set
            {
                // The comparison is made on the wrapped enum value after conversion, and the log
                // records the wrapped values rather than the public ones.
                if (WrapperLinkDefinition.Direction != EnumConverter.FromLinkDefinitionDirection(value))
                {
                    LinkDefinitionLogger.LogPropertyEditing(
                        (definition, _, newValue) => definition.Direction = newValue,
                        WrapperLinkDefinition,
                        StringResources.Direction,
                        WrapperLinkDefinition.Direction,
                        EnumConverter.FromLinkDefinitionDirection(value));
                }
            }
        }

        #endregion Direction

        #region EffectiveAppointedConcepts

        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts
        {
            get
            {
                _effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                    WrapperConceptAppointer.EffectiveAppointedConcepts,
                    this,
                    nameof(EffectiveAppointedConcepts));
                return _effectiveAppointedConceptsMember.Collection;
            }
        }

        #endregion EffectiveAppointedConcepts

        #region Id

        public Guid Id => ((IAbleToHaveId)WrapperLinkDefinition).Id;

        #endregion Id

        #region IsReverseOrder

        /// <summary>Boundary links uniqueness style.</summary>
        /// <value><c>true</c> if boundary link has the reverse order; otherwise, <c>false</c>.</value>
        /// <remarks><para>Сonsider the cortege of two groups A and B, connected by linkage C. </para>
        /// <para>If for all A exist linkages C from A to some B, and each C  is unique for some cortege A x B,
        /// then this is a reverse order linkage.</para>
        /// <para>If for all B exist linkages C from A to some B, and each C is unique for some cortege A x B,
        /// then this iа direct order linkage.</para>
        /// <para>This allow us to define the boundary link uniqueness rules - generate exception when
        /// lends more than one element of 'a' to 'b' (direct order) or more than one element of 'b' to  'a'
        /// (reverse order).</para>
        /// </remarks>
        public bool IsReverseOrder
        {
            get => WrapperConceptAppointer.IsReverseOrder;
            // Unlike the other attribute setters, this one writes directly and is not recorded in
            // the event log. It also has no guard against assigning an unchanged value.
            set => WrapperConceptAppointer.IsReverseOrder = value;
        }

        #endregion IsReverseOrder

        #region Name

        public string Name => ((IAbleToHaveName)WrapperLinkDefinition).Name;

        #endregion Name

        #region OwnerBaseGroup

        public IBaseGroup OwnerBaseGroup
        {
            get => _factory.Create(((IBaseGroupMember)WrapperLinkDefinition).OwnerBaseGroup) as IBaseGroup;
            // Assigning null clears the owner, because the null-conditional passes null to the
            // wrapped object. This write is not logged.
            set => ((IBaseGroupMember)WrapperLinkDefinition).OwnerBaseGroup = value?.WrapperBaseGroup;
        }

        #endregion OwnerBaseGroup

        #region OwnerGroup

        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefGroup OwnerGroup
        {
            get => _factory.Create(WrapperLinkDefinition.OwnerGroup) as ILinkDefGroup;
            // Assigning null clears the group through the same null-conditional path. This direct
            // write is not logged, unlike MoveTo.
            set => WrapperLinkDefinition.OwnerGroup = value?.WrapperLinkDefGroup;
        }

        #endregion OwnerGroup

        #region Source

        /// <summary>ILinkDefinitionEnd собой представляет ObjectEnd или LinkDefEnd.</summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefinitionEnd Source => _factory.Create(WrapperLinkDefinition.Source) as ILinkDefinitionEnd;

        #endregion Source

        #region Destination

        /// <summary>ILinkDefinitionEnd представляет собой или ObjectEnd или LinkDefEnd.</summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefinitionEnd Destination => _factory.Create(WrapperLinkDefinition.Destination) as ILinkDefinitionEnd;

        #endregion Destination

        #region Statistic

        /// <summary>
        /// Each read builds a new list of freshly created items, so two reads never return the same
        /// instance. Callers should cache the result if they read it repeatedly.
        /// </summary>
        public IReadOnlyList<IStatisticItem> Statistic => WrapperLinkDefinition.Statistic
            .Select(item => Registry.Factory.CreateStatisticItem(item))
            .ToList();

        #endregion Statistic

        #region SubAppointers

        public IModelCollection<IConceptAppointer> SubAppointers
        {
            get
            {
                _subAppointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(
                    WrapperConceptAppointer.SubAppointers,
                    this,
                    nameof(SubAppointers));
                return _subAppointersMember.Collection;
            }
        }

        #endregion SubAppointers

        #region SuperAppointer

        public IConceptAppointer SuperAppointer =>
            _factory.Create(WrapperConceptAppointer.SuperAppointer) as IConceptAppointer;

        #endregion SuperAppointer

        #region UseForFiltering

        [MetaMemberType(MemberTypes.Attribute)]
        public bool UseForFiltering
        {
            get => WrapperLinkDefinition.UseForFiltering;
            set
            {
                if (WrapperLinkDefinition.UseForFiltering != value)
                {
                    LinkDefinitionLogger.LogPropertyEditing(
                        (definition, _, newValue) => definition.UseForFiltering = newValue,
                        WrapperLinkDefinition,
                        StringResources.UseForFiltering,
                        WrapperLinkDefinition.UseForFiltering,
                        value);
                }
            }
        }

        #endregion UseForFiltering

        #endregion Properties

        #region Методы

        #region AddAppointedConcept

        /// <summary>
        /// Добавляет новый концепт.
        /// Данный метод установит как концепт назначения данного постоянного концепта, так и концепт назначения текущей связи.
        /// Как исходный, так и назначенный концепт будут обнаружены в результирующей выборке GetAppointedConcepts(concept), которая пытается
        /// обнаружить все связи между заданным концептом и назначенными концептами, что в свою очередь приведет к обнаружению текущей связи.
        /// </summary>
        /// <param name="concept">Концепт, который добавляется в качестве назначенного концепта для данной цели. </param> 
        /// <returns>A fresh-created AppointedConcept instance - the instance of type IAppointedConcept.
        /// It returns null if the given concept cannot be appointed for this appointer.</returns>
        /// <exception cref="OperationFailedException">
        /// Операция закончилась неудачей. Пожалуйста, обратитесь к дочернему исключению для выяснения причины неудачи.
        /// </exception>
        public IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            // This local is assigned inside the logged action. If the logger runs the action and
            // AddConcept fails or returns null, the factory below receives null; the doc comment
            // says the result is null when the concept cannot be appointed.
            Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;
            ConceptAppointerLogger.LogAddAppointedConcept(
                () =>
                {
                    // Here concept is dereferenced without a null check, and the same happens in
                    // the arguments passed to the logger, so a null concept throws
                    // NullReferenceException. GetAppointedConcept instead passes null through with
                    // ?.
                    appointedConcept = WrapperConceptAppointer.AddConcept(concept.WrapperConcept);
                },
                WrapperConceptAppointer,
                concept.WrapperConcept);
            // This uses Registry.Factory rather than the injected _factory, so appointed concepts
            // come from the registry's factory.
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        #endregion AddAppointedConcept

        #region CanMoveTo

        /// <summary>
        /// The operation MoveTo() is available only when the condition CanMoveTo() is true.
        /// </summary>
        /// <param name="destinationLinkDefGroup">The destination link definitions group.</param>
        /// <returns><c>true</c> if object can be moved To the destination
        /// link def group, otherwise - <c>false</c>.</returns>
        public bool CanMoveTo(ILinkDefGroup destinationLinkDefGroup) =>
            WrapperLinkDefinition.CanMoveTo(destinationLinkDefGroup?.WrapperLinkDefGroup);

        #endregion CanMoveTo

        #region GetAppointedConcept

        /// <summary>
        /// Найти назначенный для постоянного концепта, в случае, если заданному концепту назначен концепт,
        /// связанный с данным постоянным концептом текущей связью.
        /// </summary>
        /// <param name="concept">Концепт, для которого осуществляется поиск. </param>
        /// <returns>AppointedConcept instance - instance of IAppointedConcept type. </returns>
        /// <exception cref="OperationNotPermittedException">
        /// Совершение данной операции не разрешено. Пожалуйста, обратитесь к дочернему исключению для выяснения причины.
        /// </exception>
        public IAppointedConcept GetAppointedConcept(
            IConcept concept) =>
            _factory.Create(
                    WrapperConceptAppointer.GetAppointedConcept(concept?.WrapperConcept)) as
                IAppointedConcept;

        #endregion GetAppointedConcept

        #region GetOverlappedAppointedConcept

        /// <summary>
        /// Найти назначенный назначенному концепту концепт, который помечается данным назначенным концептом,
        /// в противном случае, вернуть null.
        /// <para>Данный метод не обнаруживает переназначенных назначенных концептов, которые возникают в том случае,
        /// когда назначению назначен концепт, связанный данным назначением с заданным концептом. По-другому, поиск выполняется
        /// немного медленнее чем проверка statuso запрошенного концепта назначения. </para>
        /// </summary>
        /// <param name="appointedConcept">Назначенный концепт, для которого осуществляется поиск. </param>
        /// <returns>OverlappedAppointedConcept instance of AppointedConcept type. It can return null. </returns>
        /// <exception cref="OperationNotPermittedException">
        /// Совершение данной операции не разрешено. Пожалуйста, обратитесь к дочернему исключению для выяснения причины.
        /// </exception>
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(
            IAppointedConcept appointedConcept) =>
            _factory.Create(
                    WrapperConceptAppointer.GetOverlappedAppointedConcept(
                        appointedConcept?.WrapperAppointedConcept)) as
                IOverlappedAppointedConcept;

        #endregion GetOverlappedAppointedConcept

        #region RemoveAppointedConcept

        /// <summary>
        /// Удаляет концепт из назначенных. Как исходный, так и назначенный концепты будут обнаружены как концепты, назначенные
        /// данному концепту назначения (в случае, если назначенный концепт не был назначен
        /// назначением текущей связи), при вызове метода GetAppointedConcept(concept), данный метод в результате работы обнаружит
        /// назначение, используемое для привязки заданных концептов.
        /// </summary>
        /// <param name="concept">Концепт, который будет удален.</param> 
        /// <returns><c>true</c>, если удаление осуществлено; в противном случае - <c>false</c>.</returns>
        /// <exception cref="OperationFailedException">
        /// Операция закончилась неудачей. Пожалуйста, обратитесь к дочернему исключению для выяснения причины неудачи.
        /// </exception>
        public bool RemoveAppointedConcept(IConcept concept) =>
            ConceptAppointerLogger.LogRemoveAppointedConcept(
                () => WrapperConceptAppointer.RemoveConcept(concept.WrapperConcept), WrapperConceptAppointer,
                concept.WrapperConcept);

        #endregion RemoveAppointedConcept

        #region OnEventProcessingOverride

        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            base.OnEventProcessingOverride(publisher, @event);

            // Only a property event whose name is OwnerGroup gets extra handling. Because
            // OwnerBaseGroup is read through the same wrapped object, a change of group must also
            // raise a notification for OwnerBaseGroup. The base handler runs first so that the
            // normal notifications come before this extra one. Events that are not PropertyEvent
            // give a null name and are ignored.
            if (Equals((@event as PropertyEvent)?.PropertyName, nameof(WrapperLinkDefinition.OwnerGroup)))
            {
                OnPropertyChanged(nameof(OwnerBaseGroup));
            }
        }

        #endregion OnEventProcessingOverride

        #region Delete

        public void Delete()
        {
            // The deletion runs inside the logger, so the event log records the deleting operation
            // for it.
            LinkDefinitionLogger.LogDeleting(
                () => WrapperLinkDefinition.Delete(),
                WrapperLinkDefinition);
        }

        #endregion Delete

        #region MoveTo

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void MoveTo(ILinkDefGroup destinationLinkDefGroup)
        {
            var currentLinkDefGroup = OwnerGroup;
            var newLinkDefGroup = destinationLinkDefGroup;

            // This is a reference comparison of the wrapped groups returned by the factory.
            // Returning early means a move to the group that already owns the definition writes no
            // event-log entry and never reaches the permanent-storage check.
            if (currentLinkDefGroup == newLinkDefGroup)
            {
                return;
            }

            LinkDefinitionLogger.LogMoving(
                (linkDefinition, _, newCatalogNode) =>
                {
                    // The permanent-storage check runs inside the logged action, so a move into a
                    // permanent group throws ChangePermanentObjectException from within LogMoving
                    // rather than before logging starts. Any failure that should be reported the
                    // same way as a failed move belongs inside this lambda too.
                    if (newCatalogNode.StorageType == Engine.Core.Entity.CoreObjectStorageType.Permanent)
                    {
                        throw new ChangePermanentObjectException();
                    }

                    linkDefinition.MoveTo(newCatalogNode);
                },
                WrapperLinkDefinition,
                currentLinkDefGroup?.WrapperLinkDefGroup,
                destinationLinkDefGroup?.WrapperLinkDefGroup);
        }

        #endregion MoveTo

        #region CreateComparingConditionDefinition

        /// <summary>
        /// Создает условие сравнения для текущей связи.
        /// </summary>
        /// <param name="name">Наименование условия. Данное свойство является обязательным.</param>
        /// <param name="code">Код условия. Данное свойство обязательно указывается для условий без наименования.</param>
        /// <param name="isMandatory">1 - если условие обязательное, 0 - в противном случае.</param>
        /// <returns>Сравнивающее условие.</returns>
        /// <exception cref="OperationFailedException">
        /// Операция закончилась неудачей. Пожалуйста, обратитесь к дочернему исключению для выяснения причины неудачи.
        /// </exception>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IComparingConditionDefinition CreateComparingConditionDefinition(
            string name,
            string code,
            bool isMandatory)
        {
            // The logger runs the creation and returns the wrapped condition. The factory then
            // wraps it, and the as-cast yields null if the factory produces another type.
            var comparingConditionDefinition = ComparingConditionDefinitionLogger.LogCreating(
                _ => WrapperLinkDefinition.CreateComparingConditionDefinition(
                    name,
                    code,
                    isMandatory),
                WrapperLinkDefinition);

            return _factory.Create(comparingConditionDefinition) as IComparingConditionDefinition;
        }

        #endregion CreateComparingConditionDefinition

        #endregion Методы

        #region Private properties

        /// <summary>
        /// These loggers are looked up in the registry on every access and are not cached in the
        /// object.
        /// </summary>
        private LinkDefinitionLogger LinkDefinitionLogger => Registry.EventLoggersSource.LinkDefinitionLogger;
        private ComparingConditionDefinitionLogger ComparingConditionDefinitionLogger => Registry.EventLoggersSource.ComparingConditionDefinitionLogger;

        private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

        public Properties.Extensions.Model.Links.ILinkDefinition WrapperLinkDefinition { get; }
        #endregion Private properties

        #region MetaModel

        #region WrapperObject

        /// <summary>
        /// All of these members expose the same wrapped instance under different interfaces.
        /// </summary>
        public IDeleteable WrapperDeleteableApiObject => WrapperLinkDefinition;

        public ICodeableApiObject WrapperCodeableApiObject => WrapperLinkDefinition;
        public IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperLinkDefinition;
        public IBaseGroupMember WrapperBaseGroupMember => WrapperLinkDefinition;
        public IAbleToHaveName WrapperAbleToHaveName => WrapperLinkDefinition;
        public IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperLinkDefinition;
        public Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperLinkDefinition;
        public IAbleToHaveId WrapperAbleToHaveId => WrapperLinkDefinition;
        /// <summary>
        /// The storage type is converted from the wrapped enum on every read. MoveTo checks the
        /// target group's storage type directly, not through this property.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperLinkDefinition.StorageType);

        public override bool WrapperWriteAccess => WrapperLinkDefinition.WriteAccess;

        /// <summary>
        /// A null wrapped object counts as not alive instead of throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperLinkDefinition?.IsAlive == true;

        public override void WrapperSignAllDerived()
        {
            // The base class is marked first, then the wrapped object. The null-conditional skips
            // the second step when nothing is wrapped.
            base.WrapperSignAllDerived();
            WrapperLinkDefinition?.SignAllDerived();
        }

        #endregion WrapperObject

        #endregion MetaModel
    }
}
