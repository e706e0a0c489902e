/*
 * Checks the event log root of a new host session: records added by AddRecord or written by other
 * operations land in a session records group of the current user and are found by message text.
 * Records written inside a transaction belong to a transaction group, and each record reports that
 * group's result, which moves from Undefined to the outcome. Further tests cover clearing the log,
 * switching logging off, importing groups and records directly with given times, the event log
 * tree and its filter, errors logged for failed changes, and the message written when a link
 * definition group is moved.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class EventLogTests
{
    [Fact]
    public void RecordsAreWrittenInTheSessionGroupOfTheCurrentUserAndFound()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        var role = host.Session.SecurityManager.CreateRole("Checkers");

        // The role passed as third argument becomes the record's logged object; the user is not
        // passed and is taken from the session's current user.
        log.AddRecord("hello log", EventRecordType.Event, role);

        var record = Assert.Single(log.FindEventRecordsContainsMessage("hello log"));
        // The root has a single child, the session group of this host, and it holds the record.
        var session = Assert.IsAssignableFrom<ISessionRecordsGroup>(Assert.Single(log.Children));
        Assert.Contains(record, session.EventRecords);
        Assert.Equal(host.Session.SecurityManager.CurrentUser, session.User);
        Assert.Equal(host.Session.SecurityManager.CurrentUser, record.User);
        Assert.Equal(role, record.LoggedObject);
        Assert.Equal(EventRecordType.Event, record.Type);
        // Creating the role wrote a record of its own, whose message contains "RoleCreated" and
        // which points at the role.
        Assert.Contains(log.FindEventRecordsContainsMessage("RoleCreated"), r => r.LoggedObject == role);
    }

    [Fact]
    public void TransactionsAreLoggedAsGroupsWithTheirResult()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;

        var transaction = host.Session.Objects.StartTransaction();
        host.Session.SecurityManager.CreateRole("Temporary");
        // The record is written as soon as the role is created inside the open transaction, and
        // its result stays Undefined until the transaction ends.
        var record = Assert.Single(log.FindEventRecordsContainsMessage("Temporary"));
        Assert.Equal(TransactionRecordsGroupResult.Undefined, record.Result);
        // After rollback the same record object reports RolledBack and is still in the log, so the
        // result is read from its transaction group rather than fixed when written.
        transaction.Rollback();

        Assert.Equal(TransactionRecordsGroupResult.RolledBack, record.Result);
        var session = Assert.IsAssignableFrom<ISessionRecordsGroup>(Assert.Single(log.Children));
        var group = Assert.Single(session.TransactionRecordsGroups);
        Assert.Contains(record, group.EventRecords);
        Assert.Equal(host.Session.SecurityManager.CurrentUser, group.User);
    }

    [Fact]
    public void AfterClearingTheLogNewRecordsAreWrittenAndFound()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        log.AddRecord("before", EventRecordType.Event);

        // ClearLog drops the earlier record; the next record starts a single new session group
        // under the root.
        log.ClearLog();
        log.AddRecord("after", EventRecordType.Event);

        Assert.Empty(log.FindEventRecordsContainsMessage("before"));
        Assert.Single(log.FindEventRecordsContainsMessage("after"));
        Assert.Single(log.Children);
    }

    [Fact]
    public void LoggingSwitchedOffWritesNothingAndCannotBeSwitchedInsideATransaction()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;

        // While logging is off, added records are not stored at all, so "silent" is never found.
        log.IsLoggingEnabled = false;
        log.AddRecord("silent", EventRecordType.Event);
        var transaction = host.Session.Objects.StartTransaction();
        // Switching logging back on inside an open transaction throws, so the transaction is
        // rolled back before the switch succeeds.
        Assert.ThrowsAny<Exception>(() => log.IsLoggingEnabled = true);
        transaction.Rollback();
        log.IsLoggingEnabled = true;
        log.AddRecord("loud", EventRecordType.Event);

        Assert.Empty(log.FindEventRecordsContainsMessage("silent"));
        Assert.Single(log.FindEventRecordsContainsMessage("loud"));
    }

    [Fact]
    public void RecordsAddedDirectlyTakeTheirGroupsResultAndAreFoundByDate()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        var user = host.Session.SecurityManager.CreateUser("petrov", "pw", false);
        var day = new DateTime(2020, 5, 1, 10, 0, 0);

        // Directly added groups and records take the given times, user and result instead of
        // current ones; with null passed as logged object, the record reports the given user as
        // its logged object.
        var session = log.AddSessionRecordsGroupDirectly("Module", "Machine", user, day, day.AddHours(1), SessionRecordsGroupResult.Closed);
        var transaction = session.AddTransactionRecordsGroupDirectly(day, day.AddMinutes(1), TransactionRecordsGroupResult.Commited);
        var record = transaction.AddEventRecordDirectly("imported", day, user, EventRecordType.Error, null);

        Assert.Equal(user, record.LoggedObject);
        // The record's result is the Commited result of the transaction group it was added to.
        Assert.Equal(TransactionRecordsGroupResult.Commited, record.Result);
        // The date-range overload finds the record only when its time falls inside the range: a
        // day on either side finds it, the following day finds nothing.
        Assert.Single(log.FindEventRecordsContainsMessage("imported", day.AddDays(-1), day.AddDays(1)));
        Assert.Empty(log.FindEventRecordsContainsMessage("imported", day.AddDays(1), day.AddDays(2)));
        // Deleting the transaction group removes it from its session group.
        transaction.Delete();
        Assert.Empty(session.TransactionRecordsGroups);
    }

    [Fact]
    public void EventLogTreeShowsTheRecordsByMessageAndFiltersThem()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        log.AddRecord("alpha", EventRecordType.Event);
        log.AddRecord("beta", EventRecordType.Event);
        var tree = host.Session.Objects.CreateEventLogTree();

        var session = Assert.Single(tree.RootNode.Children);
        // The tree has one session node, whose children show the record messages as display names
        // in the order they were added.
        Assert.Equal(new[] { "alpha", "beta" }, session.Children.Select(node => node.DisplayName));
        // The filter text "ALP" matches "alpha" despite the case difference; with the start a day
        // back and a null end, only the alpha record remains under the single session node.
        tree.Filter("ALP", DateTime.Now.AddDays(-1), null);
        Assert.Equal("alpha", Assert.Single(Assert.Single(tree.RootNode.Children).Children).DisplayName);
    }

    [Fact]
    public void AFailedChangeIsLoggedAsAnErrorAndTheChangeStillFails()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        var security = host.Session.SecurityManager;
        security.CreateUser("twin", "pw", false);

        // A duplicate user name throws, yet an Error record containing "UserCreationError" stays
        // in the log.
        Assert.ThrowsAny<Exception>(() => security.CreateUser("twin", "pw", false));
        var user = security.CreateDomainUser("domain-user");
        // Setting a password on a domain user throws, and the logged error names that user as its
        // logged object.
        Assert.ThrowsAny<Exception>(() => user.SetPassword("pw"));

        Assert.Equal(EventRecordType.Error, Assert.Single(log.FindEventRecordsContainsMessage("UserCreationError")).Type);
        var passwordError = Assert.Single(log.FindEventRecordsContainsMessage("UserPasswordChangingError"));
        Assert.Equal(user, passwordError.LoggedObject);
    }

    [Fact]
    public void MovingALinkDefinitionGroupUnderAnotherLogsTheNewParentsName()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.LinkDefCatalog;
        var assembly = catalog.CreateLinkDefGroup("Assembly");
        var other = catalog.CreateLinkDefGroup("Other");

        other.MoveTo(assembly);

        // Moving "Other" under "Assembly" writes a record whose message starts with the event code
        // and the moved group's name and ends with the new parent's name, parts separated by "; ".
        var record = Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("LinkDefGroupClassificationMoved"));
        Assert.StartsWith("LinkDefGroupClassificationMoved: Other; ", record.Message);
        Assert.EndsWith("; Assembly", record.Message);
    }
}
