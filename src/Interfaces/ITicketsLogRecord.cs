using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsLogs = Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs;


namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Запись в логе
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITicketsLogRecord : IApiObject
{
    #region Свойства

    /// <summary>
    /// Заявка, по которой создана данная запись
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITicket? Ticket { get; }

    /// <summary>
    /// Лог, в котором хранится данная запись
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITicketsLog Log { get; }

    /// <summary>
    /// Имя заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string TicketName { get; }

    /// <summary>
    /// Номер заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string TicketNumber { get; }

    /// <summary>
    /// Дата завершения заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    DateTime TicketDateOfCompletion { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TicketsLogs.ITicketsLogRecord WrapperTicketsLogRecord { get; }
    #endregion
}
