/*
 * Adapts a viewpoint table definition from the properties model into the full-MDM API object
 * model. Scalar members read or write straight through the wrapped object. Related objects and
 * collections are turned into full-MDM wrappers by the factory, and collections are built once and
 * then cached. The constructor stores the wrapped object first, then subscribes to its property
 * changes and builds the API identifier from it. Changes such as appointing or removing concepts
 * and deleting are handed to event loggers as deferred actions, so the logger decides when the
 * change itself runs.
 */
using Welletec.Polynom.Api.Service.Events;
using Welletec.Polynom.Api.Service.Events.ApiEntityEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;
using Welletec.Polynom.Api.Service.Internal.EventLog;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>Шаблон представлений спецификации</summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)] 
    internal class ViewpointTableDefinition : ApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IViewpointTableDefinition
    {
        #region MDM API wrapper members

        /// <summary>Wrapper of the original object</summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition WrapperViewpointTableDefinition { get; }

        /// <summary>Функция подстановки</summary>
        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElementFactory ElementFactory => _factory.Create(WrapperViewpointTableDefinition.ElementFactory) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElementFactory;

        /// <summary>Назначенные типовые объекты</summary>
        public IModelCollection<IAppointedConcept> AppointedConcepts => (_appointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept>(WrapperViewpointTableDefinition.AppointedConcepts, this, nameof(AppointedConcepts))).Collection;
        /// <summary>
        /// Null until AppointedConcepts is first read. The ??= there builds the wrapping member
        /// once, and later reads reuse the same collection.
        /// </summary>
        private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept> _appointedConceptsMember;

        /// <summary>Назначенные типовые объекты</summary>
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept>(WrapperViewpointTableDefinition.AllAppointedConcepts, this, nameof(AllAppointedConcepts))).Collection;
        /// <summary>
        /// Cached the same way as the appointed-concepts member, but built over the wrapped
        /// AllAppointedConcepts source.
        /// </summary>
        private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept> _allAppointedConceptsMember;

        /// <summary>Acting appointed concepts</summary>
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept>(WrapperViewpointTableDefinition.EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts))).Collection;
        /// <summary>
        /// Built lazily on the first EffectiveAppointedConcepts read and kept for the lifetime of
        /// the object.
        /// </summary>
        private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept> _effectiveAppointedConceptsMember;

        /// <summary>Концепции</summary>
        public IModelCollection<IConcept> Concepts => (_conceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept>(WrapperViewpointTableDefinition.Concepts, this, nameof(Concepts))).Collection;
        private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> _conceptsMember;

        /// <summary>Назначающая концепция. null - корневое назначение</summary>
        public IConceptAppointer SuperAppointer => _factory.Create(WrapperViewpointTableDefinition.SuperAppointer) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConceptAppointer;

        /// <summary>
        /// Follows the same lazy pattern as the collections above: the first access wraps the
        /// wrapped SubAppointers, and later accesses reuse that wrapper.
        /// </summary>
        public IModelCollection<IConceptAppointer> SubAppointers => (_subAppointersMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConceptAppointer>(WrapperViewpointTableDefinition.SubAppointers, this, nameof(SubAppointers))).Collection;
        private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConceptAppointer> _subAppointersMember;

        /// <summary>Устанавливает/показывает надо ли брать типовые объекты в обратном порядке</summary>
        public bool IsReverseOrder
        {
            // There is no local copy. Both accessors go straight to the wrapped definition, so its
            // value is the only state.
            get => WrapperViewpointTableDefinition.IsReverseOrder;
            set => WrapperViewpointTableDefinition.IsReverseOrder = value;
        }

        public System.Guid Id => WrapperViewpointTableDefinition.Id;

        /// <summary>Wrapper of the original object</summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperViewpointTableDefinition;

        /// <summary>Wrapper of the original object</summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperViewpointTableDefinition;

        /// <summary>Wrapper of the original object</summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperViewpointTableDefinition;

        /// <summary>
        /// The wrapped storage type is a different enum, which EnumConverter maps to
        /// ObjectStorageType on each read.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperViewpointTableDefinition.StorageType);

        public override bool WrapperWriteAccess => WrapperViewpointTableDefinition.WriteAccess;

        #endregion MDM API wrapper members

        /// <summary>
        /// Turns wrapped objects into full-MDM wrappers for the role properties, the collection
        /// members and the Get methods.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// The registry and services go to the ApiObject base. Only the wrapped definition and the
        /// factory are kept here.
        /// </summary>
        public ViewpointTableDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition wrapperViewpointTableDefinition, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperViewpointTableDefinition = wrapperViewpointTableDefinition;
            _factory = factory;
            // This runs after the assignment above because it subscribes to the stored wrapper.
            // The Notificator priority is passed in a new SubscriptionInfo.
            MainPropertySubscriber.SubscribeTo(WrapperViewpointTableDefinition, new SubscriptionInfo(SubscriptionPriority.Notificator));
            // nameof names an existing ObjectType member, so the parse succeeds and the identifier
            // takes ObjectId from the wrapped definition.
            if (Enum.TryParse(nameof(ObjectType.ViewpointTableDefinition), out ObjectType identifierMetaType))
                Identifier = new ApiObjectIdentifier(identifierMetaType, WrapperViewpointTableDefinition.ObjectId);
        }

        public IAppointedConcept GetAppointedConcept(IConcept concept)
        {
            // A null concept passes null into the wrapped lookup instead of throwing. The factory
            // wraps the result, and the as cast yields null if that result does not implement the
            // full-MDM interface.
            return _factory.Create(WrapperViewpointTableDefinition.GetAppointedConcept(concept?.WrapperConcept)) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept;
        }

        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            // Same shape as GetAppointedConcept: null input is forwarded as null, and the factory
            // result is cast with as.
            return _factory.Create(WrapperViewpointTableDefinition.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept)) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IOverlappedAppointedConcept;
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapped definition counts as not alive instead of throwing.
            return WrapperViewpointTableDefinition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base part is signed first, then the wrapped definition, which is skipped if it
            // is null.
            base.WrapperSignAllDerived();
            WrapperViewpointTableDefinition?.SignAllDerived();
        }
        #region == Another ==

        /// <summary>
        /// Looked up through the registry on each read and never stored.
        /// </summary>
        private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

        /// <summary>Назначить концепцию</summary>
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            ConceptAppointerLogger logger = Registry.EventLoggersSource.ConceptAppointerLogger;
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;
            // The lambda only captures appointedConcept, which is set when the logger runs this
            // action. WrapperConceptAppointer is the same object as the wrapped definition.
            Action operation = () => appointedConcept = WrapperConceptAppointer.AddConcept(concept.WrapperConcept);

            // concept.WrapperConcept is evaluated here as an argument, so a null concept throws
            // before the logger is reached.
            logger.LogAddAppointedConcept(operation, WrapperConceptAppointer, concept.WrapperConcept);

            // Uses Registry.Factory, not _factory. If the logger did not run the action,
            // appointedConcept is still null when it is passed here.
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        /// <summary>Убрать назначение концепции</summary>
        public bool RemoveAppointedConcept(IConcept concept)
        {
            // The result is whatever the logger returns after handling the RemoveConcept action.
            // As in AddAppointedConcept, a null concept throws while the arguments are evaluated.
            return ConceptAppointerLogger.LogRemoveAppointedConcept
            (
                () => WrapperConceptAppointer.RemoveConcept(concept.WrapperConcept),
                WrapperConceptAppointer,
                concept.WrapperConcept
            );
        }

        /// <summary>Удаляет</summary>
        public void Delete()
        {
            ViewpointTableDefinitionLogger logger = Registry.EventLoggersSource.ViewpointTableDefinitionLogger;
            // The deletion is wrapped in an action and handed to the logger, which decides when it
            // runs.
            Action operation = () => WrapperViewpointTableDefinition.Delete();

            logger.LogDeleting(operation, WrapperViewpointTableDefinition);
        }
        #endregion
    }
}
