using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для объектов, обладающих внешним-по-отношению-к-базе идентификатором
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveExternalId : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveExternalId" path="summary"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        System.Guid ExternalId { get; }

        /// <summary>
        /// Counterpart of ExternalId in the Security model; ExternalId is read-only here, so it
        /// cannot be reassigned through this contract.
        /// </summary>
        Welletec.Polynom.Wrapper.Security.Extensions.Model.IAbleToHaveExternalId WrapperAbleToHaveExternalId { get; }
    }
}
