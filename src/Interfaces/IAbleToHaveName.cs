/*
 * Declares the contract for API objects with a read-only Name, plus its Common-layer presentation
 * counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс имени
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveName : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveName"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Name { get; }

        /// <summary>
        /// Read-only, like Name; the setter lives in IAbleToHaveChangeableName.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName { get; }
    }
}
