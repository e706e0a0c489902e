using FullMdm.Example;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Xunit;

namespace FullMdm.Tests;

public class StorageTests
{
    private const string NeedsSecurityRegistry = "The event logger asks the security model registry for the current user (security stand-in, h19).";

    [Fact]
    public void StorageOptionsAreKept()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;

        storage.AllowDuplicateNames = CanDoEnum.No;
        storage.AllowPropertyDefinitionDuplicateNames = CanDoEnum.Yes;
        storage.DoAutoCreatePart = CanDoEnum.AskUser;
        storage.RecalculateDoubleAfterMeasureUnitChanged = true;

        Assert.Same(storage, host.Session.Storage);
        Assert.Equal(CanDoEnum.No, storage.AllowDuplicateNames);
        Assert.Equal(CanDoEnum.Yes, storage.AllowPropertyDefinitionDuplicateNames);
        Assert.Equal(CanDoEnum.AskUser, storage.DoAutoCreatePart);
        Assert.True(storage.RecalculateDoubleAfterMeasureUnitChanged);
        Assert.Equal(("InMemory", "memory"), (storage.DbmsType, storage.Server));
        Assert.StartsWith("FullMdm-", storage.Database);
    }

    [Fact]
    public void ComponentLibraryIsSetAndLoggedOnlyWhenItChanges()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;

        storage.ComponentLibrary = "Parts";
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
        new Subscriber(storage.SubscriptionsManager) { EventProcessing = (_, _, _, e) => names.Add((e as PropertyEvent)?.PropertyName) }
            .SubscribeTo(storage);

        storage.WrapperStorage.ProductModelLibrary = "Parts";

        Assert.Equal(new[] { "ProductModelLibrary", "ComponentLibrary" }, names);
    }

    [Fact]
    public void DataPatchIsCreatedListedAndAppliedOnce()
    {
        using var host = FullMdmHost.Open();
        var storage = host.Session.Storage;
        var id = Guid.NewGuid();

        var patch = storage.CreateDataPatch("Fix units", "Converts the units", id);

        Assert.Equal(id, patch.WrapperDataPatch.Id);
        Assert.Equal("Fix units", patch.Name);
        Assert.Equal(storage.Version, patch.ProductVersion);
        Assert.Contains(patch, storage.AllDataPatches);
        Assert.False(patch.Applied);

        patch.Apply();

        Assert.True(patch.Applied);
        Assert.NotEqual(default, patch.DateOfApplied);
        Assert.Throws<InvalidOperationException>(() => patch.Apply());
    }

    [Fact]
    public void DataPatchWithEmptyIdGetsANewOne()
    {
        using var host = FullMdmHost.Open();

        var patch = host.Session.Storage.CreateDataPatch("Patch", null, Guid.Empty);

        Assert.NotEqual(Guid.Empty, patch.WrapperDataPatch.Id);
    }

    [Fact]
    public void SimilarCharactersAreAddedAndDeleted()
    {
        using var host = FullMdmHost.Open();
        var table = host.Session.Storage.SimilarCharactersTable;

        table.AddSimilarCharacters('0', 'O');
        table.AddSimilarCharacters('1', 'l');
        table.DeleteSimilarCharacters('0');

        var pair = Assert.Single(table.SimilarCharactersItems);
        Assert.Equal(('1', 'l'), (pair.SourceSymbol, pair.SimilarSymbol));
    }

    [Fact]
    public void UseTableIsSetAndLoggedOnlyWhenItChanges()
    {
        using var host = FullMdmHost.Open();
        var table = host.Session.Storage.SimilarCharactersTable;

        table.UseTable = true;
        table.UseTable = true;

        Assert.True(table.UseTable);
        Assert.Single(host.Registry.EventLogRecordsModelRegistry.EventLogRoot.FindEventRecordsContainsMessage("SimilarCharactersTablePropertyChanged"));
    }

    [Fact]
    public void MailNotificationSettingsAreKept()
    {
        using var host = FullMdmHost.Open();
        var notifications = host.Session.Objects.NotificationSystem;
        var mail = notifications.MailNotificationSystem;

        notifications.NotificationTypes = NotificationTypes.Email;
        mail.Host = "mail.example";
        mail.Port = 587;
        mail.From = "mdm@mail.example";
        mail.AuthenticationMechanism = MailAuthenticationMechanism.PasswordWithSasl;
        mail.Login = "mdm";
        mail.SecureSocketOptions = MailSecureSocketOptions.StartTls;
        mail.BodyEncoding = MailBodyEncoding.Windows1251;
        mail.TestConnection();

        Assert.Equal(NotificationTypes.Email, notifications.NotificationTypes);
        Assert.Same(mail, notifications.MailNotificationSystem);
        Assert.Equal(("mail.example", 587, "mdm"), (mail.Host, mail.Port, mail.Login));
        Assert.Equal(MailAuthenticationMechanism.PasswordWithSasl, mail.AuthenticationMechanism);
        Assert.Equal(MailSecureSocketOptions.StartTls, mail.SecureSocketOptions);
        Assert.Equal(MailBodyEncoding.Windows1251, mail.BodyEncoding);
    }

    [Fact]
    public void NotificationTypesCanBeSwitchedOffAgain()
    {
        using var host = FullMdmHost.Open();
        var notifications = host.Session.Objects.NotificationSystem;

        notifications.NotificationTypes = NotificationTypes.Email;
        notifications.NotificationTypes = NotificationTypes.None;

        Assert.Equal(NotificationTypes.None, notifications.NotificationTypes);
    }
}
