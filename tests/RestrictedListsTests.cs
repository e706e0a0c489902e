/*
 * Xunit tests for restricted lists. Each test opens a host and builds lists, elements, documents
 * and roles. They then check list owners, per-role flags, statistics, event-log records, copying,
 * and cleanup after a delete. Journal checks search EventLogRoot for records whose message
 * contains a given text.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class RestrictedListsTests
{
    /// <summary>
    /// Walks the same Parts/Fasteners/Bolts path on each call and creates an element with
    /// Protection.None in the Bolts group.
    /// </summary>
    private static IElement CreateElement(FullMdmHost host, string name = "M8x40") =>
        host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement(name, protection: Protection.None);

    [Fact]
    public void RestrictedListHoldsOwnersAndRoleValuesAndCountsThem()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = CreateElement(host);
        var role = host.Session.SecurityManager.CreateRole("Designers");

        var list = objects.CreateRestrictedList("Preferred", "PREF");
        list.AddOwner(element);
        // The role already has an item on the list without any add call, and setting it true
        // includes the role.
        var roleItem = list.RestrictedListRoleItems.Single(i => i.Role == role);
        roleItem.Value = true;

        Assert.Contains(list, objects.AllRestrictedLists);
        Assert.Equal(list, objects.GetByCode<IRestrictedList>("PREF"));
        Assert.Equal(element, Assert.Single(list.Owners));
        var ownerItem = Assert.Single(element.RestrictedListItems);
        Assert.True(ownerItem.Value);
        Assert.Equal(list, ownerItem.RestrictedList);
        Assert.Equal(list, roleItem.RestrictedList);
        // The statistic reports one element owner and one role set to true.
        Assert.Contains(list.Statistic, s => s.Count == 1 && s.Message == "Element");
        Assert.Contains(list.Statistic, s => s.Count == 1 && s.Message == "Role");

        // Removing the owner also removes the element's own list item.
        list.RemoveOwner(element);
        Assert.Empty(list.Owners);
        Assert.Empty(element.RestrictedListItems);
    }

    [Fact]
    public void ListWithoutCodeGetsOneAndEditsAreJournaledOnlyWhenTheyChangeSomething()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;

        var list = host.Session.Objects.CreateRestrictedList("Preferred");
        // A list created without a code gets a GUID string as its code.
        Assert.True(Guid.TryParse(list.Code, out _));
        Assert.Single(log.FindEventRecordsContainsMessage("RestrictedListCreated"));

        // Setting the same name and the same false mandatory flag writes no change record.
        list.Name = "Preferred";
        list.IsMandatory = false;
        Assert.Empty(log.FindEventRecordsContainsMessage("RestrictedListPropertyChanged"));

        list.Name = "Approved";
        list.IsMandatory = true;
        Assert.Equal("Approved", list.Name);
        Assert.True(list.IsMandatory);
        // Each real change writes one record. The trailing colon in the search keeps the
        // WithoutValues record kind out of the count.
        Assert.Equal(2, log.FindEventRecordsContainsMessage("RestrictedListPropertyChanged:").Count());

        // A description change is journaled under a record kind that leaves out the new text.
        list.Description = "{\\rtf1 secret}";
        var record = Assert.Single(log.FindEventRecordsContainsMessage("RestrictedListPropertyChangedWithoutValues"));
        Assert.DoesNotContain("secret", record.Message);
    }

    [Fact]
    public void OwnerAndRoleValuesAreJournaledByKindAndOwnerLeavesTheListWithFalse()
    {
        using var host = FullMdmHost.Open();
        var log = host.Session.Objects.EventLogRoot;
        var element = CreateElement(host);
        var role = host.Session.SecurityManager.CreateRole("Designers");
        var list = host.Session.Objects.CreateRestrictedList("Preferred");
        list.AddOwner(element);

        // Setting the owner's item to false takes the element off the list, and the change is
        // journaled as a reference value change.
        Assert.Single(element.RestrictedListItems).Value = false;
        Assert.Empty(list.Owners);
        Assert.Single(log.FindEventRecordsContainsMessage("RestrictedListForReferenceValueChanged"));

        list.RestrictedListRoleItems.Single(i => i.Role == role).Value = true;
        Assert.Single(log.FindEventRecordsContainsMessage("RestrictedListForRoleValueChanged"));

        // The item with no role is journaled as a list property change, not as a role value
        // change.
        list.RestrictedListRoleItems.Single(i => i.Role == null).Value = true;
        Assert.Single(log.FindEventRecordsContainsMessage("RestrictedListPropertyChanged"));

        var later = host.Session.SecurityManager.CreateRole("Testers");
        // A role created after the list already has an item on it, holding true. Deleting the role
        // removes that item.
        Assert.True(list.RestrictedListRoleItems.Single(i => i.Role == later).Value);
        later.Delete();
        Assert.DoesNotContain(list.RestrictedListRoleItems, i => i.Role == later);
    }

    [Fact]
    public void CopiesTakeTheListsOfTheirOriginalWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var list = host.Session.Objects.CreateRestrictedList("Preferred");
        var document = host.Session.Objects.CreateReference("Parts").DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocument("D-1");
        list.AddOwner(document);

        // Only the copy made with RestrictedLists joins the list. D-3 is copied without that
        // option and stays off it.
        var copy = document.CopyTo(document.OwnerGroup, "D-2", ClassificationItemCopyingOptions.RestrictedLists);
        document.CopyTo(document.OwnerGroup, "D-3");

        Assert.Equal(new IGroupPropertyOwner[] { document, copy }, list.Owners);
    }

    [Fact]
    public void DeletedListAndDeletedOwnerLeaveNoItemsBehind()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = CreateElement(host);
        var other = CreateElement(host, "M10");
        var list = objects.CreateRestrictedList("Preferred");
        list.AddOwner(element);
        list.AddOwner(other);

        // Deleting an owner takes it off the list. Deleting the list then removes the remaining
        // owner items and writes one RestrictedListDeleted record.
        other.Delete();
        Assert.Equal(element, Assert.Single(list.Owners));

        list.Delete();
        Assert.DoesNotContain(list, objects.AllRestrictedLists);
        Assert.Empty(element.RestrictedListItems);
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("RestrictedListDeleted"));
    }
}
