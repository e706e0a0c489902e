/*
 * Exposes one owner's view of tickets as six ticket collections, each paired with an async method
 * that builds a table for the collection of the same name. It also offers ways to create a ticket,
 * read accountable-user settings for a structure item and fetch a tickets log for any API object.
 * Besides the API-object, change-notification and subscription contracts shared by the other
 * interfaces here, it also takes on INumeratorOwner. WrapperTicketsManager exposes the object from
 * the separate Tickets wrapper model that sits behind it.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITicketsManager : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.INumeratorOwner, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// The six collections from AllTickets to MyProcessedTickets all hold ITicket elements, and
        /// each has a Create…TableAsync method below whose name matches it.
        /// </summary>
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> AllTickets { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> MyInactiveTickets { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> MyOutgoingTickets { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> MyFinishedTickets { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> MyIncomingTickets { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket> MyProcessedTickets { get; }
        /// <summary>
        /// Marked MemberTypes.Role, so the appointer is classed as a linked role of this object
        /// rather than a plain attribute.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketConceptAppointer ConceptAppointer { get; }
        /// <summary>
        /// Has the same simple name as this interface but comes from the Tickets wrapper namespace;
        /// only the fully qualified type tells the two apart.
        /// </summary>
        global::Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketsManager WrapperTicketsManager { get; }
        /// <summary>
        /// Places the ticket by a location string rather than by an IStructureItem object, unlike
        /// GetAccountableUsersSettingsFor below; the operation is marked OperationOptions.Unsafe.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicket CreateTicket(global::System.String structureItemLocation);
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketStructureItemContextStorage GetAccountableUsersSettingsFor(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStructureItem structureItem);
        /// <summary>
        /// Each table method returns an IAsyncOperation&lt;ITable&gt; rather than an ITable, so
        /// callers get the table through that operation and not directly from the call.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateAllTicketsTableAsync();
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateMyInactiveTicketsTableAsync();
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateMyOutgoingTicketsTableAsync();
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateMyFinishedTicketsTableAsync();
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateMyIncomingTicketsTableAsync();
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAsyncOperation<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable> CreateMyProcessedTicketsTableAsync();
        /// <summary>
        /// Takes the source as a general IApiObject, so the parameter type does not limit it to
        /// tickets.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketsLog GetTicketsLog(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject sourceObject);
    }
}
