/*
 * Declares an identified object whose Applicability value can be read and replaced. It extends
 * IAbleToHaveId, so every applicable object also carries a Guid Id.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для определения применимости объекта
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IApplicableApiObject : IAbleToHaveId
    {
        /// <summary>
        /// <inheritdoc cref="IApplicableApiObject"/>
        /// </summary>
        Applicability Applicability { get; set; }

        /// <summary>
        /// Properties-layer applicability counterpart, read-only.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject WrapperApplicableApiObject { get; }
    }
}
