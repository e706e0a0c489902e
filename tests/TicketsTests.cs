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

    private static void Execute(ITicket ticket, string command, string comment = null) =>
        Assert.Single(ticket.Commands, c => c.Name == command).Execute(comment);

    [Fact]
    public void TicketIsCreatedForAStructureItemNumberedAndListed()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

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
        var settings = manager.GetAccountableUsersSettingsFor(reference);
        Assert.True(settings.Container.AddSecurityElement(executor));
        settings.CreateApprovementStage("Check").Container.AddSecurityElement(checkers);

        var ticket = manager.CreateTicket(group.GetDefaultLocation());
        ticket.Name = "Add M10 bolts";
        ticket.SetObjectLocation(element.GetDefaultLocation(), "about this one");
        Execute(ticket, "Send to work");
        Assert.Equal(TicketStatus.Active, ticket.Status);
        Assert.Same(executor, ticket.CurrentAccountableUser);
        Assert.Same(ticket, Assert.Single(manager.MyOutgoingTickets));

        LogInAs(host, executor);
        Assert.Same(ticket, Assert.Single(manager.MyIncomingTickets));
        Execute(ticket, "Complete");
        Assert.Same(approver, ticket.CurrentAccountableUser);
        Assert.Same(ticket, Assert.Single(manager.MyProcessedTickets));

        LogInAs(host, approver);
        Execute(ticket, "Approve", "fine");
        Assert.Equal(TicketStatus.Completed, ticket.Status);
        Assert.Null(ticket.CurrentAccountableUser);
        Assert.All(ticket.BusinessProcessDisplayItems, item => Assert.True(item.IsCompleted));
        Assert.Equal(new[] { "Execution", "Check" }, ticket.BusinessProcessDisplayItems.Select(i => i.TaskName));
        Assert.Equal(new[] { "Created", "Object location changed", "Send to work", "Complete", "Approve" }, ticket.SystemEvents.Select(e => e.Header));
        Assert.Equal("fine", ticket.SystemEvents.Last().Body);
        var record = Assert.Single(manager.GetTicketsLog(element).CompletedTicketRecords);
        Assert.Same(ticket, record.Ticket);
        Assert.Equal(("Add M10 bolts", "1"), (record.TicketName, record.TicketNumber));
        Assert.Same(element, record.Log.Owner);
    }

    [Fact]
    public void CommentsAreAnsweredEditedAndDeletedByTheirAuthor()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        var other = host.Session.SecurityManager.CreateUser("petrov", "secret", false);

        var comment = ticket.CreateComment("Which sizes?");
        var answer = comment.CreateComment("M10 only");
        answer.Body = "M10 and M12";

        Assert.Same(comment, Assert.Single(ticket.Comments));
        Assert.Equal(TicketMessageType.Comment, comment.MessageType);
        Assert.Contains(comment, ticket.Messages);
        Assert.Same(answer, Assert.Single(comment.Messages));
        Assert.Same(comment, answer.Owner);
        Assert.True(answer.IsEdited);
        Assert.Same(host.Session.SecurityManager.CurrentUser, answer.Author);
        Assert.False(ticket.SystemEvents.Single().CanEdit);

        LogInAs(host, other);
        Assert.False(comment.CanEdit);
        Assert.Throws<WrappersException>(() => comment.Delete());

        LogInAs(host, ticket.Creator);
        answer.Delete();
        Assert.Empty(comment.Messages);
        comment.Delete();
        Assert.Empty(ticket.Comments);
    }

    [Fact]
    public void ContractIsRealizedOnceAndOwnPropertyComesAndGoes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        var review = objects.CreateConcept("Review");
        var label = objects.PropDefCatalog.CreatePropDefGroup("Tickets extra").CreateStringPropertyDefinition("Label", "LBL");

        var realization = ticket.RealizeContract(review);
        ticket.CreateOwnProperty(label);

        Assert.NotNull(realization);
        Assert.Same(realization, ticket.GetContractRealization(review));
        Assert.Contains(review, ticket.AllContracts);
        Assert.Same(label, Assert.Single(ticket.GetProperties()).Definition);
        Assert.True(ticket.DeleteOwnProperty(label));
        Assert.True(ticket.DerealizeContract(review));
        Assert.DoesNotContain(review, ticket.AllContracts);
    }

    [Fact]
    public void ConceptsAppointedToTicketsReachEveryTicket()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var ticket = manager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        var urgent = objects.CreateConcept("Urgent");

        var appointed = manager.ConceptAppointer.AddAppointedConcept(urgent);

        Assert.Same(urgent, appointed.Concept);
        Assert.Contains(urgent, ticket.InheritedConcepts);
        Assert.Contains(urgent, ticket.AllContracts);
        Assert.True(manager.ConceptAppointer.RemoveAppointedConcept(urgent));
        Assert.DoesNotContain(urgent, ticket.AllContracts);
    }

    [Fact]
    public void StructureItemSettingsAreInheritedUntilOverridden()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var bolts = reference.CreateCatalog("Fasteners").CreateGroup("Bolts");
        var long_ = bolts.CreateGroup("Long");
        var boss = host.Session.SecurityManager.CreateUser("boss", "secret", false);
        var petrov = host.Session.SecurityManager.CreateUser("petrov", "secret", false);
        manager.GetAccountableUsersSettingsFor(reference).Container.AddSecurityElement(boss);
        var settings = manager.GetAccountableUsersSettingsFor(bolts);

        Assert.True(manager.GetAccountableUsersSettingsFor(reference).IsRoot);
        Assert.Throws<WrappersException>(() => manager.GetAccountableUsersSettingsFor(reference).IsOverriden = false);
        Assert.Same(reference, settings.InheritedFrom);
        Assert.True(settings.Container.IsReadOnly);
        Assert.False(settings.Container.AddSecurityElement(petrov));
        Assert.Throws<WrappersException>(() => settings.CreateApprovementStage("Check"));
        Assert.Same(boss, manager.CreateTicket(long_.GetDefaultLocation()).BusinessProcessDisplayItems[0].CurrentAccountableUser);

        settings.IsOverriden = true;
        Assert.True(settings.Container.AddSecurityElement(petrov));
        Assert.False(settings.Container.CanAddSecurityElement(petrov));
        settings.CreateApprovementStage("Check");

        Assert.Same(bolts, manager.GetAccountableUsersSettingsFor(long_).InheritedFrom);
        var ticket = manager.CreateTicket(long_.GetDefaultLocation());
        Assert.Same(petrov, ticket.BusinessProcessDisplayItems[0].CurrentAccountableUser);
        Assert.Equal(new[] { "Execution", "Check" }, ticket.BusinessProcessDisplayItems.Select(i => i.TaskName));
        settings.CanEditBusinessProcess = false;
        Assert.False(ticket.CanAddApprovementStage);
        Assert.Throws<WrappersException>(() => ticket.AddApprovementStage());
    }

    [Fact]
    public void ReturnGoesBackToTheExecutorAndRejectionNeedsAComment()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var me = host.Session.SecurityManager.CurrentUser;
        manager.GetAccountableUsersSettingsFor(reference).Container.AddSecurityElement(me);
        var ticket = manager.CreateTicket(reference.GetDefaultLocation());
        Assert.True(ticket.CanAddApprovementStage);
        ticket.AddApprovementStage();
        ticket.BusinessProcessDisplayItems[1].CurrentAccountableUser = me;
        Execute(ticket, "Send to work");
        Execute(ticket, "Complete");

        var returnCommand = Assert.Single(ticket.Commands, c => c.Name == "Return");
        Assert.True(returnCommand.IsUserCommentNeeded);
        Assert.Throws<WrappersException>(() => returnCommand.Execute(""));
        returnCommand.Execute("not yet");

        Assert.Equal(TicketStatus.Returned, ticket.Status);
        Assert.All(ticket.BusinessProcessDisplayItems, item => Assert.False(item.IsCompleted));
        Assert.Equal(new[] { "Complete", "Reject" }, ticket.Commands.Select(c => c.Name));
        Assert.Throws<WrappersException>(() => Execute(ticket, "Reject", " "));
        Execute(ticket, "Reject", "wrong place");
        Assert.Equal(TicketStatus.Rejected, ticket.Status);
        Assert.Empty(ticket.Commands);
        Assert.Same(ticket, Assert.Single(manager.MyFinishedTickets));
    }

    [Fact]
    public void OnlyTheCreatorChangesARunningTicketAndOnlyDraftsAreDeleted()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var petrov = host.Session.SecurityManager.CreateUser("petrov", "secret", false);
        manager.GetAccountableUsersSettingsFor(reference).Container.AddSecurityElement(petrov);
        var draft = manager.CreateTicket(reference.GetDefaultLocation());
        var ticket = manager.CreateTicket(reference.GetDefaultLocation());
        Execute(ticket, "Send to work");

        Assert.False(ticket.CanDelete);
        Assert.Throws<WrappersException>(() => ticket.Delete());
        LogInAs(host, petrov);
        Assert.False(ticket.CanEditName);
        Assert.Throws<WrappersException>(() => ticket.Name = "mine");
        Assert.False(ticket.CanRevoke);
        Assert.False(draft.CanDelete);

        LogInAs(host, ticket.Creator);
        draft.Delete();
        Assert.Same(ticket, Assert.Single(manager.AllTickets));
        ticket.Revoke("not needed");
        Assert.Equal(TicketStatus.Canceled, ticket.Status);
        Assert.False(ticket.CanComment);
        Assert.Throws<WrappersException>(() => ticket.CreateComment("too late"));
        Assert.Throws<WrappersException>(() => ticket.Name = "again");
    }

    [Fact]
    public void AccountableUserIsChosenAmongTheAvailableOnes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var security = host.Session.SecurityManager;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var design = security.CreateDepartment("Design");
        var engineer = design.CreatePosition("Engineer");
        var petrov = security.CreateUser("petrov", "secret", false);
        var sidorov = security.CreateUser("sidorov", "secret", false);
        var outsider = security.CreateUser("outsider", "secret", false);
        engineer.AddUser(petrov);
        engineer.AddUser(sidorov);
        manager.GetAccountableUsersSettingsFor(reference).Container.AddSecurityElement(design);
        var ticket = manager.CreateTicket(reference.GetDefaultLocation());
        var execution = ticket.BusinessProcessDisplayItems[0];

        Assert.Equal(new[] { petrov, sidorov }, execution.AvailableAccountableUsers);
        Assert.Throws<WrappersException>(() => execution.CurrentAccountableUser = outsider);
        Assert.False(execution.CanDelete);
        Execute(ticket, "Send to work");
        Assert.True(ticket.CanEditCurrentAccountableUser);
        ticket.SetCurrentAccountableUser(sidorov, "on holiday");
        Assert.Same(sidorov, ticket.CurrentAccountableUser);
        Assert.Equal("on holiday", ticket.SystemEvents.Last().Body);

        LogInAs(host, petrov);
        Assert.False(ticket.CanEditCurrentAccountableUser);
        Assert.Empty(manager.MyIncomingTickets);
    }

    [Fact]
    public void NumeratorStartsAtItsStartNumberAndFollowsItsTemplate()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var location = objects.CreateReference("Parts").GetDefaultLocation();
        var numerator = manager.Numerator;

        numerator.CounterStartNumber = 100;
        numerator.NumberTemplate = "T-{0:D5}";
        Assert.Throws<WrappersException>(() => numerator.NumberTemplate = "T-");

        Assert.Equal("T-00100", manager.CreateTicket(location).Number);
        Assert.Equal("T-00101", manager.CreateTicket(location).Number);
        numerator.ResetCounter();
        Assert.Equal(100UL, numerator.Counter);
        Assert.Equal("T-00101", manager.CreateTicket(location).Number);
    }

    [Fact]
    public void TicketsStayOnStructureItems()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var manager = objects.TicketsManager;
        var reference = objects.CreateReference("Parts");
        var bolts = reference.CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = bolts.CreateElement("M10x40");
        var petrov = host.Session.SecurityManager.CreateUser("petrov", "secret", false);
        var settings = manager.GetAccountableUsersSettingsFor(bolts);
        settings.IsOverriden = true;
        settings.Container.AddSecurityElement(petrov);
        var ticket = manager.CreateTicket(reference.GetDefaultLocation());

        Assert.Throws<WrappersException>(() => manager.CreateTicket(element.GetDefaultLocation()));
        Assert.Throws<WrappersException>(() => ticket.SetStructureItemLocation(element.GetDefaultLocation(), null, true, true));
        ticket.SetStructureItemLocation(bolts.GetDefaultLocation(), "moved", false, false);
        Assert.Null(ticket.BusinessProcessDisplayItems[0].CurrentAccountableUser);
        Assert.Equal(bolts.GetDefaultLocation(), ticket.StructureItemLocation);

        settings.CreateApprovementStage("Check");
        ticket.SetStructureItemLocation(bolts.GetDefaultLocation(), "executors only", true, false);
        Assert.Same(petrov, Assert.Single(ticket.BusinessProcessDisplayItems).CurrentAccountableUser);
        ticket.SetStructureItemLocation(bolts.GetDefaultLocation(), "approvers only", false, true);
        Assert.Equal("Check", ticket.BusinessProcessDisplayItems[1].TaskName);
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

        Assert.Equal(new[] { first, second }, all.Rows.Select(r => r.Owner));
        Assert.Equal(2, Fill(manager.CreateMyInactiveTicketsTableAsync()).RowsCount);
        Assert.Equal(0, Fill(manager.CreateMyOutgoingTicketsTableAsync()).RowsCount);
    }

    private static ITable Fill(IAsyncOperation<ITable> operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
        return operation.Result;
    }
}
