/*
 * Tests tickets through the tickets manager. A ticket is created on a structure item location and
 * driven through its commands while the current user changes. The tests then check the per-user
 * lists and tables, the events and log records, and a dynamic property. LogInAs and Execute let a
 * test act as another user and run a command by name, and Fill runs an asynchronous table build to
 * completion.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;
using EngineSecurityManager = Welletec.Polynom.Wrapper.Security.Extensions.Model.SecurityManager;

namespace FullMdm.Tests;

public class TicketsTests
{
    // The engine's current user; the API only reads it.
    private static void LogInAs(FullMdmHost host, IUser user) =>
        ((EngineSecurityManager)host.Registry.PropertiesModelRegistry.SecurityModelRegistry.SecurityManager).CurrentUser = user.WrapperUser;

    /// <summary>
    /// Assert.Single both finds the command and fails unless exactly one has that name; the comment
    /// becomes the body of the event the command logs.
    /// </summary>
    private static void Execute(ITicket ticket, string command, string comment = null) =>
        Assert.Single(ticket.Commands, c => c.Name == command).Execute(comment);

    [Fact]
    public void TicketIsCreatedForAStructureItemNumberedAndListed()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        // A new ticket is expected to be inactive, owned by the current user, numbered 1 and
        // logged with one Created event.
        var ticket = manager.CreateTicket(group.GetDefaultLocation());
        ticket.Name = "Add M10 bolts";

        Assert.Equal("Add M10 bolts", ticket.Name);
        Assert.Equal(TicketStatus.Inactive, ticket.Status);
        Assert.Same(host.Session.SecurityManager.CurrentUser, ticket.Creator);
        Assert.Equal(group.GetDefaultLocation(), ticket.StructureItemLocation);
        Assert.Equal("1", ticket.Number);
        Assert.Same(ticket, Assert.Single(manager.AllTickets));
        Assert.Same(ticket, Assert.Single(manager.MyInactiveTickets));
        Assert.Empty(manager.MyOutgoingTickets);
        Assert.Equal("Created", Assert.Single(ticket.SystemEvents).Header);
        Assert.Same(objects.GetKnownConcept(KnownConceptKind.Ticket), Assert.Single(ticket.InheritedConcepts));
    }

    [Fact]
    public void TicketIsExecutedApprovedAndLoggedForItsObject()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var security = host.Session.SecurityManager;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var group = reference.CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M10x40");
        var executor = security.CreateUser("petrov", "secret", false);
        var approver = security.CreateUser("sidorov", "secret", false);
        var checkers = security.CreateRole("Checkers");
        checkers.AddUser(approver);
        // The reference's settings name the executor as accountable, and the Check stage names the
        // Checkers role, which is how approver takes over after Complete.
        var settings = manager.GetAccountableUsersSettingsFor(reference);
        Assert.True(settings.Container.AddSecurityElement(executor));
        settings.CreateApprovementStage("Check").Container.AddSecurityElement(checkers);

        var ticket = manager.CreateTicket(group.GetDefaultLocation());
        ticket.Name = "Add M10 bolts";
        ticket.SetObjectLocation(element.GetDefaultLocation(), "about this one");
        // Sending to work activates the ticket and makes the executor accountable; for its creator
        // it becomes outgoing.
        Execute(ticket, "Send to work");
        Assert.Equal(TicketStatus.Active, ticket.Status);
        Assert.Same(executor, ticket.CurrentAccountableUser);
        Assert.Same(ticket, Assert.Single(manager.MyOutgoingTickets));

        LogInAs(host, executor);
        Assert.Same(ticket, Assert.Single(manager.MyIncomingTickets));
        // Completing passes the ticket to the approver and moves it to the executor's processed
        // list.
        Execute(ticket, "Complete");
        Assert.Same(approver, ticket.CurrentAccountableUser);
        Assert.Same(ticket, Assert.Single(manager.MyProcessedTickets));

        LogInAs(host, approver);
        // Approving ends the process: Completed status, no accountable user, both steps done, and
        // five events in order.
        Execute(ticket, "Approve", "fine");
        Assert.Equal(TicketStatus.Completed, ticket.Status);
        Assert.Null(ticket.CurrentAccountableUser);
        Assert.All(ticket.BusinessProcessDisplayItems, item => Assert.True(item.IsCompleted));
        Assert.Equal(new[] { "Execution", "Check" }, ticket.BusinessProcessDisplayItems.Select(i => i.TaskName));
        Assert.Equal(new[] { "Created", "Object location changed", "Send to work", "Complete", "Approve" }, ticket.SystemEvents.Select(e => e.Header));
        Assert.Equal("fine", ticket.SystemEvents.Last().Body);
        // Since an object location was set, the element's tickets log records the completed
        // ticket.
        var record = Assert.Single(manager.GetTicketsLog(element).CompletedTicketRecords);
        Assert.Same(ticket, record.Ticket);
        Assert.Equal(("Add M10 bolts", "1"), (record.TicketName, record.TicketNumber));
        Assert.Same(element, record.Log.Owner);
    }

    [Fact]
    public void TicketsTablesShowTheTicketsOfTheirList()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var location = objects.CreateReference("Parts").GetDefaultLocation();
        var first = manager.CreateTicket(location);
        var second = manager.CreateTicket(location);

        var all = Fill(manager.CreateAllTicketsTableAsync());

        // Rows are expected in creation order.
        Assert.Equal(new[] { first, second }, all.Rows.Select(r => r.Owner));
        // Both tickets are still inactive, so none is outgoing yet.
        Assert.Equal(2, Fill(manager.CreateMyInactiveTicketsTableAsync()).RowsCount);
        Assert.Equal(0, Fill(manager.CreateMyOutgoingTicketsTableAsync()).RowsCount);
    }

    [Fact]
    public void TicketTakesADynamicPropertyOfARealizedConceptAndHasNoScopes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        var remark = objects.PropDefCatalog.CreatePropDefGroup("Ticket data").CreateStringPropertyDefinition("Remark", "RMK");
        var review = objects.CreateConcept("Review", "REVIEW");
        var source = review.GetContractPropertySource(review.CreatePropertySource(remark));
        ticket.RealizeContract(review);

        // Adding fails while the source is not dynamic and succeeds after IsDynamic is set.
        Assert.Throws<WrappersException>(() => ticket.AddDynamicProperty(source));
        source.IsDynamic = true;
        ticket.AddDynamicProperty(source);
        Assert.Empty(ticket.Scopes);
    }

    /// <summary>
    /// Runs the operation and blocks until it ends; RethrowException raises any exception from the
    /// build before the table is returned.
    /// </summary>
    private static ITable Fill(IAsyncOperation<ITable> operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
        return operation.Result;
    }
}
