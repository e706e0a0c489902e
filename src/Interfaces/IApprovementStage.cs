using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс стадии процесса согласования
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IApprovementStage : IAccountableSecurityElementsContainerOwner, IApiObject, IAbleToHaveChangeableName, IDeleteableApiObject
    {
        /// <summary>
        /// Признак возможности редактировать процесс согласования из HIE
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool IsReadOnly { get; }

        /// <summary>
        /// Tickets-model view of the stage. The stage's IsReadOnly is derived and separate from the
        /// IsReadOnly of its container.
        /// </summary>
        Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage WrapperApprovementStage { get; }
    }
}
