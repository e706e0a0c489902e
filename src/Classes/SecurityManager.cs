/*
 * Wraps a security model object from the Security extensions as an API object. It exposes the
 * current user, the selected role and lazily built collections of departments, permissions,
 * positions, roles and users. Creation methods call the SecurityModelRegistry reached through
 * Registry.PropertiesModelRegistry, most of them inside an event logger's LogCreating. They then
 * set optional fields on the returned model object and hand it to Registry.Factory for its API
 * wrapper, and lookups go the same way without logging. GetUserAccounts temporarily leaves the
 * vault object space's exclusive mode, opens a second object space with the caller's credentials
 * and lists every user's login and password hash data.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Helpers;
using Welletec.Polynom.Common.Security;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Concurrency.Interfaces;
using Welletec.Polynom.Engine.Core;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.Tools.User;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    // ReSharper disable once RedundantUsingDirective; Нужен для корректного формирования XML-описаний.
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;
    using Welletec.Polynom.Api.Service;
    using Welletec.Polynom.Api.Service.Extensions;
    using Welletec.Polynom.Api.Service.Internal.EventLog;
    using Welletec.Polynom.Common;
    using Welletec.Polynom.Common.Helpers;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Engine.Common;
    using Welletec.Polynom.Engine.Common.Interfaces;
    using Welletec.Polynom.Engine.Concurrency.Diagnostics;
    using Welletec.Polynom.Engine.Concurrency.Interfaces;
    using Welletec.Polynom.Engine.Core;
    using Welletec.Polynom.Engine.Core.Entity;
    using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
    using Welletec.Polynom.Engine.Orm;
    using Welletec.Polynom.Engine.Orm.Interfaces;
    using Welletec.Polynom.Tools.User;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Helpers;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;
    using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
    using IDepartment = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartment;
    using IExternalAuthorization = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IExternalAuthorization;
    using IPermission = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPermission;
    using IPosition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPosition;
    using IRole = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRole;
    using ISecurityAccessSubject = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityAccessSubject;
    using ISecurityManager = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityManager;
    using IUser = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser;

    /// <summary>
    /// Each wrapped member reads through WrapperSecurityManager, and the five collection members
    /// are created once, on first access, and kept in the private fields below.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SecurityManager : ApiObject, ISecurityManager
    {
        /// <summary>
        /// The factory result is cast with as, so the property yields null instead of throwing when
        /// the created object is not an IUser.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IUser CurrentUser => _factory.Create(WrapperSecurityManager.CurrentUser) as IUser;

        /// <summary>
        /// The ??= operator builds the wrapping member on the first read and stores it in
        /// _allDepartmentsMember, so later reads return the Collection of that same member; nameof
        /// supplies the text "AllDepartments" to it.
        /// </summary>
        public IModelCollection<IDepartment> AllDepartments => (_allDepartmentsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment, IDepartment>(
            WrapperSecurityManager.AllDepartments, this, nameof(AllDepartments))).Collection;

        /// <summary>
        /// Same lazy pattern as AllDepartments, cached in _allPermissionsMember.
        /// </summary>
        public IModelCollection<IPermission> AllPermissions => (_allPermissionsMember ??=
            _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermission, IPermission>(WrapperSecurityManager.AllPermissions, this,
                nameof(AllPermissions))).Collection;

        /// <summary>
        /// Read straight from the wrapped object on every access; nothing is cached here.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool CurrentUserCanEditGlobalStructure => WrapperSecurityManager.CurrentUserCanEditGlobalStructure;

        [MetaMemberType(MemberTypes.Role)]
        public IRole SelectedRole
        {
            // Each read asks the factory again for the wrapper of the currently selected model
            // role.
            get => _factory.Create(WrapperSecurityManager.SelectedRole) as IRole;
            // Assigning null clears the selection, because value?.WrapperRole passes null through.
            set => WrapperSecurityManager.SelectedRole = value?.WrapperRole;
        }

        /// <summary>
        /// Same lazy pattern as AllDepartments, cached in _allPositionsMember.
        /// </summary>
        public IModelCollection<IPosition> AllPositions => (_allPositionsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IPosition, IPosition>(
            WrapperSecurityManager.AllPositions, this, nameof(AllPositions))).Collection;

        /// <summary>
        /// Same lazy pattern as AllDepartments, cached in _allRolesMember.
        /// </summary>
        public IModelCollection<IRole> AllRoles => (_allRolesMember ??=
            _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole, IRole>(WrapperSecurityManager.AllRoles, this, nameof(AllRoles))).Collection;

        /// <summary>
        /// Same lazy pattern as AllDepartments, cached in _allUsersMember.
        /// </summary>
        public IModelCollection<IUser> AllUsers => (_allUsersMember ??=
            _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser, IUser>(WrapperSecurityManager.AllUsers, this, nameof(AllUsers))).Collection;

        /// <summary>
        /// As with CurrentUser, the as cast turns a created object of another type into null.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public IExternalAuthorization ExternalAuthorization =>
            _factory.Create(WrapperSecurityManager.ExternalAuthorization) as
                IExternalAuthorization;

        // Поля
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// These five fields stay null until the matching All* property is first read; nothing else
        /// assigns them.
        /// </summary>
        private ICollectionWrappingMember<IDepartment> _allDepartmentsMember;
        private ICollectionWrappingMember<IPermission> _allPermissionsMember;
        private ICollectionWrappingMember<IPosition> _allPositionsMember;
        private ICollectionWrappingMember<IRole> _allRolesMember;
        private ICollectionWrappingMember<IUser> _allUsersMember;

        /// <summary>
        /// WrapperSecurityManager must be assigned before the subscription and identifier lines,
        /// which both read it.
        /// </summary>
        public SecurityManager(Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityManager wrapperSecurityManager, IFullMdmFactory factory,
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperSecurityManager = wrapperSecurityManager;
            _factory = factory;
            // MainPropertySubscriber comes from ApiObject; it is pointed at the wrapped object
            // here.
            MainPropertySubscriber.SubscribeTo(WrapperSecurityManager);
            // Identifier is assigned only when ObjectType has a member named SecurityManager;
            // otherwise it is left unchanged.
            if (Enum.TryParse("SecurityManager", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperSecurityManager.ObjectId);
        }

        public Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityManager WrapperSecurityManager { get; }

        /// <summary>
        /// The same wrapped object, viewed through its department-owner interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartmentOwner WrapperDepartmentOwner =>
            WrapperSecurityManager;

        /// <summary>
        /// Write access is taken from the wrapped object rather than computed here.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSecurityManager.WriteAccess;

        #region Loggers

        /// <summary>
        /// Each logger is fetched from Registry.EventLoggersSource on every access, not stored.
        /// </summary>
        private RoleLogger RoleLogger => Registry.EventLoggersSource.RoleLogger;

        private UserLogger UserLogger => Registry.EventLoggersSource.UserLogger;

        private DepartmentLogger DepartmentLogger => Registry.EventLoggersSource.DepartmentLogger;

        #endregion

        #region Creation

        public IDepartment CreateDepartment(string name, string code = null, string description = null,
            string phone = null, string web = null, IDepartment superDepartment = null, Guid? id = null)
        {
            // The model department is created inside DepartmentLogger.LogCreating with the given
            // id when id.HasId() holds, or else a new CombGuidHelper.NewGuid() value, under the
            // wrapped parent or under none when superDepartment is null.
            var wrapperDepartment =
                DepartmentLogger.LogCreating(() =>
                    Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateDepartment(
                        id.HasId() ? id.Value : CombGuidHelper.NewGuid(),
                        superDepartment?.WrapperDepartment, name));
            // Optional fields are set after LogCreating has returned; only null skips a field
            // here, so an empty string does overwrite it, unlike FillUser, which also skips empty
            // strings.
            if (code != null)
                wrapperDepartment.Code = code;
            if (description != null)
                wrapperDepartment.Description = description;
            if (phone != null)
                wrapperDepartment.Phone = phone;
            if (web != null)
                wrapperDepartment.Web = web;
            // The returned wrapper is built by Registry.Factory, not by the injected _factory.
            return Registry.Factory.CreateDepartment(wrapperDepartment);
        }

        /// <summary>
        /// As for departments and users, a missing or empty id gets a new one.
        /// </summary>
        public IRole CreateRole(string name, string description = null, Guid? id = null)
        {
            // Without a usable id the name-only CreateRole overload is called, so the registry
            // chooses the id itself.
            var wrapperRole = RoleLogger.LogCreating(() => id.HasId()
                ? Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateRole(id.Value, name)
                : Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateRole(name));
            // A null description leaves the default, while an empty string is still written.
            if (description != null)
                wrapperRole.Description = description;
            return Registry.Factory.CreateRole(wrapperRole);
        }

        public IUser CreateUser(string login, string password, bool isWindowsAuthorization, string description = null,
            string email = null, string firstname = null, string lastname = null, string im = null,
            string phone = null,
            byte[] photo = null,
            string additionalInfo = null, string web = null, Guid? id = null)
        {
            // The id is resolved before LogCreating so both creation branches below use the same
            // value.
            var userId = id.HasId()
                ? id.Value
                : CombGuidHelper.NewGuid();

            // With isWindowsAuthorization true the password argument is ignored and the login-only
            // overload is used; otherwise the plain password is wrapped in a new PasswordHash.
            var wrapperUser = UserLogger.LogCreating(() => isWindowsAuthorization
                ? Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateUser(userId, login)
                : Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateUser(userId, login,
                    new PasswordHash(password)));
            // Profile fields are filled after the logged creation, skipping null or empty values.
            FillUser(wrapperUser, description, email, firstname, lastname, im, phone, photo, additionalInfo, web);
            return Registry.Factory.CreateUser(wrapperUser);
        }

        /// <summary>
        /// Создает доменного пользователя.
        /// </summary>
        /// <param name="login">Логин пользователя.</param>
        /// <param name="description">Описание пользователя.</param>
        /// <param name="email">Почта.</param>
        /// <param name="firstname">Имя.</param>
        /// <param name="lastname">Фамилия.</param>
        /// <param name="im">Мессенджер.</param>
        /// <param name="phone">Телефон.</param>
        /// <param name="photo">Фото пользователя.</param>
        /// <param name="additionalInfo">Дополнительная информация.</param>
        /// <param name="web">Web-страница.</param>
        /// <param name="id">Индентификатор пользователя.</param>
        /// <returns>Доменный пользователь.</returns>
        public IUser CreateDomainUser(string login, string description = null,
            string email = null, string firstname = null, string lastname = null, string im = null,
            string phone = null,
            byte[] photo = null,
            string additionalInfo = null, string web = null, Guid? id = null)
        {
            var userId = id.HasId()
                ? id.Value
                : CombGuidHelper.NewGuid();

            // Uses the same login-only CreateUser overload as the Windows branch of CreateUser,
            // called directly rather than inside UserLogger.LogCreating.
            var wrapperUser = Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateUser(userId, login);

            FillUser(wrapperUser, description, email, firstname, lastname, im, phone, photo, additionalInfo, web);
            return Registry.Factory.CreateUser(wrapperUser);
        }

        /// <summary>
        /// The int algorithmCode is cast straight to PasswordHashAlgorithmType, and C# does not
        /// range-check such casts, so it must already be a code of that enum.
        /// </summary>
        public IUser CreateUser(string login, byte[] hash, byte[] salt, int algorithmCode, int iterationsCount,
            Guid? id = null)
        {
            var userId = id.HasId()
                ? id.Value
                : CombGuidHelper.NewGuid();

            // The given hash bytes are set through the initializer after the object is constructed
            // from salt, algorithm and iteration count.
            var passwordHash = new PasswordHash(salt, (PasswordHashAlgorithmType)algorithmCode, iterationsCount)
            {
                Hash = hash
            };

            // Only login and password data are set here; no profile fields are filled and the call
            // is not wrapped in UserLogger.LogCreating.
            var wrapperUser =
                Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateUser(userId, login, passwordHash);


            return Registry.Factory.CreateUser(wrapperUser);
        }


        public IUser ImportUserFromDb(string login, Guid? id = null)
        {
            // The id is passed on unchanged, null included, so how a missing id is handled is up
            // to ImportFromDb.
            var user = UserLogger.LogCreating(() => Registry.PropertiesModelRegistry.SecurityModelRegistry.ImportFromDb(login, id));
            return Registry.Factory.CreateUser(user);
        }

        public IPermission CreatePermission(string name, string code = null, string description = null,
            Guid? id = null)
        {
            // A null or empty code becomes a new random Guid in its default 36-character
            // hyphenated form, such as xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx.
            if (string.IsNullOrEmpty(code)) code = Guid.NewGuid().ToString();
            // With no usable id the overload without an id is called, so the registry picks it;
            // PermissionLogger is read from EventLoggersSource directly, as it has no shortcut
            // property.
            var permission = Registry.EventLoggersSource.PermissionLogger.LogCreating(() => id.HasId()
                ? Registry.PropertiesModelRegistry.SecurityModelRegistry.CreatePermission(id.Value, name, code)
                : Registry.PropertiesModelRegistry.SecurityModelRegistry.CreatePermission(name, code));
            // Here an empty description is skipped, whereas CreateRole writes it.
            if (!string.IsNullOrEmpty(description))
                permission.Description = description;
            return Registry.Factory.CreatePermission(permission);
        }

        #endregion

        #region Get

        /// <summary>
        /// Возвращает субъект доступа к безопасности по идентификатору.
        /// </summary>
        /// <param name="id">Строковое представлении идентификатора.</param>
        /// <returns>Субъект доступа к безопасности.</returns>
        public ISecurityAccessSubject GetSecurityAccessSubject(string id)
        {
            var wrapperSecurityAccess = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetSecuritySubject(id);
            // The result goes through the general Factory.Create and an as cast, so an object that
            // is not a security access subject comes back as null.
            return Registry.Factory.Create(wrapperSecurityAccess) as ISecurityAccessSubject;
        }

        /// <summary>
        ///  Возвращает пользователя по его логину.
        /// </summary>
        /// <param name="login">Логин пользоватея.</param>
        /// <returns>Пользователь.</returns>
        public IUser GetUser(string login)
        {
            // Like the other getters below, lookup and wrapping are separate steps: the registry
            // finds the model object and Registry.Factory wraps it.
            var wrapperUser = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetUserByLogin(login);
            return Registry.Factory.CreateUser(wrapperUser);
        }

        /// <summary>
        ///  Возвращает пользователя по его идентификатору.
        /// </summary>
        /// <param name="userId">Идентификатор пользоватея.</param>
        /// <returns>Пользователь.</returns>
        public IUser GetUser(Guid userId)
        {
            var wrapperUser = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetUser(userId);
            return Registry.Factory.CreateUser(wrapperUser);
        }

        /// <summary>
        /// Возвращает группу пользователей по заданному идентификатору.
        /// </summary>
        /// <param name="roleId">Идентификатор группы пользователей.</param>
        /// <returns>Группа пользователей.</returns>
        public IRole GetRole(Guid roleId)
        {
            var wrapperRole = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetRole(roleId);
            return Registry.Factory.CreateRole(wrapperRole);
        }

        /// <summary>
        /// Возвращает подразделение по заданному идентификатору.
        /// </summary>
        /// <param name="departmentId">Идентификатор Подразделения.</param>
        /// <returns>Подразделение.</returns>
        public IDepartment GetDepartment(Guid departmentId)
        {
            var wrapperDepartment = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetDepartment(departmentId);
            return Registry.Factory.CreateDepartment(wrapperDepartment);
        }

        /// <summary>
        /// Возвращает должность по заданному идентификатору.
        /// </summary>
        /// <param name="positionId">Идентификатор должности.</param>
        /// <returns>Должность.</returns>
        public IPosition GetPosition(Guid positionId)
        {
            var wrapperPosition = Registry.PropertiesModelRegistry.SecurityModelRegistry.GetPosition(positionId);
            return Registry.Factory.CreatePosition(wrapperPosition);
        }

        #endregion

        #region Other

        /// <summary>
        /// Needs a non-null userAccount, whose IntegratedSecurity, UserName and Password open the
        /// second connection; a null argument fails there, after the vault's exclusive mode has
        /// already been ended, and the outer finally then restores it.
        /// </summary>
        public IEnumerable<UserAccount> GetUserAccounts(UserAccount userAccount)
        {
            var vaultObjectSpace = Registry.ObjectSpace;
            // The vault's exclusive mode is remembered so the outer finally restores exactly the
            // state it found: if it was off, it stays off.
            bool existExclusiveMode = vaultObjectSpace.IsExclusiveMode;
            try
            {
                vaultObjectSpace.EndExclusiveMode();
                var userAccountList = new List<UserAccount>();

                var vaultDriver = vaultObjectSpace.Driver;
                // The new driver reuses the vault driver's provider type, data source, port,
                // catalog and schema, and takes only the authentication settings from userAccount.
                var userDriver =
                    Registry.OrmRegistry.CreateDriver(vaultDriver.ProviderType, vaultDriver.DataSource,
                        vaultDriver.Port,
                        vaultDriver.InitialCatalog, userAccount.IntegratedSecurity, userAccount.UserName,
                        userAccount.Password, vaultDriver.SchemaName);
                // The second object space is created over the same ModelManager that
                // Registry.CoreObjectManager holds.
                var userObjectSpace = Registry.OrmRegistry.CreateObjectSpace(userDriver,
                    Registry.CoreObjectManager.ModelManager);

                // The user object space is put in exclusive mode; it is ended and released, together
                // with its driver, before this method returns.
                try
                {
                    userObjectSpace.BeginExclusiveMode();
                    // One account is produced per user in the security registry's AllUsers, in
                    // that collection's order; the plain Password is left unset, and each entry
                    // carries the login, the Windows-authorization flag and a PasswordHash rebuilt
                    // from the stored salt, algorithm, iteration count and hash.
                    foreach (var user in Registry.PropertiesModelRegistry.SecurityModelRegistry.AllUsers)
                        userAccountList.Add(new UserAccount
                        {
                            IntegratedSecurity = user.IsWindowsAutorization,
                            PasswordHash = new PasswordHash(user.PasswordSalt,
                                (PasswordHashAlgorithmType)user.PasswordAlgorithm, user.PasswordIterationsCount)
                            {
                                Hash = user.PasswordHash
                            },
                            UserName = user.Login
                        });
                    // The array is filled before the inner finally ends exclusive mode and
                    // disposes the object space.
                    return userAccountList.ToArray();
                }
                finally
                {
                    // Each object is disposed only if its type implements IDisposable, and the
                    // object space is released before the driver it was built on.
                    userObjectSpace.EndExclusiveMode();
                    (userObjectSpace as IDisposable)?.Dispose();
                    (userDriver as IDisposable)?.Dispose();
                }
            }
            finally
            {
                // Exclusive mode is begun again only if it was on when the method started, even
                // while an exception is propagating.
                if (existExclusiveMode)
                    vaultObjectSpace.BeginExclusiveMode();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each optional field is written only when it has content: null or empty strings leave the
        /// user's current value, so email = "" keeps the existing Email.
        /// </summary>
        private void FillUser(Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser wrapperUser,
            string description = null, string email = null, string firstname = null,
            string lastname = null, string im = null,
            string phone = null, byte[] photo = null, string additionalInfo = null, string web = null)
        {
            if (!string.IsNullOrEmpty(description))
                wrapperUser.Description = description;
            if (!string.IsNullOrEmpty(email))
                wrapperUser.Email = email;
            if (!string.IsNullOrEmpty(firstname))
                wrapperUser.FirstName = firstname;
            if (!string.IsNullOrEmpty(lastname))
                wrapperUser.LastName = lastname;
            if (!string.IsNullOrEmpty(im))
                wrapperUser.Im = im;
            if (!string.IsNullOrEmpty(phone))
                wrapperUser.Phone = phone;
            // The property pattern matches only a non-null array with at least one byte, so null
            // or zero-length photos are skipped.
            if (photo is { Length: > 0 })
                wrapperUser.Photo = photo;
            if (!string.IsNullOrEmpty(additionalInfo))
                wrapperUser.AdditionalInfo = additionalInfo;
            if (!string.IsNullOrEmpty(web))
                wrapperUser.Web = web;
        }

        #endregion
    }
}
