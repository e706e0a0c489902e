/*
 * Exposes a security-model user as an API object: its profile fields, administrator flag, status,
 * options, roles and positions, plus operations for role and position membership, passwords and
 * deletion. Reads go straight to the wrapped user. Every setter shown first compares the current
 * and new value and returns when they are equal; otherwise it hands a callback, the wrapped user
 * and a resource label to the user event logger, and the callback performs the actual assignment.
 * Role changes, password changes and deletion go through the same logger, while position changes
 * call the wrapped position directly. Collection members are created on first read and kept in
 * fields.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using SecurityModel = Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    internal class User : SecurityAccessSubject, IUser
    {
        /// <summary>
        /// Kept for Options and the lazily built collection members; the base class receives the
        /// same factory.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// The base class gets the wrapped user together with the shared factory, registry,
        /// subscription manager and id mapper before this constructor stores its own references.
        /// </summary>
        public User(
            SecurityModel.IUser wrapperUser,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) 
            : base(wrapperUser, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperUser = wrapperUser;
            _factory = factory;

            // The main property subscriber watches the wrapped user for this object only, at Least
            // priority, as in the other wrappers.
            MainPropertySubscriber.SubscribeTo(
                WrapperUser, new SubscriptionInfo(SubscriptionPriority.Least),
                SubscriptionMode.OnlyForCurrentObject);

            // ObjectType is resolved by name; when it has no member named User, the constructor
            // returns early and never assigns Identifier.
            if (!Enum.TryParse("User", out Enums.ObjectType objectType))
            {
                return;
            }

            Identifier = new ApiObjectIdentifier(objectType, WrapperUser.ObjectId);
        }

        /// <summary>
        /// These views compile as implicit conversions, so the security user type already
        /// implements each of these interfaces and every such property returns the same wrapped
        /// instance.
        /// </summary>
        public SecurityModel.ISecurityAccessSubject WrapperSecurityAccessSubject => WrapperUser;

        public SecurityModel.ISecurityElement WrapperSecurityElement => WrapperUser;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperUser;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperUser;

        public SecurityModel.IAbleToHaveExternalId WrapperAbleToHaveExternalId => WrapperUser;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperUser;

        /// <summary>
        /// Unlike the views above, this one needs an explicit cast, which throws
        /// InvalidCastException at runtime if the wrapped user does not implement the common
        /// IDeleteable.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
            => (Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable)WrapperUser;

        /// <summary>
        /// The storage type is converted from the wrapper's own enum on every read.
        /// </summary>
        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperUser.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperUser.WriteAccess;
        /// <summary>
        /// A null wrapped user counts as not alive instead of throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperUser?.IsAlive ?? false;
        
        public override void WrapperSignAllDerived()
        {
            // The base class signs its derived data first, then the wrapped user does; the
            // null-conditional call skips the second step when there is no wrapped user.
            base.WrapperSignAllDerived();
            WrapperUser?.SignAllDerived();
        }

        /// <summary>
        /// Set once in the constructor; every property and operation here reads from or writes to
        /// it.
        /// </summary>
        public SecurityModel.IUser WrapperUser { get; }

        #region Свойства

        /// <summary>
        /// Fetched from the registry's logger source on each access instead of being stored, so
        /// each edit uses whatever logger the registry holds at that moment.
        /// </summary>
        private Welletec.Polynom.Api.Service.Internal.EventLog.UserLogger UserLogger
            => Registry.EventLoggersSource.UserLogger;

        #region FullName

        /// <summary>
        /// Полное имя
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string FullName => WrapperUser.FullName;

        #endregion

        #region DisplayName

        /// <summary>
        /// Отображаемое имя
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public string DisplayName => WrapperUser.DisplayName;

        #endregion

        #region ShortDisplayName

        /// <summary>
        /// Краткое отображаемое имя
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public string ShortDisplayName => WrapperUser.ShortDisplayName;

        #endregion

        #region Login

        /// <summary>
        /// Логин
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Login => WrapperUser.Login;

        #endregion

        #region IsWindowsAutorization

        /// <summary>
        /// Признак Windows-авторизации
        /// </summary>
        public bool IsWindowsAutorization => WrapperUser.IsWindowsAutorization;

        #endregion

        #region HasPhoto

        /// <summary>
        /// Признак наличия фотографии
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool HasPhoto => WrapperUser.HasPhoto;

        #endregion

        #region Email

        /// <summary>
        /// Получить Адрес электронной почты
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Email {
            get => WrapperUser.Email;
            set
            {
                // The old value is read through the public getter, that is, from the wrapped user.
                // string == compares contents, so setting the same text again returns without
                // logging or writing.
                var oldValue = Email;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // The logger receives the wrapped user, the Email resource label and both values,
                // and is given the callback that performs the change; the callback's middle
                // argument is ignored.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       // Assigns the value passed as the callback's third argument; that lambda
                       // parameter shadows the outer newValue.
                       user.Email = newValue;
                   },
                    WrapperUser,
                    StringResources.Email,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Im

        /// <summary>
        /// Получить Адрес программы моментальных сообщений
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Im {
            get => WrapperUser.Im;
            set
            {
                var oldValue = Im;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Same edit pattern as Email, labelled with the instant messaging resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.Im = newValue;
                   },
                    WrapperUser,
                    StringResources.InstantMessagingService,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Phone

        /// <summary>
        /// Получить Номер телефона
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Phone {
            get => WrapperUser.Phone;
            set
            {
                var oldValue = Phone;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Same edit pattern, labelled with the Phone resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.Phone = newValue;
                   },
                    WrapperUser,
                    StringResources.Phone,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Photo

        /// <summary>
        /// Получить Фотография
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public byte[] Photo {
            get => WrapperUser.Photo;
            set
            {
                var oldValue = Photo;
                var newValue = value;
                // For byte arrays == compares references, not contents: a new array with identical
                // bytes still counts as a change and is written, while assigning the same array
                // instance is skipped.
                if (oldValue == newValue)
                {
                    return;
                }
                // Goes through LogPropertyEditingWithoutValues instead of LogPropertyEditing,
                // though both values are still passed in.
                UserLogger.LogPropertyEditingWithoutValues(
                   (user, _, newValue) =>
                   {
                       user.Photo = newValue;
                   },
                    WrapperUser,
                    StringResources.Photo,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region AdditionalInfo

        /// <summary>
        /// Получить Дополнительная информация
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string AdditionalInfo {
            get => WrapperUser.AdditionalInfo;
            set
            {
                var oldValue = AdditionalInfo;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Same edit pattern, labelled with the AdditionalInfo resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.AdditionalInfo = newValue;
                   },
                    WrapperUser,
                    StringResources.AdditionalInfo,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Web

        /// <summary>
        /// Получить Адрес домашней страницы
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Web {
            get => WrapperUser.Web;
            set
            {
                var oldValue = Web;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Labelled with the WebSite resource string while the property is named Web.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.Web = newValue;
                   },
                    WrapperUser,
                    StringResources.WebSite,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region FirstName

        /// <summary>
        /// Имя
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string FirstName {
            get => WrapperUser.FirstName;
            set
            {
                var oldValue = FirstName;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Labelled with the Name resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.FirstName = newValue;
                   },
                    WrapperUser,
                    StringResources.Name,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region LastName

        /// <summary>
        /// Фамилия
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string LastName {
            get => WrapperUser.LastName;
            set
            {
                var oldValue = LastName;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Labelled with the LastName resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.LastName = newValue;
                   },
                    WrapperUser,
                    StringResources.LastName,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Patronymic

        /// <summary>
        /// Отчество
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Patronymic {
            get => WrapperUser.Patronymic;
            set
            {
                var oldValue = Patronymic;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                // Labelled with the Patronymic resource string.
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.Patronymic = newValue;
                   },
                    WrapperUser,
                    StringResources.Patronymic,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region IsAdministrator

        /// <summary>
        /// Признак администратора
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsAdministrator {
            get => WrapperUser.IsAdministrator;
            set
            {
                // This is a plain bool comparison, so assigning the value the user already has
                // leaves the wrapped user untouched and logs nothing.
                var oldValue = IsAdministrator;
                var newValue = value;
                if (oldValue == newValue)
                {
                    return;
                }
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.IsAdministrator = newValue;
                   },
                    WrapperUser,
                    StringResources.Administrator,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Status

        /// <summary>
        /// Статус
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public Enums.UserStatus Status {
            // The getter converts the wrapped status to the API enum on each read.
            get => WrapperUser.Status.ToUserStatus();
            set
            {
                // Both sides are compared in the wrapped user's status type. The incoming API
                // value is converted with FromUserStatus first, so the logger and the callback
                // receive wrapper-side values, not the API enum.
                var oldValue = WrapperUser.Status;
                var newValue = value.FromUserStatus();
                if (oldValue == newValue)
                {
                    return;
                }
                UserLogger.LogPropertyEditing(
                   (user, _, newValue) =>
                   {
                       user.Status = newValue;
                   },
                    WrapperUser,
                    StringResources.Status,
                    oldValue,
                    newValue);
            }
        }
        #endregion

        #region Options

        /// <summary>
        /// Получить Логическая роль, содержит опции пользователя
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IUserOptions Options => _factory.Create(WrapperUser.Options) as IUserOptions;

        #endregion

        #region Roles

        /// <summary>
        /// Filled by the ??= in Roles on first read, so every later read of Roles returns the
        /// collection of this same wrapping member.
        /// </summary>
        private ICollectionWrappingMember<IRole> _rolesMember;

        public IModelCollection<IRole> Roles => (_rolesMember ??= 
                            _factory.CreateCollectionMember<SecurityModel.IRole, Interfaces.IRole>(WrapperUser.Roles, this, "Roles"))
                            .Collection;

        #endregion

        #region AllRoles

        /// <summary>
        /// Wraps the wrapped user's AllRoles as a member separate from Roles, with its own cache
        /// field.
        /// </summary>
        private ICollectionWrappingMember<IRole> _allRolesMember;

        public IModelCollection<IRole> AllRoles => (_allRolesMember ??= 
                            _factory.CreateCollectionMember<SecurityModel.IRole, Interfaces.IRole>(WrapperUser.AllRoles, this, "AllRoles"))
                            .Collection;

        #endregion

        #region Positions

        /// <summary>
        /// Cached the same way as the role members, over the wrapped user's Positions.
        /// </summary>
        private ICollectionWrappingMember<IPosition> _positionsMember;

        public IModelCollection<IPosition> Positions => (_positionsMember ??= 
                            _factory.CreateCollectionMember<SecurityModel.IPosition, Interfaces.IPosition>(WrapperUser.Positions, this, "Positions"))
                            .Collection;

        #endregion

        #endregion

        #region Выполнение операций

        #region AddRole

        /// <summary>
        /// Добавить роль
        /// </summary>
        /// <param name="role">Роль</param>
        public void AddRole(IRole role)
        {
            // The wrapped role adds the wrapped user inside the logger's callback. role must be
            // non-null, since its WrapperRole is read before the logger is called.
            UserLogger.LogRoleAdding((user, coreRole) =>
            {
                coreRole.AddUser(user);
            }, WrapperUser, role.WrapperRole);
        }
        #endregion

        #region RemoveRole

        /// <summary>
        /// Удалить роль из состава
        /// </summary>
        /// <param name="role">Роль, которую необходимо удалить</param>
        public bool RemoveRole(IRole role)
        {
            // result starts false and is only set inside the callback. The method returns false if
            // the logger never runs the callback; otherwise it returns what RemoveUser reported.
            var result = false;
            UserLogger.LogRoleRemoving((user, coreRole) =>
            {
                result = coreRole.RemoveUser(user);
            }, WrapperUser, role.WrapperRole);
            return result;
        }
        #endregion

        #region AddPosition

        /// <summary>
        /// Добавить должность
        /// </summary>
        /// <param name="position">Должность</param>
        public void AddPosition(IPosition position)
        {
            // Unlike role changes, position membership changes bypass UserLogger and are made
            // directly on the wrapped position.
            position.WrapperPosition.AddUser(WrapperUser);
        }
        #endregion

        #region RemovePosition

        /// <summary>
        /// Удалить должность из состава
        /// </summary>
        /// <param name="position">Должность, которую необходимо удалить</param>
        public bool RemovePosition(IPosition position)
        {
            // Returns RemoveUser's result unchanged.
            return position.WrapperPosition.RemoveUser(WrapperUser);
        }
        #endregion

        #region SetPassword

        /// <summary>
        /// Установить пароль
        /// </summary>
        /// <param name="password">Пароль</param>
        public void SetPassword(string password)
        {
            // The password is turned into a PasswordHash before logging begins, so only the hash
            // object reaches the callback and the wrapped user.
            var passwordHash = new Welletec.Polynom.Common.Security.PasswordHash(password);
            UserLogger.LogPasswordChanging(wrapper => 
            {
                wrapper.SetPassword(passwordHash);
            }, 
            WrapperUser);
        }
        #endregion

        #region RestorePasswordFromSqlServer

        /// <summary>
        /// Восстановить пароль из sql-сервера
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void RestorePasswordFromSqlServer()
        {
            // Marked Unsafe in its operation options, and logged through the same password-change
            // entry as SetPassword.
            UserLogger.LogPasswordChanging(wrapper =>
            {
                wrapper.RestorePasswordFromSqlServer();
            }, 
            WrapperUser);
        }
        #endregion

        #region Delete

        /// <summary>
        /// Удалить
        /// </summary>
        public void Delete()
        {
            // The wrapped user performs the deletion inside the logger's deleting callback; this
            // object keeps no deleted state of its own.
            UserLogger.LogDeleting(() =>
            {
                WrapperUser.Delete();
            }, WrapperUser);
        }
        #endregion

        #endregion
    }
}
