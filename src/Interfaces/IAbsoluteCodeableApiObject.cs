using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс определяет объект, кодируемый последовательностью идентификаторов в пределах всей иерархии своих владельцев
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAbsoluteCodeableApiObject : IApiObject
    {
        /// <summary>
        /// Built from the chain of codes through every owner, so it can change when any owner in
        /// the hierarchy is recoded.
        /// </summary>
        string AbsoluteCode { get; }

        /// <summary>
        /// Codification-model view of the same absolute code.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject { get; }
    }
}
