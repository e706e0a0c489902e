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
        ticket.Priority = TicketPriority.High;

        Assert.Equal("Add M10 bolts", ticket.Name);
        Assert.Equal(TicketStatus.Inactive, ticket.Status);
        Assert.Equal(TicketPriority.High, ticket.Priority);
        Assert.Same(host.Session.SecurityManager.CurrentUser, ticket.Creator);
        Assert.Equal(group.GetDefaultLocation(), ticket.StructureItemLocation);
        Assert.Equal("1", ticket.Number);
        Assert.Equal(1UL, manager.Numerator.Counter);
        Assert.Same(manager, manager.Numerator.Owner);
        Assert.Same(ticket, Assert.Single(manager.AllTickets));
        Assert.Same(ticket, Assert.Single(manager.MyInactiveTickets));
        Assert.Empty(manager.MyOutgoingTickets);
        Assert.Equal("Created", Assert.Single(ticket.SystemEvents).Header);
        Assert.Same(objects.GetKnownConcept(KnownConceptKind.Ticket), Assert.Single(ticket.InheritedConcepts));
        Assert.Equal("Number", objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Number).Name);
        Assert.Equal("Status", objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.TicketStatus).Name);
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
    public void FilesAreAttachedAndRemoved()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());

        var file = ticket.CreateFile("sketch.txt", new byte[] { 1, 2 });

        Assert.Same(file, Assert.Single(ticket.Files));
        Assert.Equal(new byte[] { 1, 2 }, file.Body);
        Assert.Same(ticket, file.FilesOwner);
        file.Delete();
        Assert.Empty(ticket.Files);
    }

    [Fact]
    public void TicketHoldsPropertyValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        var label = objects.PropDefCatalog.CreatePropDefGroup("Tickets extra").CreateStringPropertyDefinition("Label", "LBL");

        ticket.AssignPropertyValue(label, null, label.CreateStringPropertyValueData("urgent"));

        Assert.Equal("urgent", ((IStringPropertyValue)ticket.GetPropertyValue("LBL")).Value);
        Assert.Same(label, Assert.Single(ticket.Properties).Definition);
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
}
