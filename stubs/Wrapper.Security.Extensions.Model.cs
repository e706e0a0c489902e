// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.

using Welletec.Polynom.Common.Security;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Conditions;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model
{
    public interface IAbleToHaveExternalId
    {
        Guid ExternalId { get; }
    }

    public interface ISecurityElement : IModelObject, ICodeableApiObject, IAbleToHaveDescription, IAbleToHaveExternalId
    {
        ISecurityManager SecurityManager { get; }
    }

    public interface ISecurityAccessSubject : ISecurityElement, IAbleToHaveId
    {
    }

    public interface IDepartmentOwner
    {
    }

    public interface IDepartment : ISecurityElement, IDepartmentOwner, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IDeleteable
    {
        string Phone { get; set; }
        string Web { get; set; }
        IDepartment SuperDepartment { get; }
        IModelCollection<IPosition> Positions { get; }
        IModelCollection<IDepartment> SubDepartments { get; }
        bool CanMoveTo(IDepartment destination);
        void MoveTo(IDepartment destination);
    }

    public interface IPosition : ISecurityElement, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IDeleteable
    {
        IDepartment Department { get; }
        IModelCollection<IUser> Users { get; }
        IModelCollection<IRole> Roles { get; }
        bool CanMoveTo(IDepartment destination);
        void MoveTo(IDepartment destination);
        void AddUser(IUser user);
        bool RemoveUser(IUser user);
        void AddRole(IRole role);
        bool RemoveRole(IRole role);
    }

    public interface IRole : ISecurityAccessSubject, IAbleToHaveChangeableName, IAbleToHaveName, IDeleteable
    {
        IModelCollection<IUser> Users { get; }
        IModelCollection<IUser> AllUsers { get; }
        IModelCollection<IPosition> Positions { get; }
        void AddUser(IUser user);
        bool RemoveUser(IUser user);
    }

    public interface IUser : ISecurityAccessSubject, IDeleteable
    {
        string FullName { get; }
        string DisplayName { get; }
        string ShortDisplayName { get; }
        string Login { get; }
        bool IsWindowsAutorization { get; }
        bool HasPhoto { get; }
        string Email { get; set; }
        string Im { get; set; }
        string Phone { get; set; }
        byte[] Photo { get; set; }
        string AdditionalInfo { get; set; }
        string Web { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Patronymic { get; set; }
        bool IsAdministrator { get; set; }
        UserStatus Status { get; set; }
        byte[] PasswordHash { get; }
        byte[] PasswordSalt { get; }
        int PasswordAlgorithm { get; }
        int PasswordIterationsCount { get; }
        IUserOptions Options { get; }
        IModelCollection<IRole> Roles { get; }
        IModelCollection<IRole> AllRoles { get; }
        IModelCollection<IPosition> Positions { get; }
        void SetPassword(PasswordHash passwordHash);
        void RestorePasswordFromSqlServer();
    }

    public interface IUserOptions : IModelObject
    {
        bool ImDensityCheck { get; set; }
        bool ImHatchCheck { get; set; }
        int ImLastSelectedMaxCount { get; set; }
        bool ImLockStampEditing { get; set; }
        bool ImSelectionMethod { get; set; }
        bool ImShowMainWindow { get; set; }
        string ImStartUpLocation { get; set; }
        bool IspAutoConjuration { get; set; }
        bool IspAutoDimensionByGeometry { get; set; }
        bool IspChangeMaterialMsg { get; set; }
        bool IspCreateSpcObject { get; set; }
        bool IspEditSpcObject { get; set; }
        bool IspOpenAutoSize { get; set; }
        bool IspPosLeader3D { get; set; }
        bool IspRestoreSelect { get; set; }
        bool IspSpcRefresh { get; set; }
        string IspStartUpLocation { get; set; }
        bool ObjectsAutoSave { get; set; }
        bool OpenAllPartSizes { get; set; }
        bool ViewApplicableOnly { get; set; }
        ApplyColor ImApplyColor { get; set; }
        ColorHighlight ClientColorHighlight { get; set; }
        ColorTheme ClientColorTheme { get; set; }
        GroupDisplayMode DefaultGroupDisplayMode { get; set; }
        int FastSearchStartSymbolsCount { get; set; }
        IFavoritesCatalogFromSecurity FavoritesCatalog { get; }
        IModelCollection<IAbleToBeRecent> Recent { get; }
        IModelCollection<IStoredConditionFromSecurity> StoredConditions { get; }
        IModelObject AdditionalUserOptions { get; }
        void PushRecent(IAbleToBeRecent ableToBeRecent);
        bool RemoveRecent(IAbleToBeRecent ableToBeRecent);
    }

    public interface ISecurityManager : IModelObject, IDepartmentOwner
    {
        IUser CurrentUser { get; }
        bool CurrentUserCanEditGlobalStructure { get; }
        IRole SelectedRole { get; set; }
        IExternalAuthorization ExternalAuthorization { get; }
        IModelCollection<IDepartment> AllDepartments { get; }
        IModelCollection<IPermission> AllPermissions { get; }
        IModelCollection<IPosition> AllPositions { get; }
        IModelCollection<IRole> AllRoles { get; }
        IModelCollection<IUser> AllUsers { get; }
    }

    public interface ISecurityModelRegistry
    {
        ISecurityManager SecurityManager { get; }
        IModelCollection<IUser> AllUsers { get; }
        IDepartment CreateDepartment(Guid id, IDepartment superDepartment, string name);
        IPosition CreatePosition(IDepartment department, string name);
        IPosition CreatePosition(Guid id, IDepartment department, string name);
        IRole CreateRole(string name);
        IRole CreateRole(Guid id, string name);
        IUser CreateUser(Guid id, string login);
        IUser CreateUser(Guid id, string login, PasswordHash passwordHash);
        IPermission CreatePermission(string name, string code);
        IPermission CreatePermission(Guid id, string name, string code);
        IUser ImportFromDb(string login, Guid? id);
        ISecurityAccessSubject GetSecuritySubject(string id);
        IUser GetUser(Guid id);
        IUser GetUserByLogin(string login);
        IRole GetRole(Guid id);
        IDepartment GetDepartment(Guid id);
        IPosition GetPosition(Guid id);
        IPosition GetPositionByCode(string code);
        IRole AdministratorsRole { get; }
        IRole ExpertsRole { get; }
        IRole UsersRole { get; }
        IRole TicketsAdministratorsRole { get; }
        IPermission AddLibraryComponentsPermission { get; }
        IPermission EditApplicabilityPermission { get; }
        IPermission VerticalAdministrationPermission { get; }
        IPermission VerticalEditreportsPermission { get; }
        IPermission CuttingModesAdministrationPermission { get; }
        IPermission WeldingAdministrationPermission { get; }
        IPermission ModnormAdministrationPermission { get; }
        IPermission WorknormAdministrationPermission { get; }
        IPermission UseAllTypesizesTabPermission { get; }
        IPermission EditRestrictiveLists { get; }
        IPermission ObjectInAllRestrictiveLists { get; }
        IPermission UseAllTicketsCategory { get; }
        IPermission ObjectsWithoutRestrictiveLists { get; }
    }

    // The in-memory security model: the manager with every department, position, role, user and permission,
    // and the well-known roles, permissions and the administrator, who is the current user.
    public class SecurityModelRegistry : ISecurityModelRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly IObjectSpace _objectSpace;
        private readonly SecurityManager _manager;

        public SecurityModelRegistry(CommonModelRegistry common, IObjectSpace objectSpace)
        {
            _common = common;
            _objectSpace = objectSpace;
            _manager = new SecurityManager(common);
            AdministratorsRole = CreateRole("Administrators");
            ExpertsRole = CreateRole("Experts");
            UsersRole = CreateRole("Users");
            TicketsAdministratorsRole = CreateRole("TicketsAdministrators");
            AddLibraryComponentsPermission = CreatePermission("Add library components", "AddLibraryComponents");
            EditApplicabilityPermission = CreatePermission("Edit applicability", "EditApplicability");
            VerticalAdministrationPermission = CreatePermission("Vertical administration", "VerticalAdministration");
            VerticalEditreportsPermission = CreatePermission("Vertical edit reports", "VerticalEditreports");
            CuttingModesAdministrationPermission = CreatePermission("Cutting modes administration", "CuttingModesAdministration");
            WeldingAdministrationPermission = CreatePermission("Welding administration", "WeldingAdministration");
            ModnormAdministrationPermission = CreatePermission("Modnorm administration", "ModnormAdministration");
            WorknormAdministrationPermission = CreatePermission("Worknorm administration", "WorknormAdministration");
            UseAllTypesizesTabPermission = CreatePermission("Use all typesizes tab", "UseAllTypesizesTab");
            EditRestrictiveLists = CreatePermission("Edit restrictive lists", "EditRestrictiveLists");
            ObjectInAllRestrictiveLists = CreatePermission("Object in all restrictive lists", "ObjectInAllRestrictiveLists");
            UseAllTicketsCategory = CreatePermission("Use all tickets category", "UseAllTicketsCategory");
            ObjectsWithoutRestrictiveLists = CreatePermission("Objects without restrictive lists", "ObjectsWithoutRestrictiveLists");
            var administrator = CreateUser(Guid.NewGuid(), "Administrator");
            administrator.IsAdministrator = true;
            AdministratorsRole.AddUser(administrator);
            _manager.CurrentUser = administrator;
            _manager.AdministratorsRole = AdministratorsRole;
            foreach (var known in _manager.AllRoles.Cast<object>().Concat(_manager.AllPermissions).Append(administrator))
            {
                ((SecurityObject)known).IsKnown = true;
            }
        }

        public ISecurityManager SecurityManager => _manager;
        public IModelCollection<IUser> AllUsers => _manager.AllUsers;

        public IDepartment CreateDepartment(Guid id, IDepartment superDepartment, string name)
        {
            var department = new Department(_common, _manager, id, name);
            department.MoveTo(superDepartment);
            _manager.Add(department);
            return department;
        }

        public IPosition CreatePosition(IDepartment department, string name) => CreatePosition(Guid.NewGuid(), department, name);

        public IPosition CreatePosition(Guid id, IDepartment department, string name)
        {
            var position = new Position(_common, _manager, id, name);
            position.MoveTo(department);
            _manager.Add(position);
            return position;
        }

        public IRole CreateRole(string name) => CreateRole(Guid.NewGuid(), name);

        public IRole CreateRole(Guid id, string name)
        {
            var role = new Role(_common, _manager, id, name);
            _manager.Add(role);
            return role;
        }

        public IUser CreateUser(Guid id, string login) => AddUser(new User(_common, _manager, id, CheckLogin(login), true, null));

        public IUser CreateUser(Guid id, string login, PasswordHash passwordHash) => AddUser(new User(_common, _manager, id, CheckLogin(login), false, passwordHash));

        public IPermission CreatePermission(string name, string code) => CreatePermission(Guid.NewGuid(), name, code);

        public IPermission CreatePermission(Guid id, string name, string code)
        {
            var permission = new Permission(_common, _manager, id, name, code);
            _manager.Add(permission);
            return permission;
        }

        // A user of a login of the database server: the login must exist there and be enabled.
        public IUser ImportFromDb(string login, Guid? id)
        {
            var info = DatabaseToolsFactory.Create(_objectSpace.Driver).GetLogins()
                .FirstOrDefault(l => !l.IsDisabled && string.Equals(l.UserName, login, StringComparison.OrdinalIgnoreCase))
                ?? throw new WrappersException($"The database has no login '{login}'.");
            return AddUser(new User(_common, _manager, id ?? Guid.NewGuid(), CheckLogin(info.UserName), info.IsWindowsAuthorization, null));
        }

        public ISecurityAccessSubject GetSecuritySubject(string id) =>
            Guid.TryParse(id, out var guid) ? (ISecurityAccessSubject)GetUser(guid) ?? GetRole(guid) : null;

        public IUser GetUser(Guid id) => _manager.AllUsers.FirstOrDefault(u => u.Id == id);
        public IUser GetUserByLogin(string login) => _manager.AllUsers.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));
        public IRole GetRole(Guid id) => _manager.AllRoles.FirstOrDefault(r => r.Id == id);
        public IDepartment GetDepartment(Guid id) => _manager.AllDepartments.FirstOrDefault(d => d.Id == id);
        public IPosition GetPosition(Guid id) => _manager.AllPositions.FirstOrDefault(p => p.Id == id);
        public IPosition GetPositionByCode(string code) => _manager.AllPositions.FirstOrDefault(p => p.Code == code);

        public IRole AdministratorsRole { get; }
        public IRole ExpertsRole { get; }
        public IRole UsersRole { get; }
        public IRole TicketsAdministratorsRole { get; }
        public IPermission AddLibraryComponentsPermission { get; }
        public IPermission EditApplicabilityPermission { get; }
        public IPermission VerticalAdministrationPermission { get; }
        public IPermission VerticalEditreportsPermission { get; }
        public IPermission CuttingModesAdministrationPermission { get; }
        public IPermission WeldingAdministrationPermission { get; }
        public IPermission ModnormAdministrationPermission { get; }
        public IPermission WorknormAdministrationPermission { get; }
        public IPermission UseAllTypesizesTabPermission { get; }
        public IPermission EditRestrictiveLists { get; }
        public IPermission ObjectInAllRestrictiveLists { get; }
        public IPermission UseAllTicketsCategory { get; }
        public IPermission ObjectsWithoutRestrictiveLists { get; }

        private string CheckLogin(string login)
        {
            if (string.IsNullOrWhiteSpace(login))
            {
                throw new WrappersException("A user needs a login.");
            }
            if (GetUserByLogin(login) != null)
            {
                throw new WrappersException($"A user with the login '{login}' exists already.");
            }
            return login;
        }

        private IUser AddUser(User user)
        {
            _manager.Add(user);
            return user;
        }
    }

    // Holds the security objects and keeps the derived memberships (a role's users through positions,
    // a user's roles through positions, the permission items of each role) in step.
    public class SecurityManager : ModelObject, ISecurityManager
    {
        public SecurityManager(CommonModelRegistry registry) : base(registry, "SecurityManager")
        {
            AllDepartments = new ModelCollection<IDepartment>(SubscriptionsManager);
            AllPermissions = new ModelCollection<IPermission>(SubscriptionsManager);
            AllPositions = new ModelCollection<IPosition>(SubscriptionsManager);
            AllRoles = new ModelCollection<IRole>(SubscriptionsManager);
            AllUsers = new ModelCollection<IUser>(SubscriptionsManager);
            ExternalAuthorization = new ExternalAuthorizations.ExternalAuthorization(registry);
        }

        private IRole _selectedRole;

        public IUser CurrentUser { get; set; }

        public bool CurrentUserCanEditGlobalStructure =>
            CurrentUser != null && (CurrentUser.IsAdministrator || CurrentUser.AllRoles.Contains(AdministratorsRole));

        public IRole AdministratorsRole { get; set; }

        // Only a role of the current user can be selected; null clears the selection.
        public IRole SelectedRole
        {
            get => _selectedRole;
            set
            {
                if (value != null && (CurrentUser == null || !CurrentUser.AllRoles.Contains(value)))
                {
                    throw new WrappersException($"The current user has no role '{value.Name}'.");
                }
                _selectedRole = value;
                Changed(nameof(SelectedRole));
            }
        }

        public Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IExternalAuthorization ExternalAuthorization { get; }
        public IModelCollection<IDepartment> AllDepartments { get; }
        public IModelCollection<IPermission> AllPermissions { get; }
        public IModelCollection<IPosition> AllPositions { get; }
        public IModelCollection<IRole> AllRoles { get; }
        public IModelCollection<IUser> AllUsers { get; }

        public void Add(ModelObject item) => Change(item, true);
        public void Remove(ModelObject item) => Change(item, false);

        private void Change(ModelObject item, bool add)
        {
            switch (item)
            {
                case IDepartment department: SecurityCollections.Update(AllDepartments, department, add); break;
                case IPosition position: SecurityCollections.Update(AllPositions, position, add); break;
                case IUser user: SecurityCollections.Update(AllUsers, user, add); break;
                case IPermission permission: SecurityCollections.Update(AllPermissions, permission, add); break;
                case IRole role: SecurityCollections.Update(AllRoles, role, add); break;
            }
            if (item is IRole || item is IPermission)
            {
                foreach (var permission in AllPermissions.Cast<Permission>())
                {
                    permission.SyncItems(AllRoles);
                }
            }
            Recalculate();
        }

        // Recomputes what follows from the direct memberships.
        public void Recalculate()
        {
            foreach (var role in AllRoles.Cast<Role>())
            {
                SecurityCollections.Update(role.AllUsers, role.Users.Concat(role.Positions.SelectMany(p => p.Users)).Distinct());
            }
            foreach (var user in AllUsers.Cast<User>())
            {
                SecurityCollections.Update(user.AllRoles, user.Roles.Concat(user.Positions.SelectMany(p => p.Roles)).Distinct());
            }
            if (_selectedRole != null && (CurrentUser == null || !CurrentUser.AllRoles.Contains(_selectedRole)))
            {
                _selectedRole = null;
            }
        }
    }

    // Replaces the items of a model collection, telling its subscribers only when they change.
    public static class SecurityCollections
    {
        public static void Update<T>(IModelCollection<T> collection, T item, bool add)
        {
            var items = collection.Where(i => !Equals(i, item));
            Update(collection, add ? items.Append(item) : items);
        }

        public static void Update<T>(IModelCollection<T> collection, IEnumerable<T> items)
        {
            var list = items.ToList();
            if (!list.SequenceEqual(collection))
            {
                ((ModelCollection<T>)collection).Assign(list);
            }
        }
    }

    // Base of the security objects: code, description, the manager, and the rule that known objects stay.
    public abstract class SecurityObject : ModelObject
    {
        private string _code;
        private string _description;

        protected SecurityObject(CommonModelRegistry registry, SecurityManager manager, string kind, Guid id) : base(registry, kind, id)
        {
            Manager = manager;
        }

        public SecurityManager Manager { get; }
        public ISecurityManager SecurityManager => Manager;
        public bool IsKnown { get; set; }
        public Guid ExternalId => Guid.Empty;
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }

        public override void Delete()
        {
            if (IsKnown)
            {
                throw new WrappersException("A well-known security object cannot be deleted.");
            }
            base.Delete();
            Manager.Remove(this);
        }

        protected ModelCollection<T> NewCollection<T>() => new ModelCollection<T>(SubscriptionsManager);
    }

    public abstract class NamedSecurityObject : SecurityObject
    {
        private string _name;

        protected NamedSecurityObject(CommonModelRegistry registry, SecurityManager manager, string kind, Guid id, string name) : base(registry, manager, kind, id)
        {
            _name = name;
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
    }

    public class Department : NamedSecurityObject, IDepartment
    {
        private string _phone;
        private string _web;

        public Department(CommonModelRegistry registry, SecurityManager manager, Guid id, string name) : base(registry, manager, "Department", id, name)
        {
            Positions = NewCollection<IPosition>();
            SubDepartments = NewCollection<IDepartment>();
        }

        public string Phone { get => _phone; set { _phone = value; Changed(nameof(Phone)); } }
        public string Web { get => _web; set { _web = value; Changed(nameof(Web)); } }
        public IDepartment SuperDepartment { get; private set; }
        public IModelCollection<IPosition> Positions { get; }
        public IModelCollection<IDepartment> SubDepartments { get; }

        // A department may go to the top (null) or under any department that is not itself or below it.
        public bool CanMoveTo(IDepartment destination)
        {
            for (var department = destination; department != null; department = department.SuperDepartment)
            {
                if (department == this)
                {
                    return false;
                }
            }
            return true;
        }

        public void MoveTo(IDepartment destination)
        {
            if (!CanMoveTo(destination))
            {
                throw new WrappersException($"The department '{Name}' cannot be moved under '{destination.Name}'.");
            }
            if (SuperDepartment is Department old)
            {
                SecurityCollections.Update(old.SubDepartments, this, false);
            }
            SuperDepartment = destination;
            if (destination is Department @new)
            {
                SecurityCollections.Update(@new.SubDepartments, this, true);
            }
            Changed(nameof(SuperDepartment));
        }

        // The sub-departments and positions go with it.
        protected override void OnDeleted()
        {
            foreach (var child in SubDepartments.Cast<IDeleteable>().Concat(Positions).ToList())
            {
                child.Delete();
            }
            if (SuperDepartment is Department super)
            {
                SecurityCollections.Update(super.SubDepartments, this, false);
            }
        }
    }

    public class Position : NamedSecurityObject, IPosition
    {
        public Position(CommonModelRegistry registry, SecurityManager manager, Guid id, string name) : base(registry, manager, "Position", id, name)
        {
            Users = NewCollection<IUser>();
            Roles = NewCollection<IRole>();
        }

        public IDepartment Department { get; private set; }
        public IModelCollection<IUser> Users { get; }
        public IModelCollection<IRole> Roles { get; }

        // A position always belongs to a department.
        public bool CanMoveTo(IDepartment destination) => destination != null && destination.IsAlive;

        public void MoveTo(IDepartment destination)
        {
            if (!CanMoveTo(destination))
            {
                throw new WrappersException($"The position '{Name}' needs a department.");
            }
            if (Department is Department old)
            {
                SecurityCollections.Update(old.Positions, this, false);
            }
            Department = destination;
            SecurityCollections.Update(destination.Positions, this, true);
            Changed(nameof(Department));
        }

        public void AddUser(IUser user) => Link(Users, user.Positions, user, this, true);
        public bool RemoveUser(IUser user) => Link(Users, user.Positions, user, this, false);
        public void AddRole(IRole role) => Link(Roles, role.Positions, role, this, true);
        public bool RemoveRole(IRole role) => Link(Roles, role.Positions, role, this, false);

        protected override void OnDeleted()
        {
            foreach (var user in Users.ToList())
            {
                RemoveUser(user);
            }
            foreach (var role in Roles.ToList())
            {
                RemoveRole(role);
            }
            if (Department is Department department)
            {
                SecurityCollections.Update(department.Positions, this, false);
            }
        }

        // Sets or clears one membership on both sides; false when there was nothing to change.
        internal static bool Link<TA, TB>(IModelCollection<TA> side, IModelCollection<TB> otherSide, TA item, TB owner, bool add)
        {
            if (side.Contains(item) == add)
            {
                return false;
            }
            SecurityCollections.Update(side, item, add);
            SecurityCollections.Update(otherSide, owner, add);
            ((SecurityObject)(object)owner).Manager.Recalculate();
            return true;
        }
    }

    public class Role : NamedSecurityObject, IRole
    {
        public Role(CommonModelRegistry registry, SecurityManager manager, Guid id, string name) : base(registry, manager, "Role", id, name)
        {
            Users = NewCollection<IUser>();
            AllUsers = NewCollection<IUser>();
            Positions = NewCollection<IPosition>();
        }

        public IModelCollection<IUser> Users { get; }
        public IModelCollection<IUser> AllUsers { get; }
        public IModelCollection<IPosition> Positions { get; }

        public void AddUser(IUser user) => Position.Link(Users, user.Roles, user, this, true);
        public bool RemoveUser(IUser user) => Position.Link(Users, user.Roles, user, this, false);

        protected override void OnDeleted()
        {
            foreach (var user in Users.ToList())
            {
                RemoveUser(user);
            }
            foreach (var position in Positions.ToList())
            {
                position.RemoveRole(this);
            }
        }
    }

    public class User : SecurityObject, IUser
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public User(CommonModelRegistry registry, SecurityManager manager, Guid id, string login, bool isWindowsAutorization, PasswordHash passwordHash)
            : base(registry, manager, "User", id)
        {
            Login = login;
            IsWindowsAutorization = isWindowsAutorization;
            Roles = NewCollection<IRole>();
            AllRoles = NewCollection<IRole>();
            Positions = NewCollection<IPosition>();
            if (passwordHash != null)
            {
                SetPassword(passwordHash);
            }
        }

        public string FullName => string.Join(" ", new[] { LastName, FirstName, Patronymic }.Where(s => !string.IsNullOrEmpty(s)));
        public string DisplayName => string.IsNullOrEmpty(FullName) ? Login : FullName;
        public string ShortDisplayName => string.IsNullOrEmpty(LastName)
            ? DisplayName
            : string.Join(" ", new[] { LastName }.Concat(new[] { FirstName, Patronymic }.Where(s => !string.IsNullOrEmpty(s)).Select(s => s[0] + ".")));
        public string Login { get; }
        public bool IsWindowsAutorization { get; }
        public bool HasPhoto => Photo is { Length: > 0 };
        public string Email { get => Get<string>(); set => Set(value); }
        public string Im { get => Get<string>(); set => Set(value); }
        public string Phone { get => Get<string>(); set => Set(value); }
        public byte[] Photo { get => Get<byte[]>(); set => Set(value); }
        public string AdditionalInfo { get => Get<string>(); set => Set(value); }
        public string Web { get => Get<string>(); set => Set(value); }
        public string FirstName { get => Get<string>(); set => Set(value); }
        public string LastName { get => Get<string>(); set => Set(value); }
        public string Patronymic { get => Get<string>(); set => Set(value); }
        public bool IsAdministrator { get => Get<bool>(); set => Set(value); }
        public UserStatus Status { get => Get(UserStatus.Normal); set => Set(value); }
        public byte[] PasswordHash { get; private set; }
        public byte[] PasswordSalt { get; private set; }
        public int PasswordAlgorithm { get; private set; }
        public int PasswordIterationsCount { get; private set; }
        public IUserOptions Options => _options ??= new UserOptions(Registry, this);
        private UserOptions _options;
        public IModelCollection<IRole> Roles { get; }
        public IModelCollection<IRole> AllRoles { get; }
        public IModelCollection<IPosition> Positions { get; }

        // A user of the domain signs in through the domain, so has no password of its own.
        public void SetPassword(PasswordHash passwordHash)
        {
            if (IsWindowsAutorization)
            {
                throw new WrappersException($"The domain user '{Login}' has no password.");
            }
            PasswordHash = passwordHash.Hash;
            PasswordSalt = passwordHash.Salt;
            PasswordAlgorithm = (int)passwordHash.Algorithm;
            PasswordIterationsCount = passwordHash.IterationsCount;
            Changed(nameof(PasswordHash));
        }

        // The password is the database server's again: the one kept here is dropped.
        public void RestorePasswordFromSqlServer()
        {
            PasswordHash = null;
            PasswordSalt = null;
            PasswordAlgorithm = 0;
            PasswordIterationsCount = 0;
            Changed(nameof(PasswordHash));
        }

        // The current user cannot delete itself.
        public override void Delete()
        {
            if (Manager.CurrentUser == this)
            {
                throw new WrappersException("The current user cannot be deleted.");
            }
            base.Delete();
        }

        protected override void OnDeleted()
        {
            foreach (var role in Roles.ToList())
            {
                role.RemoveUser(this);
            }
            foreach (var position in Positions.ToList())
            {
                position.RemoveUser(this);
            }
        }

        private T Get<T>(T fallback = default, [System.Runtime.CompilerServices.CallerMemberName] string name = null) =>
            _values.TryGetValue(name, out var value) ? (T)value : fallback;

        private void Set<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            _values[name] = value;
            Changed(name);
        }
    }

    // The options of one user: settings kept by name, the favorites catalog, the recent objects, the stored
    // conditions and the options of the properties model.
    public class UserOptions : ModelObject, IUserOptions
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly ModelCollection<IAbleToBeRecent> _recent;
        private readonly ModelCollection<IStoredConditionFromSecurity> _storedConditions;
        private Properties.Extensions.Model.Favorites.FavoritesCatalog _favoritesCatalog;
        private Properties.Extensions.Model.Security.PropertiesAdditionalUserOptions _additionalUserOptions;

        public UserOptions(CommonModelRegistry registry, User user) : base(registry, "UserOptions")
        {
            User = user;
            _recent = new ModelCollection<IAbleToBeRecent>(SubscriptionsManager);
            _storedConditions = new ModelCollection<IStoredConditionFromSecurity>(SubscriptionsManager);
        }

        public User User { get; }
        public override bool WriteAccess => User.Manager.CurrentUser == User || (User.Manager.CurrentUser?.IsAdministrator ?? false);
        public bool ImDensityCheck { get => Get<bool>(); set => Set(value); }
        public bool ImHatchCheck { get => Get<bool>(); set => Set(value); }
        public int ImLastSelectedMaxCount { get => Get<int>(); set => Set(value); }
        public bool ImLockStampEditing { get => Get<bool>(); set => Set(value); }
        public bool ImSelectionMethod { get => Get<bool>(); set => Set(value); }
        public bool ImShowMainWindow { get => Get<bool>(); set => Set(value); }
        public string ImStartUpLocation { get => Get<string>(); set => Set(value); }
        public bool IspAutoConjuration { get => Get<bool>(); set => Set(value); }
        public bool IspAutoDimensionByGeometry { get => Get<bool>(); set => Set(value); }
        public bool IspChangeMaterialMsg { get => Get<bool>(); set => Set(value); }
        public bool IspCreateSpcObject { get => Get<bool>(); set => Set(value); }
        public bool IspEditSpcObject { get => Get<bool>(); set => Set(value); }
        public bool IspOpenAutoSize { get => Get<bool>(); set => Set(value); }
        public bool IspPosLeader3D { get => Get<bool>(); set => Set(value); }
        public bool IspRestoreSelect { get => Get<bool>(); set => Set(value); }
        public bool IspSpcRefresh { get => Get<bool>(); set => Set(value); }
        public string IspStartUpLocation { get => Get<string>(); set => Set(value); }
        public bool ObjectsAutoSave { get => Get<bool>(); set => Set(value); }
        public bool OpenAllPartSizes { get => Get<bool>(); set => Set(value); }
        public bool ViewApplicableOnly { get => Get<bool>(); set => Set(value); }
        public ApplyColor ImApplyColor { get => Get<ApplyColor>(); set => Set(value); }
        public ColorHighlight ClientColorHighlight { get => Get<ColorHighlight>(); set => Set(value); }
        public ColorTheme ClientColorTheme { get => Get<ColorTheme>(); set => Set(value); }
        public GroupDisplayMode DefaultGroupDisplayMode { get => Get<GroupDisplayMode>(); set => Set(value); }
        public int FastSearchStartSymbolsCount { get => Get<int>(); set => Set(value); }
        public IFavoritesCatalogFromSecurity FavoritesCatalog => _favoritesCatalog ??= new Properties.Extensions.Model.Favorites.FavoritesCatalog(Registry, this);
        public IModelCollection<IAbleToBeRecent> Recent => _recent;
        public IModelCollection<IStoredConditionFromSecurity> StoredConditions => _storedConditions;
        public IModelObject AdditionalUserOptions => _additionalUserOptions ??= new Properties.Extensions.Model.Security.PropertiesAdditionalUserOptions(Registry);

        // The newest comes first; when a largest count is set, the oldest beyond it drop out.
        public void PushRecent(IAbleToBeRecent ableToBeRecent)
        {
            if (ableToBeRecent == null)
            {
                throw new ArgumentNullException(nameof(ableToBeRecent));
            }
            var items = new[] { ableToBeRecent }.Concat(_recent.Where(r => r != ableToBeRecent));
            _recent.Assign(ImLastSelectedMaxCount > 0 ? items.Take(ImLastSelectedMaxCount) : items);
        }

        public bool RemoveRecent(IAbleToBeRecent ableToBeRecent)
        {
            if (!_recent.Contains(ableToBeRecent))
            {
                return false;
            }
            _recent.Assign(_recent.Where(r => r != ableToBeRecent));
            return true;
        }

        public void AddStoredCondition(IStoredConditionFromSecurity condition) => _storedConditions.Assign(_storedConditions.Append(condition));
        public void RemoveStoredCondition(IStoredConditionFromSecurity condition) => _storedConditions.Assign(_storedConditions.Where(c => c != condition));

        private T Get<T>([System.Runtime.CompilerServices.CallerMemberName] string name = null) =>
            _values.TryGetValue(name, out var value) ? (T)value : default;

        private void Set<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            _values[name] = value;
            Changed(name);
        }
    }
}
