/*
 * Declares the contract for API objects with a settable Description, marked as a role and as rich
 * text, plus its Common-layer presentation counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс описания
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveDescription : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveDescription"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        [GenerationOptions(GenerationOptions.IsRtf)]
        string Description { get; set; }

        /// <summary>
        /// Common-layer presentation interface of the same name, read-only.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription { get; }
    }
}
