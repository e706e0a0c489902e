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
    /// Обертка для ITicketMessage.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TicketMessage : ApiObject, ITicketMessage
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Инициализирует экземпляр TicketMessage.
        /// </summary>
        public TicketMessage(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage wrapperTicketMessage, IFullMdmFactory factory, 
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
        {
            // The wrapped message must be stored before subscribing, since the subscription and
            // identifier both read it.
            WrapperTicketMessage = wrapperTicketMessage;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperTicketMessage, new SubscriptionInfo(SubscriptionPriority.Normal),
                SubscriptionMode.Synchronous);
            // Identifier is only set when ObjectType has a member named TicketMessage; otherwise
            // it keeps its inherited value.
            if (Enum.TryParse<ObjectType>(nameof(TicketMessage), out var ot))
                Identifier = new ApiObjectIdentifier(ot, WrapperTicketMessage.ObjectId);
        }
        #region Properties

        /// <summary>
        /// Можно ли редактировать сообщение.
        /// </summary>
        public Boolean CanEdit => WrapperTicketMessage.CanEdit;
        /// <summary>
        /// Владелец сообщения.
        /// </summary>
        public ITicketMessagesOwner Owner => _factory.Create(WrapperTicketMessage.Owner) as ITicketMessagesOwner;
        /// <summary>
        /// Тема сообщения.
        /// </summary>
        public String Header => WrapperTicketMessage.Header;
        /// <summary>
        /// Тело сообщения.
        /// </summary>
        [GenerationOptions(GenerationOptions.IsRtf)]
        public String Body
        {
            get => WrapperTicketMessage.Body;
            // Writes go straight to the model with no local check of CanEdit or write access here.
            set
            {
                WrapperTicketMessage.Body = value;
            }
        }
        /// <summary>
        /// Признак, что сообщение редактировалось.
        /// </summary>
        public Boolean IsEdited => WrapperTicketMessage.IsEdited;
        /// <summary>
        /// Дата создания.
        /// </summary>
        public DateTime DateOfCreation => WrapperTicketMessage.DateOfCreation;
        /// <summary>
        /// Автор сообщения - пользователь, добавивший сообщение.
        /// </summary>
        public IUser Author => _factory.Create(WrapperTicketMessage.Author) as IUser;
        /// <summary>
        /// Источник сообщений может принимать комментарии к сообщению.
        /// </summary>
        public Boolean CanComment => WrapperTicketMessage.CanComment;
        /// <summary>
        /// Тип сообщения.
        /// </summary>
        public TicketMessageType MessageType => WrapperTicketMessage.MessageType.ToTicketMessageType();

        /// <summary>
        /// Created on first read of Messages and reused afterwards.
        /// </summary>
        private ICollectionWrappingMember<ITicketMessage> _messagesMember = null!;

        /// <summary>
        /// Коллекция сообщений, принадлежащих указанному источнику.
        /// </summary>
        public IModelCollection<ITicketMessage> Messages => 
            (_messagesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage, ITicketMessage>(
                WrapperTicketMessage.Messages, this, 
                nameof(Messages))).Collection;


        public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage WrapperTicketMessage { get; }

        /// <summary>
        /// Both interfaces expose the same wrapped message instance.
        /// </summary>
        public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessagesOwner WrapperTicketMessagesOwner => WrapperTicketMessage;
        public IDeleteable WrapperDeleteableApiObject => WrapperTicketMessage;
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
        public override ObjectStorageType WrapperStorageType => WrapperTicketMessage.StorageType.ToObjectStorageType();
        /// <summary>
        /// Можно ли записывать данные пользователю в объект.
        /// Обычно применяется в случае, когда объект находится в состоянии Freeze или открыт в режиме ReadOnly.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTicketMessage.WriteAccess;

        #endregion

        #region Methods

        #region Simple Methods

        /// <summary>
        /// Создает комментарий к сообщению.
        /// </summary>
        /// <param name="body">Тело нового сообщения.</param>
        public ITicketMessage CreateComment(System.String body)
        {
            // body is forwarded as given; no validation happens at this layer.
            var result =
                WrapperTicketMessage.CreateComment(body);
            // The as cast gives null if the created object is not an ITicketMessage.
            return this._factory.Create(result) as ITicketMessage;
        }

        /// <summary>
        /// Удаляет объект.
        /// </summary>
        public void Delete() => WrapperTicketMessage.Delete();
        /// <summary>
        /// Определяет, жив ли объект
        /// </summary>
        public override bool WrapperIsAlive() => (WrapperTicketMessage as IAbleToDie)?.IsAlive ?? false;

        /// <summary>
        /// Пометить все объекты, связанные хоть как-то с данным объектом.
        /// Необходимо для последующего вызова метода GC.Collect().
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            // Base marking first, then the wrapped model marks its own derived objects.
            base.WrapperSignAllDerived();
            (WrapperTicketMessage as IModelObject)?.SignAllDerived();
        }


        #endregion

        #endregion
    }
}
