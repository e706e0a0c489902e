using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для <see cref="IBaseGroup"/> участника
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBaseGroupMember : IApiObject
    {
        /// <summary>
        /// Ссылка на <see cref="IBaseGroup"/> содержащий текущий объект
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IBaseGroup OwnerBaseGroup { get; set; }

        /// <summary>
        /// Catalogization-model view; OwnerBaseGroup has a setter, so a member can be moved to
        /// another group.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember { get; }
    }
}
