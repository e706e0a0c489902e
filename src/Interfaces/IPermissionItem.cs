using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Элемент разрешения
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPermissionItem : IApiObject
    {
        #region Атрибуты

        /// <summary>
        /// Признак
        /// true-право дано
        /// false-право не дано(умолчание)
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool Value { get; set; }

        #endregion Атрибуты

        #region Роли

        /// <summary>
        /// Роль, для котрой создается разрешене
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IRole Role { get; }

        /// <summary>
        /// Разрешение
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPermission Permission { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IPermissionItem WrapperPermissionItem { get; }
    }
}
