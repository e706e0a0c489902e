/*
 * Declares the contract for API objects with a read-only Guid Id, plus its Common-layer model
 * counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс идентификатора
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveId : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveId"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        System.Guid Id { get; }

        /// <summary>
        /// Common-layer model interface of the same name, exposed read-only.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId { get; }
    }
}
