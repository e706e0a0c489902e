/*
 * Declares a catalog as a locatable API object with an Id and a read-only Name, plus its
 * Common-layer catalogization counterpart.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для каталогов
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBaseCatalog : ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        /// <summary>
        /// Read-only catalogization counterpart.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog { get; }
    }
}
