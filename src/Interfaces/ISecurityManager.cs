/*
 * Central entry point for security administration. It exposes the current user, collections of all
 * users, roles, positions, departments and permissions, and a settable selected role. New objects
 * are created through Create methods that take optional fields and an optional Guid, and existing
 * ones are found through Get methods by login or id. Users can be created with a password, as
 * domain users, or from a precomputed hash, salt, algorithm code and iteration count.
 */
using Welletec.Polynom.Wrapper.Common.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools.User;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISecurityManager : IDepartmentOwner, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Role)]
        IUser CurrentUser { get; }

        IModelCollection<IUser> AllUsers { get; }

        IModelCollection<IRole> AllRoles { get; }

        IModelCollection<IPosition> AllPositions { get; }

        IModelCollection<IDepartment> AllDepartments { get; }

        IModelCollection<IPermission> AllPermissions { get; }

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CurrentUserCanEditGlobalStructure { get; }

        [MetaMemberType(MemberTypes.Role)]
        IRole SelectedRole { get; set; }

        [MetaMemberType(MemberTypes.Attribute)]
        IExternalAuthorization ExternalAuthorization { get; }

        Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityManager WrapperSecurityManager { get; }

        /// <summary>
        /// Only name is required; superDepartment can name an existing department as the parent,
        /// and id is a nullable Guid that defaults to null, so callers can either supply a fixed
        /// identifier or leave it out.
        /// </summary>
        IDepartment CreateDepartment(string name, string code = null, string description = null, string phone = null, string web = null, IDepartment superDepartment = null, Guid? id = null);
        IRole CreateRole(string name, string description = null, Guid? id = null); 
        /// <summary>
        /// Requires login, password and isWindowsAuthorization, and every profile field, including
        /// the photo bytes, is optional. CreateDomainUser below takes the same profile fields but
        /// neither a password nor the flag.
        /// </summary>
        IUser CreateUser(string login, string password, bool isWindowsAuthorization, string description = null, string email = null, string firstname = null, 
            string lastname = null, string im = null, string phone = null, byte[] photo = null, string additionalInfo = null, string web = null, Guid? id = null); 
        IUser CreateDomainUser(string login, string description = null, string email = null, string firstname = null, string lastname = null, string im = null, 
            string phone = null, byte[] photo = null, string additionalInfo = null, string web = null, Guid? id = null); 
        /// <summary>
        /// This overload takes stored credentials instead of a password: hash and salt bytes, an
        /// integer algorithm code and an iteration count. It takes no profile fields.
        /// </summary>
        IUser CreateUser(string login, byte[] hash, byte[] salt, int algorithmCode, int iterationsCount, Guid? id = null);
        /// <summary>
        /// Needs only a login and an optional id, with no credential or profile data.
        /// </summary>
        IUser ImportUserFromDb(string login, Guid? id = null);
        IPermission CreatePermission(string name, string code = null, string description = null, Guid? id = null);
        ///<summary>Возвращает субъект доступа по идентификатору</summary>
        ISecurityAccessSubject GetSecurityAccessSubject(string id);

        ///<summary>Возвращает пользователя по логину</summary>
        IUser GetUser(string login);
        ///<summary>Возвращает пользователя по идентификатору</summary>
        IUser GetUser(Guid userId);
        ///<summary>Возвращает роль по идентификатору</summary>
        IRole GetRole(Guid roleId);
        ///<summary>Возвращает подразделение по идентификатору</summary>
        IDepartment GetDepartment(Guid departmentId);
        ///<summary>Возвращает должность по идентификатору</summary>
        IPosition GetPosition(Guid positionId);
        IEnumerable<UserAccount> GetUserAccounts(UserAccount userAccount);
    }
}
