/*
 * Declares an API object able to own base groups; it adds only its Common-layer catalogization
 * counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для объектов, поддерживающих <see cref="IBaseGroup"/>
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBaseGroupOwner : IApiObject
    {
        /// <summary>
        /// Read-only catalogization counterpart.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner { get; }
    }
}
