using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using PWC = Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Должность
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPosition : ISecurityElement
    {
        #region Роли

        /// <summary>
        /// Подразделение
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IDepartment Department { get; }

        /// <summary>
        /// Пользователи
        /// </summary>
        IModelCollection<IUser> Users { get; }

        /// <summary>
        /// Роли пользователей
        /// </summary>
        IModelCollection<IRole> Roles { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        PWC.IPosition WrapperPosition { get; }

        #region Методы

        /// <summary>
        /// Добавление пользователя
        /// </summary>
        /// <param name="user"> Добавляемый пользователь</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddUser(IUser user);

        /// <summary>
        /// Удаление пользователя
        /// </summary>
        /// <param name="user"> Удаляемый  пользователь</param>
        /// <returns> Результат операции</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveUser(IUser user);

        /// <summary>
        /// Добавление роли
        /// </summary>
        /// <param name="role"> Добавляемая роль</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddRole(IRole role);

        /// <summary>
        /// Удаление роли
        /// </summary>
        /// <param name="role"> Удаляемая роль</param>
        /// <returns> Результат операции</returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveRole(IRole role);

        /// <summary>
        /// Возможность перемещения в подразделение
        /// </summary>
        /// <param name="destinationDepartment"> Подразделение</param>
        /// <returns> Результат операции</returns>
        bool CanMoveTo(IDepartment destinationDepartment);

        /// <summary>
        /// Перемещение в подразделение
        /// </summary>
        /// <param name="destinationDepartment"> Подразделение</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(IDepartment destinationDepartment);

        #endregion Методы
    }
}
