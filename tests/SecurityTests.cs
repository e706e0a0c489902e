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
        Assert.Contains(role, user.AllRoles);
        Assert.Empty(user.Roles);
        Assert.Contains(user, role.AllUsers);
        Assert.Equal("Ivanov Ivan", user.DisplayName);
        Assert.Contains(user, security.AllUsers);
        Assert.Equal(user, security.GetUser("ivanov"));
        Assert.Equal(role, security.GetRole(role.Id));
        Assert.Equal(position, security.GetPosition(position.WrapperPosition.Id));
        Assert.Equal(department, security.GetDepartment(department.WrapperDepartment.Id));
        Assert.False(string.IsNullOrEmpty(permission.Code));
        Assert.Contains(permission.PermissionItems, item => item.Role == role);
    }

    [Fact]
    public void KnownRolesAndPermissionsAndTheAdministratorExistFromTheStart()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var administrator = host.Session.SecurityManager.CurrentUser;

        var administrators = objects.GetKnownRole(KnownRoleKind.Administrators);
        Assert.True(administrator.IsAdministrator);
        Assert.Contains(administrator, administrators.Users);
        Assert.True(host.Session.SecurityManager.CurrentUserCanEditGlobalStructure);
        foreach (var kind in Enum.GetValues<KnownRoleKind>())
            Assert.Contains(objects.GetKnownRole(kind), host.Session.SecurityManager.AllRoles);
        foreach (var kind in Enum.GetValues<KnownPermissionKind>())
            Assert.Contains(objects.GetKnownPermission(kind), host.Session.SecurityManager.AllPermissions);
        Assert.Throws<WrappersException>(() => administrators.Delete());
    }

    [Fact]
    public void SqlLoginsAreListedAndImportedAsUsers()
    {
        using var host = FullMdmHost.Open();

        var login = Assert.Single(host.Session.Objects.GetSqlLogins());
        var user = host.Session.SecurityManager.ImportUserFromDb(login.Name);

        Assert.Equal(login.Name, user.Login);
        Assert.True(user.IsWindowsAutorization);
        Assert.ThrowsAny<Exception>(() => host.Session.SecurityManager.ImportUserFromDb("nobody-" + Guid.NewGuid()));
    }
}
