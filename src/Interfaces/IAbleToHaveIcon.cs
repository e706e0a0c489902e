/*
 * Declares the contract for API objects with a settable integer icon code, plus its Common-layer
 * presentation counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс иконки
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveIcon : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveIcon"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int IconCode { get; set; }

        /// <summary>
        /// Common-layer presentation interface of the same name, exposed read-only.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon { get; }
    }
}
