using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для объектов, обладающих уникальным идентификатором
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbleToHaveUniqueId : IAbleToHaveId
    {
        /// <summary>
        /// <inheritdoc cref="IAbleToHaveUniqueId"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string UniqueId { get; set; }

        /// <summary>
        /// ClassIds view in the Properties model; unlike Id, UniqueId has a setter, so it can
        /// change while Id stays fixed.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId WrapperAbleToHaveUniqueId { get; }
    }
}
