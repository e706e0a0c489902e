// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.

using Welletec.Polynom.Common.Security;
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
}
