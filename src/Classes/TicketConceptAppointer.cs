using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Обертка для ITicketConceptAppointer.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TicketConceptAppointer : ApiObject, ITicketConceptAppointer
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Инициализирует экземпляр TicketConceptAppointer.
        /// </summary>
        public TicketConceptAppointer(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketConceptAppointer wrapperTicketConceptAppointer, IFullMdmFactory factory, 
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTicketConceptAppointer = wrapperTicketConceptAppointer;
            _factory = factory;
            // Synchronous subscription means property change notifications from the wrapped model
            // are handled on the raising thread before its call returns.
            MainPropertySubscriber.SubscribeTo(WrapperTicketConceptAppointer, new SubscriptionInfo(SubscriptionPriority.Normal),
                SubscriptionMode.Synchronous);
            // The enum member is looked up by the class name, so renaming the class without a
            // matching ObjectType member leaves Identifier unset rather than failing.
            if (Enum.TryParse<ObjectType>(nameof(TicketConceptAppointer), out var ot))
                Identifier = new ApiObjectIdentifier(ot, WrapperTicketConceptAppointer.ObjectId);
        }
        #region Properties

        /// <summary>
        /// Created on first read and then cached; the null! only silences nullable warnings, the
        /// field really is null until AppointedConcepts is first accessed.
        /// </summary>
        private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember = null!;

        /// <summary>
        /// Коллекция явно назначенных объектов.
        /// По записи записывает объекты в хранилище,
        /// по чтению читает из хранилища.
        /// </summary>
        public IModelCollection<IAppointedConcept> AppointedConcepts =>
            (_appointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperTicketConceptAppointer.AppointedConcepts, this,
                nameof(AppointedConcepts))).Collection;

        /// <summary>
        /// Cached like the other collection members; the underlying AllAppointedConcepts collection
        /// is read once and reused.
        /// </summary>
        private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember = null!;

        /// <summary>
        /// Коллекция всех объектов. 
        /// Рассчитывается путем объединения всех назначенных объектов,
        /// внутренних и внешних объектов.
        /// </summary>
        public IModelCollection<IAppointedConcept> AllAppointedConcepts =>
            (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperTicketConceptAppointer.AllAppointedConcepts, this,
                nameof(AllAppointedConcepts))).Collection;

        /// <summary>
        /// Same lazy caching: the model collection is captured on first access and reused for every
        /// later read.
        /// </summary>
        private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember = null!;

        /// <summary>
        /// Коллекция всех действующих на дату назначенных объектов.
        /// </summary>
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts =>
            (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(
                WrapperTicketConceptAppointer.EffectiveAppointedConcepts, this,
                nameof(EffectiveAppointedConcepts))).Collection;

        /// <summary>
        /// Главный назначитель.
        /// Читает из хранилища, записывает при добавлении/удаление назначителя.
        /// </summary>
        public IConceptAppointer SuperAppointer => 
            _factory.Create(WrapperConceptAppointer.SuperAppointer) as IConceptAppointer;

        /// <summary>
        /// SubAppointers reads through WrapperConceptAppointer, which is the same object as
        /// WrapperTicketConceptAppointer seen through its base interface.
        /// </summary>
        private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember = null!;

        /// <summary>
        /// Коллекция подчиненных назначителей.
        /// При записи назначителя, записывает их в хранилище сразу,
        /// при чтении читает объекты из хранилища.
        /// </summary>
        public IModelCollection<IConceptAppointer> SubAppointers =>
            (_subAppointersMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(
                WrapperConceptAppointer.SubAppointers, this,
                nameof(SubAppointers))).Collection;

        /// <summary>
        /// Тип объединения объектов.
        /// Читает из хранилища, записывает в хранилище.
        /// </summary>
        public bool IsReverseOrder
        {
            // Pure pass-through, so the value always reflects storage and the setter writes
            // straight to the model.
            get => WrapperConceptAppointer.IsReverseOrder;
            set => WrapperConceptAppointer.IsReverseOrder = value;
        }

        /// <summary>
        /// Lazily created on first access of Concepts and reused afterwards.
        /// </summary>
        private ICollectionWrappingMember<IConcept> _conceptsMember = null!;

        /// <summary>
        /// Все объекты, которые были назначены в данный момент или в прошлом.
        /// </summary>
        public IModelCollection<IConcept> Concepts =>
            (_conceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(
                WrapperTicketConceptAppointer.Concepts, this, 
                nameof(Concepts))).Collection;


        /// <summary>
        /// Идентификатор (Guid или нативный GUID jet).
        /// </summary>
        public Guid Id => ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId)WrapperTicketConceptAppointer).Id;

        public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketConceptAppointer WrapperTicketConceptAppointer { get; }

        /// <summary>
        /// Both views return the one wrapped instance, so reads through either interface see the
        /// same state.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperTicketConceptAppointer;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperTicketConceptAppointer;
        #endregion
        #region STORAGE
        /// <summary>
        /// Строковый тип хранилища.
        /// Список типов хранилищ:
        /// 1.Fake;
        /// 2.Jet;
        /// 3.Fb;
        /// 4.New;.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperTicketConceptAppointer.StorageType.ToObjectStorageType();
        /// <summary>
        /// Можно ли записывать данные пользователю в объект.
        /// Обычно применяется в случае, когда объект находится в состоянии Freeze или открыт в режиме ReadOnly.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTicketConceptAppointer.WriteAccess;

        #endregion

        #region Methods

        #region Simple Methods

        /// <summary>
        /// Найти объект.
        /// </summary>
        /// <param name="concept">Объект.</param>
        /// <returns>Назначенный объект.</returns>
        public IAppointedConcept GetAppointedConcept(IConcept concept)
        {
            // A null concept is passed on as null; how that is answered is left to the wrapped
            // model.
            var result =
                WrapperTicketConceptAppointer.GetAppointedConcept(concept?.WrapperConcept);
            // The as cast yields null when the factory returns an object that is not an
            // IAppointedConcept.
            return this._factory.Create(result) as IAppointedConcept;
        }

        /// <summary>
        /// Найти перекрытый объект.
        /// При использовании параметра isReverseOrder (приоритет слоёв) false наложение объекта
        /// будет всегда ближайшим нижестоящим опосредованным или непосредственным родительским опосредованным,
        /// а при параметре isReverseOrder true наложение будет всегда вышестоящим опосредованным или непосредственным
        /// дочерним назначителем. Метод возвращает непосредственный или опосредованный перекрытый объект указанный в параметре:
        /// если перекрытие есть, то null результат автоматически интерпретируется как действующая, но ничего не перекрывающая
        /// запись; действующая, но ничего не перекрывающая запись действует и не требует перехода на перекрытую запись,
        /// если нет отсутствует.
        /// </summary>
        /// <param name="appointedConcept">Назначенный объект.</param>
        /// <returns>Перекрытый назначенный объект.</returns>
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            // A null argument is forwarded as null rather than rejected here.
            var result =
                WrapperTicketConceptAppointer.GetOverlappedAppointedConcept(
                    appointedConcept?.WrapperAppointedConcept);
            // The result may be null; the as cast also gives null for any other returned type.
            return this._factory.Create(result) as IOverlappedAppointedConcept;
        }

        /// <summary>
        /// Определяет, жив ли объект
        /// </summary>
        public override bool WrapperIsAlive() => (WrapperTicketConceptAppointer as IAbleToDie)?.IsAlive ?? false;

        /// <summary>
        /// Пометить все объекты, связанные хоть как-то с данным объектом.
        /// Необходимо для последующего вызова метода GC.Collect().
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            // Base marking runs first, then the wrapped model marks its own derived objects.
            base.WrapperSignAllDerived();
            (WrapperTicketConceptAppointer as IModelObject)?.SignAllDerived();
        }

        /// <summary>
        /// Looked up from the registry on every access, not cached.
        /// </summary>
        private ConceptAppointerLogger ConceptAppointerLogger => this.Registry.EventLoggersSource.ConceptAppointerLogger;

        /// <summary>
        /// Назначает объект.
        /// На стороне Wrapper и EventLog происходит добавление назначенного концепта в коллекцию AppointedConcepts текущего объекта,
        /// а затем изменения в проецируются на Api.
        /// </summary>
        /// <param name="concept">Объект.</param>
        /// <returns>Назначенный объект.</returns>
        public IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            // concept is dereferenced without a null check, so a null argument throws here.
            var eventLogger = this.Registry.EventLoggersSource.ConceptAppointerLogger;
            // Assigned inside the logging callback; it stays null if the logger never runs the
            // callback.
            Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;
            // The model change runs inside the logger callback so the event log can record the
            // state around the addition.
            eventLogger.LogAddAppointedConcept(() =>
            {
                appointedConcept = WrapperConceptAppointer.AddConcept(concept.WrapperConcept);
            }, WrapperConceptAppointer, concept.WrapperConcept);
            // Built from whatever the callback assigned, so this depends on the logger having run
            // it.
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        /// <summary>
        /// Убирает концепт из коллекции AppointedConcepts.
        /// А также генерирует необходимые события в EventLogier.
        /// </summary>
        /// <param name="concept">Объект.</param>
        public bool RemoveAppointedConcept(IConcept concept)
        {
            // The removal runs inside the logger so the change is recorded; its boolean result is
            // passed back unchanged.
            var result = ConceptAppointerLogger.LogRemoveAppointedConcept(() =>
            {
                return WrapperConceptAppointer.RemoveConcept(concept.WrapperConcept);
            }, WrapperConceptAppointer, concept.WrapperConcept);

            return result;
        }
        #endregion

        #endregion
    }
}
