using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsModel = Welletec.Polynom.Wrapper.Tickets.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Источник значения контекста заявки
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ITicketConceptAppointer : IConceptAppointer
    {
        /// <summary>
        /// Взаимодействие с клиентом Полином
        /// </summary>
        new TicketsModel.ITicketConceptAppointer WrapperTicketConceptAppointer { get; }
    }
}
