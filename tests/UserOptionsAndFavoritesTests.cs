/*
 * Tests the per-user settings reached through `CurrentUser.Options`: simple flags, the recent
 * list, enum options, the favorites catalog and its tree, per-user table settings, options for
 * restricted lists, and stored conditions. Each test opens its own host. `CreateGroup` supplies a
 * reference, catalog and group path when elements are needed.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class UserOptionsAndFavoritesTests
{
    /// <summary>
    /// Creates a fresh "Parts" reference each time it is called. Each test calls it at most once
    /// per host.
    /// </summary>
    private static IGroup CreateGroup(FullMdmHost host) =>
        host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

    [Fact]
    public void UserOptionsAreKeptPerUser()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var options = security.CurrentUser.Options;

        options.ViewApplicableOnly = true;
        var group = CreateGroup(host);
        var first = group.CreateElement("M6", protection: Protection.None);
        var second = group.CreateElement("M8", protection: Protection.None);
        options.PushRecent(first);
        options.PushRecent(second);

        Assert.Same(options, security.CurrentUser.Options);
        Assert.True(options.ViewApplicableOnly);
        // Recent items come back newest first. `RemoveRecent` returns true only when the item was
        // in the list.
        Assert.Equal(new IAbleToBeRecent[] { second, first }, options.Recent);
        Assert.True(options.RemoveRecent(first));
        Assert.False(options.RemoveRecent(first));
        // A newly created user starts with the flag off, so setting it for the current user does
        // not affect others.
        Assert.False(security.CreateUser("petrov", "secret", false).Options.ViewApplicableOnly);
    }

    [Fact]
    public void EnumOptionsReadBackAsTheyWereSet()
    {
        using var host = FullMdmHost.Open();
        var options = host.Session.SecurityManager.CurrentUser.Options;

        // Goes through every declared value of each enum and checks that it reads back unchanged
        // after being set.
        foreach (var value in Enum.GetValues<ApplyColor>())
        {
            options.ImApplyColor = value;
            Assert.Equal(value, options.ImApplyColor);
        }
        foreach (var value in Enum.GetValues<ColorHighlight>())
        {
            options.ClientColorHighlight = value;
            Assert.Equal(value, options.ClientColorHighlight);
        }
        foreach (var value in Enum.GetValues<ColorTheme>())
        {
            options.ClientColorTheme = value;
            Assert.Equal(value, options.ClientColorTheme);
        }
        foreach (var value in Enum.GetValues<GroupDisplayMode>())
        {
            options.DefaultGroupDisplayMode = value;
            Assert.Equal(value, options.DefaultGroupDisplayMode);
        }
    }

    [Fact]
    public void FavoritesAreAddedGroupedAndMoved()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.SecurityManager.CurrentUser.Options.FavoritesCatalog;
        var element = CreateGroup(host).CreateElement("M8x40", protection: Protection.None);

        var tools = catalog.CreateFavoritesGroup("Tools");
        var bolts = tools.CreateFavoritesGroup("Bolts");
        Assert.True(catalog.AddFavorite(element));
        // Adding the same element twice returns false the second time.
        Assert.False(catalog.AddFavorite(element));
        Assert.True(element.IsInFavorites);
        Assert.True(catalog.BelongsToCurrentUser);
        // Another user's favorites catalog reports that it does not belong to the current user.
        Assert.False(host.Session.SecurityManager.CreateUser("petrov", "secret", false).Options.FavoritesCatalog.BelongsToCurrentUser);
        Assert.Equal(catalog, tools.ParentCatalog);
        Assert.Equal(tools, bolts.ParentGroup);

        Assert.True(element.CanMoveTo(bolts));
        element.MoveTo(bolts);
        Assert.Empty(catalog.Favorites);
        Assert.Equal(element, Assert.Single(bolts.Favorites));
        // `IsThereFavoriteHereOrBelow` and `Contains` look into subgroups too, because the element
        // is in `bolts` at this point.
        Assert.True(catalog.IsThereFavoriteHereOrBelow(element));
        Assert.True(catalog.Contains(element));
        Assert.True(element.CanMoveTo(null));
        element.MoveTo(null);
        Assert.Equal(element, Assert.Single(catalog.Favorites));

        Assert.True(catalog.RemoveFavoriteHereOrBelow(element));
        Assert.False(element.IsInFavorites);
    }

    [Fact]
    public void FavoritesTreeShowsGroupsAndFavoritesOnlyWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var options = host.Session.SecurityManager.CurrentUser.Options;
        var element = CreateGroup(host).CreateElement("M8x40", protection: Protection.None);
        options.FavoritesCatalog.CreateFavoritesGroup("Tools").CreateFavoritesGroup("Bolts").AddFavorite(element);

        var tree = options.GetFavoritesTree();
        // With no argument, the tree shows favorites. With `None`, the nested group node has no
        // children.
        Assert.Equal(FavoritesTreeOptions.ShowFavorites, tree.Options);
        var toolsNode = Assert.Single(tree.RootNode.Children);
        var boltsNode = Assert.Single(toolsNode.Children);
        Assert.Equal(element, Assert.Single(boltsNode.Children).NodeObject);
        var groupsOnly = options.GetFavoritesTree(FavoritesTreeOptions.None);
        Assert.Empty(Assert.Single(Assert.Single(groupsOnly.RootNode.Children).Children).Children);
    }

    [Fact]
    public void TableSettingsAreKeptPerUserAndGoWithTheUser()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var group = catalog.CreateGroup("Bolts");
        var petrov = security.CreateUser("petrov", "secret", false);

        var settings = group.CreateTableSettingsForUser(petrov);
        // A second create call returns the existing settings instead of making new ones.
        Assert.Same(settings, group.CreateTableSettingsForUser(petrov));
        Assert.Same(settings, group.GetTableSettingsForUser(petrov));
        Assert.Equal(group, settings.StructureItem);
        Assert.Equal(petrov, Assert.Single(group.UsersWithOwnTableSettings));
        // Settings made for another user do not count as an override for the current user.
        Assert.False(group.TableSettingsAreOverriddenForCurrentUser);

        // Setting the flag creates settings for the current user, and clearing it removes that
        // user from the list.
        catalog.TableSettingsAreOverriddenForCurrentUser = true;
        Assert.Equal(catalog, catalog.TableSettingsForCurrentUser.StructureItem);
        Assert.Equal(security.CurrentUser, Assert.Single(catalog.UsersWithOwnTableSettings));
        catalog.TableSettingsAreOverriddenForCurrentUser = false;
        Assert.Empty(catalog.UsersWithOwnTableSettings);

        // Deleting the user removes their settings from the group and kills the settings object.
        petrov.Delete();
        Assert.Empty(group.UsersWithOwnTableSettings);
        Assert.False(settings.IsAlive());
    }

    [Fact]
    public void UserHasOptionsForEveryRestrictedListAndMandatoryOnesStayOn()
    {
        using var host = FullMdmHost.Open();
        var additional = host.Session.SecurityManager.CurrentUser.Options.AdditionalUserOptions;
        var list = host.Session.Objects.CreateRestrictedList("Preferred");

        // Each restricted list gets a matching option entry without any explicit call.
        var forList = Assert.Single(additional.UserOptionsForRestrictedLists);
        Assert.Equal(list, forList.RestrictedList);
        forList.IsEnabled = true;
        Assert.True(forList.IsEnabled);
        additional.IsWithoutAllRestrictedLists = true;
        Assert.True(additional.IsWithoutAllRestrictedLists);

        var mandatory = host.Session.Objects.CreateRestrictedList("Approved");
        mandatory.IsMandatory = true;
        var forMandatory = additional.UserOptionsForRestrictedLists.Single(o => o.RestrictedList == mandatory);
        Assert.True(forMandatory.IsMandatory);
        Assert.True(forMandatory.IsEnabled);
        // An entry for a mandatory list is enabled and cannot be switched off. Trying to do so
        // throws.
        Assert.Throws<WrappersException>(() => forMandatory.IsEnabled = false);

        list.Delete();
        // Deleting a list removes its option entry, leaving only the entry for the mandatory list.
        Assert.Equal(forMandatory, Assert.Single(additional.UserOptionsForRestrictedLists));
    }

    [Fact]
    public void StoredConditionKeepsConditionAndScopeInTheUserOptions()
    {
        using var host = FullMdmHost.Open();
        var options = host.Session.SecurityManager.CurrentUser.Options;
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        // An empty condition joined with `And` is enough here, because the test checks only what
        // is stored.
        var condition = host.Session.Objects.CreateComplexCondition(IntersectionType.And, Array.Empty<ICondition>());

        var stored = options.CreateStoredCondition("Bolts", condition, catalog);

        Assert.Equal(stored, Assert.Single(options.StoredConditions));
        Assert.Equal("Bolts", stored.Name);
        Assert.Equal(condition, stored.Condition);
        Assert.Equal(catalog, stored.OwnerScope);
        stored.Delete();
        Assert.Empty(options.StoredConditions);
    }
}
