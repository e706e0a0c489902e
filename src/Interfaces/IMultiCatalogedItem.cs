using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Многокаталогизированный объект
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IMultiCatalogedItem : ILinkable
    {
        #region Роли

        /// <summary>
        /// Владелец групповых свойств
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IGroupPropertyOwner GroupPropertyOwner { get; }

        /// <summary>
        /// Группа
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IMultiGroup MultiGroup { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IMultiCatalogedItem WrapperMultiCatalogedItem { get; }
    }
}
