/*
 * Exercises the security manager of a freshly opened session: users, roles, departments, positions
 * and permissions, how they are linked and moved, and which operations are refused. Many tests
 * also check the event log for the records written by creation, moves, deletion and property
 * changes. The session's current user is the administrator, and several tests rely on that, either
 * keeping it or clearing its administrator flag. The last tests cover password-hash accounts, role
 * selection, empty ids and external authorization settings.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class SecurityTests
{
    [Fact]
    public void UsersRolesDepartmentsPositionsAndPermissionsAreCreatedAndLinked()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;

        // The hierarchy runs department, sub-department, position; the user and the role are
        // joined only through the position.
        var department = security.CreateDepartment("Design", code: "D1");
        var bureau = department.CreateSubDepartment("Bureau");
        var position = bureau.CreatePosition("Engineer");
        var role = security.CreateRole("Designers", "Those who design");
        var user = security.CreateUser("ivanov", "secret", false, firstname: "Ivan", lastname: "Ivanov");
        position.AddUser(user);
        position.AddRole(role);
        var permission = security.CreatePermission("Draw");

        Assert.Same(bureau, Assert.Single(department.SubDepartments));
        Assert.Equal(department, bureau.SuperDepartment);
        Assert.Equal(bureau, position.Department);
        // A role reached through a position shows in AllRoles but not in Roles, which holds direct
        // memberships only. The role sees the user the same way, through AllUsers.
        Assert.Contains(role, user.AllRoles);
        Assert.Empty(user.Roles);
        Assert.Contains(user, role.AllUsers);
        // DisplayName puts the last name before the first name.
        Assert.Equal("Ivanov Ivan", user.DisplayName);
        Assert.Equal(user, security.GetUser("ivanov"));
        // The permission gets a code although none was passed, and it has an item for the role
        // created above.
        Assert.False(string.IsNullOrEmpty(permission.Code));
        Assert.Contains(permission.PermissionItems, item => item.Role == role);
    }

    [Fact]
    public void TheAdministratorIsThereFromTheStartAndItsRoleCannotBeDeleted()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var administrator = host.Session.SecurityManager.CurrentUser;

        // The administrator user and the Administrators role exist in a new session, and the role
        // refuses deletion with a WrappersException.
        var administrators = objects.GetKnownRole(KnownRoleKind.Administrators);
        Assert.True(administrator.IsAdministrator);
        Assert.Contains(administrator, administrators.Users);
        Assert.True(host.Session.SecurityManager.CurrentUserCanEditGlobalStructure);
        Assert.Throws<WrappersException>(() => administrators.Delete());
    }

    [Fact]
    public void SqlLoginsAreListedAndImportedAsUsers()
    {
        using var host = FullMdmHost.Open();

        // The host exposes exactly one SQL login. Importing it makes a user with the same login
        // that uses Windows authorization, while an unknown login throws.
        var login = Assert.Single(host.Session.Objects.GetSqlLogins());
        var user = host.Session.SecurityManager.ImportUserFromDb(login.Name);

        Assert.Equal(login.Name, user.Login);
        Assert.True(user.IsWindowsAutorization);
        Assert.ThrowsAny<Exception>(() => host.Session.SecurityManager.ImportUserFromDb("nobody-" + Guid.NewGuid()));
    }

    [Fact]
    public void DepartmentsAndPositionsMoveOnlyWhereTheHierarchyAllows()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var top = security.CreateDepartment("Top");
        var sub = top.CreateSubDepartment("Sub");
        var other = security.CreateDepartment("Other");
        var position = sub.CreatePosition("Clerk");

        // A department cannot move under its own sub-department: CanMoveTo reports false, MoveTo
        // throws, and no move is logged.
        Assert.False(top.CanMoveTo(sub));
        Assert.ThrowsAny<Exception>(() => top.MoveTo(sub));
        sub.MoveTo(other);
        // Moving the position to Top leaves Sub with no positions.
        position.MoveTo(top);

        Assert.Equal(other, sub.SuperDepartment);
        Assert.Empty(top.SubDepartments);
        Assert.Equal(top, position.Department);
        Assert.Empty(sub.Positions);
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("DepartmentMoved"));
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("PositionMoved"));
        // Moving under the security manager itself makes Sub a top-level department with no
        // parent.
        sub.MoveTo(security);
        Assert.Null(sub.SuperDepartment);
        Assert.Empty(other.SubDepartments);
    }

    [Fact]
    public void ADeletedUserLeavesItsRolesAndPositionsButTheCurrentUserStays()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var position = security.CreateDepartment("Staff").CreatePosition("Worker");
        var user = security.CreateUser("worker", "pw", false);
        var role = security.CreateRole("Workers");
        user.AddPosition(position);
        role.AddPosition(position);
        Assert.Contains(user, role.AllUsers);

        // Deleting the user takes it out of the position, so the role, which reached the user only
        // through that position, loses it too.
        user.Delete();

        Assert.Empty(position.Users);
        Assert.Empty(role.AllUsers);
        Assert.DoesNotContain(user, security.AllUsers);
        // The current user cannot be deleted; the refusal throws and is logged once.
        Assert.ThrowsAny<Exception>(() => security.CurrentUser.Delete());
        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("UserDeletionError"));
    }

    [Fact]
    public void ProfileChangesAreLoggedWithTheirValuesExceptThePhoto()
    {
        using var host = FullMdmHost.Open();
        var user = host.Session.SecurityManager.CreateUser("sidorov", "pw", false, email: "old@mail");
        var log = host.Session.Objects.EventLogRoot;

        // The second assignment repeats the value and is not logged, so one record holds the old
        // and new address. The photo change is logged without values.
        user.Email = "new@mail";
        user.Email = "new@mail";
        user.Photo = new byte[] { 1 };

        var change = Assert.Single(log.FindEventRecordsContainsMessage("UserPropertyChanged:"));
        Assert.Contains("old@mail", change.Message);
        Assert.Contains("new@mail", change.Message);
        Assert.Equal(user, change.LoggedObject);
        Assert.Single(log.FindEventRecordsContainsMessage("UserPropertyChangedWithoutValues"));
        Assert.True(user.HasPhoto);
    }

    [Fact]
    public void RoleMembershipIsKeptOnBothSidesAndRemovalReportsWhetherItChanged()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var role = security.CreateRole("Readers");
        var user = security.CreateUser("reader", "pw", false);

        user.AddRole(role);
        Assert.Contains(user, role.Users);
        // Membership is one link seen from both ends. Removing it through the role returns true,
        // and removing it again through the user returns false because nothing changed.
        Assert.True(role.RemoveUser(user));
        Assert.False(user.RemoveRole(role));
        Assert.Empty(user.AllRoles);

        role.AddUser(user);
        // Deleting a role drops it from its users' direct roles.
        role.Delete();
        Assert.Empty(user.Roles);
        Assert.DoesNotContain(role, security.AllRoles);
    }

    [Fact]
    public void PermissionIsGrantedThroughTheRolesOfTheCurrentUserOrTheDefaultItem()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var administrator = security.CurrentUser;
        var permission = security.CreatePermission("Approve", "APPROVE");
        var administrators = host.Session.Objects.GetKnownRole(KnownRoleKind.Administrators);
        // Clearing the administrator flag makes the permission depend on its items alone, so it
        // starts out denied.
        administrator.IsAdministrator = false;

        Assert.False(permission.CurrentUserHasPermission);
        permission.PermissionItems.Single(item => item.Role == administrators).Value = true;
        Assert.True(permission.CurrentUserHasPermission);
        permission.PermissionItems.Single(item => item.Role == administrators).Value = false;
        // The item with no role is a default that grants the permission to the current user even
        // after the role item has been cleared.
        permission.PermissionItems.Single(item => item.Role == null).Value = true;
        Assert.True(permission.CurrentUserHasPermission);

        var log = host.Session.Objects.EventLogRoot;
        // The role item changed twice, giving two records, and the default item once, giving one
        // record of a different kind.
        Assert.Equal(2, log.FindEventRecordsContainsMessage("PermissionForRoleChanged").Count);
        Assert.Single(log.FindEventRecordsContainsMessage("ValueChangedInPermission"));
        // The identifier is read before deletion so that the deletion record can be matched
        // against it.
        var identifier = permission.Identifier;
        permission.Delete();
        Assert.Equal(identifier, Assert.Single(log.FindEventRecordsContainsMessage("PermissionDeleted")).LoggedObjectId);
    }

    [Fact]
    public void UsersMadeFromAHashKeepItAndAreListedAsAccounts()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var hash = new byte[] { 1, 2, 3 };
        var salt = new byte[] { 4, 5 };

        // Creates the user from a ready hash and salt instead of a password. The account list
        // returns both unchanged, with the iteration count of 500.
        var user = security.CreateUser("hashed", hash, salt, 1, 500);
        var account = security.GetUserAccounts(new Welletec.Polynom.Tools.User.UserAccount { UserName = "sa", Password = "pw" })
            .Single(a => a.UserName == "hashed");

        Assert.Equal(hash, account.PasswordHash.Hash);
        Assert.Equal(salt, account.PasswordHash.Salt);
        Assert.Equal(500, account.PasswordHash.IterationsCount);
        // The user can also be found as an access subject by its id in string form.
        Assert.Equal(user, security.GetSecurityAccessSubject(user.Id.ToString()));
    }

    [Fact]
    public void OnlyARoleOfTheCurrentUserCanBeSelected()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;
        var foreign = security.CreateRole("Foreign");
        var administrators = host.Session.Objects.GetKnownRole(KnownRoleKind.Administrators);

        // Only a role the current user holds can be selected: a foreign role throws, and null
        // clears the selection.
        security.SelectedRole = administrators;
        Assert.Equal(administrators, security.SelectedRole);
        Assert.ThrowsAny<Exception>(() => security.SelectedRole = foreign);
        security.SelectedRole = null;
        Assert.Null(security.SelectedRole);
    }

    [Fact]
    public void AnEmptyIdGivesANewRoleAndPermissionANewId()
    {
        using var host = FullMdmHost.Open();
        var security = host.Session.SecurityManager;

        // Guid.Empty as id is replaced by a new id for both roles and permissions.
        var role = security.CreateRole("Empty id", id: Guid.Empty);
        var permission = security.CreatePermission("Empty id", id: Guid.Empty);

        Assert.NotEqual(Guid.Empty, role.Id);
        Assert.NotEqual(Guid.Empty, permission.WrapperPermission.Id);
    }

    [Fact]
    public void TheExternalAuthorizationKeepsItsSettings()
    {
        using var host = FullMdmHost.Open();
        var authorization = host.Session.SecurityManager.ExternalAuthorization;

        // Settings written through the external authorization and its broker configuration read
        // back from the same instance the manager returns.
        authorization.Usage = true;
        authorization.Url = "https://auth.example";
        var broker = Assert.IsAssignableFrom<IRabbitMqConfiguration>(authorization.BrokerConfiguration);
        broker.Host = "broker";
        broker.Port = 5671;
        broker.SslConfiguration.ServerName = "broker.tls";

        Assert.Same(authorization, host.Session.SecurityManager.ExternalAuthorization);
        Assert.True(authorization.Usage);
        Assert.Equal("https://auth.example", authorization.Url);
        Assert.Equal(5671, authorization.BrokerConfiguration.Port);
        Assert.Equal("broker", authorization.BrokerConfiguration.Host);
        Assert.Equal("broker.tls", broker.SslConfiguration.ServerName);
    }
}
