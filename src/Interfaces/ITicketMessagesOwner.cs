using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsModel = Welletec.Polynom.Wrapper.Tickets.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Владелец сообщений по заявке
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ITicketMessagesOwner : IApiObject
    {
        #region Свойства
        /// <summary>
        /// Может ли контекст комментировать заявку
        /// </summary>
        bool CanComment { get; }

        /// <summary>
        /// Сообщения (коментарии и события)
        /// </summary>
        IModelCollection<ITicketMessage> Messages { get; }

        /// <summary>
        /// Взаимодействие с клиентом Полином
        /// </summary>
        new TicketsModel.ITicketMessagesOwner WrapperTicketMessagesOwner { get; }

        #endregion

        #region Методы
        /// <summary>
        /// Добавляет комментарий
        /// </summary>
        /// <param name="body">Текст комментария</param>
        ITicketMessage CreateComment(string body);
        #endregion
    }
}
