/*
 * Checks storage settings reached through the session. Option values stay on the same storage
 * object. Library and table properties log a change only when the value changes. A product model
 * library change is raised again as a component library change. Data patches apply once, and mail
 * notification enums read back as set.
 */
using FullMdm.Example;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Xunit;

namespace FullMdm.Tests;

public class StorageTests
{
    [Fact]
    public void StorageOptionsAreKept()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;

        storage.AllowDuplicateNames = CanDoEnum.No;
        storage.DoAutoCreatePart = CanDoEnum.AskUser;

        Assert.Same(storage, host.Session.Storage);
        Assert.Equal(CanDoEnum.No, storage.AllowDuplicateNames);
        Assert.Equal(CanDoEnum.AskUser, storage.DoAutoCreatePart);
    }

    [Fact]
    public void ComponentLibraryIsSetAndLoggedOnlyWhenItChanges()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;

        storage.ComponentLibrary = "Parts";
        // The repeated value is expected to log nothing more, leaving a single StorageBkChanged
        // record.
        storage.ComponentLibrary = "Parts";

        Assert.Equal("Parts", storage.ComponentLibrary);
        Assert.Single(host.Registry.EventLogRecordsModelRegistry.EventLogRoot.FindEventRecordsContainsMessage("StorageBkChanged"));
    }

    [Fact]
    public void ProductModelLibraryChangeIsRaisedAsComponentLibrary()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;
        var names = new List<string>();
        // The subscriber collects the property name of each property event storage raises, so the
        // list records their order.
        new Subscriber(storage.SubscriptionsManager) { EventProcessing = (_, _, _, e) => names.Add((e as PropertyEvent)?.PropertyName) }
            .SubscribeTo(storage);

        // Setting the wrapped storage directly is expected to raise ProductModelLibrary first and
        // then ComponentLibrary.
        storage.WrapperStorage.ProductModelLibrary = "Parts";

        Assert.Equal(new[] { "ProductModelLibrary", "ComponentLibrary" }, names);
    }

    [Fact]
    public void DataPatchIsCreatedListedAndAppliedOnce()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;
        var id = Guid.NewGuid();

        // A new patch takes the storage version as its product version and starts unapplied.
        var patch = storage.CreateDataPatch("Fix units", "Converts the units", id);

        Assert.Equal(id, patch.WrapperDataPatch.Id);
        Assert.Equal("Fix units", patch.Name);
        Assert.Equal(storage.Version, patch.ProductVersion);
        Assert.Contains(patch, storage.AllDataPatches);
        Assert.False(patch.Applied);

        patch.Apply();

        Assert.True(patch.Applied);
        Assert.NotEqual(default, patch.DateOfApplied);
        // A second Apply throws, and a patch created with Guid.Empty as its id is given a nonempty
        // id instead.
        Assert.Throws<InvalidOperationException>(() => patch.Apply());
        Assert.NotEqual(Guid.Empty, storage.CreateDataPatch("Patch", null, Guid.Empty).WrapperDataPatch.Id);
    }

    [Fact]
    public void UseTableIsSetAndLoggedOnlyWhenItChanges()
    {
        using var host = FullMdmHost.Open();
        var table = host.Session.Storage.SimilarCharactersTable;

        table.UseTable = true;
        // As with the component library, repeating true is expected to log a single change.
        table.UseTable = true;

        Assert.True(table.UseTable);
        Assert.Single(host.Registry.EventLogRecordsModelRegistry.EventLogRoot.FindEventRecordsContainsMessage("SimilarCharactersTablePropertyChanged"));
    }

    [Fact]
    public void MailNotificationEnumsAreConvertedBothWays()
    {
        using var host = FullMdmHost.Open();
        var notifications = host.Session.Objects.NotificationSystem;
        var mail = notifications.MailNotificationSystem;

        notifications.NotificationTypes = NotificationTypes.Email;
        mail.AuthenticationMechanism = MailAuthenticationMechanism.PasswordWithSasl;
        mail.SecureSocketOptions = MailSecureSocketOptions.StartTls;
        mail.BodyEncoding = MailBodyEncoding.Windows1251;

        Assert.Equal(NotificationTypes.Email, notifications.NotificationTypes);
        Assert.Equal(MailAuthenticationMechanism.PasswordWithSasl, mail.AuthenticationMechanism);
        Assert.Equal(MailSecureSocketOptions.StartTls, mail.SecureSocketOptions);
        Assert.Equal(MailBodyEncoding.Windows1251, mail.BodyEncoding);
    }
}
