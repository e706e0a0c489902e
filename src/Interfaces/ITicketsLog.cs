using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsLogs = Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Лог заявок для какого-то владельца
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITicketsLog : IApiObject
{
    #region Свойства

    /// <summary>
    /// Владелец лога
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IApiObject Owner { get; }

    /// <summary>
    /// Записи лога о выполнении работ
    /// </summary>
    IModelCollection<ITicketsLogRecord> CompletedTicketRecords { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TicketsLogs.ITicketsLog WrapperTicketsLog { get; }
    #endregion
}
