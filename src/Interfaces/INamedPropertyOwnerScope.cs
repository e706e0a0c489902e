using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Именованная область видимости
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface INamedPropertyOwnerScope : IPropertyOwnerScope
    {
        #region Атрибуты

        /// <summary>
        /// Наименование
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Name { get; }

        #endregion Атрибуты

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.INamedPropertyOwnerScope WrapperNamedPropertyOwnerScope { get; }
    }
}
