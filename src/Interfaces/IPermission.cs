using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;
using DM = Welletec.Polynom.Wrapper.FullMdm;

using WI = Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Разрешение
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPermission : IAbleToHaveChangeableName, ICodeableApiObject, IDeleteableApiObject
    {
        #region Связи

        /// <summary>
        /// Элементы разрешения
        /// </summary>
        IModelCollection<IPermissionItem> PermissionItems { get; }

        #endregion Связи

        #region Атрибуты

        /// <summary>
        /// Показывает имеет или нет текущий пользователь данное разрешение
        /// True - имеет
        /// False - не имеет или в разрешение включены все пользователи
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CurrentUserHasPermission { get; }

        #endregion Атрибуты

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IPermission WrapperPermission { get; }
    }
}
