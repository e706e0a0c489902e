using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsModel = Welletec.Polynom.Wrapper.Tickets.Extensions.Model;


namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет сообщение по заявке (коментарий, системное событие)
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITicketMessage : ITicketMessagesOwner, IDeleteableApiObject
{
    #region Свойства

    #region Атрибуты

    /// <summary>
    /// Может ли контекст редактировать сообщение
    /// </summary>
    bool CanEdit { get; }

    /// <summary>
    /// Владелец сообщения
    /// </summary>
    ITicketMessagesOwner Owner { get; }

    /// <summary>
    /// Заголовок сообщения
    /// </summary>
    string Header { get; }

    /// <summary>
    ///  Позволяет получить/установить текст сообщения
    /// </summary>
    [GenerationOptions(GenerationOptions.IsRtf)]
    string Body { get; set; }

    /// <summary>
    /// Было ли отредактировано сообщение пользователем
    /// </summary>
    bool IsEdited { get; }

    /// <summary>
    /// Дата создания сообщения
    /// </summary>
    DateTime DateOfCreation { get; }

    /// <summary>
    /// Сообщение создано пользователем (если привязано к пользователю)
    /// </summary>
    IUser Author { get; }

    /// <summary>
    /// Тип сообщения
    /// </summary>
    TicketMessageType MessageType { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TicketsModel.ITicketMessage WrapperTicketMessage { get; }
    #endregion

    #endregion
}
