/*
 * Adds to IFullMdmRegistry a read-only property for the tickets model registry.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public partial interface IFullMdmRegistry
{
    Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketsModelRegistry TicketsModelRegistry { get; }
}
