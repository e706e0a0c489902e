/*
 * Declares a deletable formula assignment. Formula can be reassigned, while FormulaAppointer, the
 * object that made the assignment, stays read-only. A target qualifier rounds out the contract.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Назначенная формула
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAppointedFormula : IDeleteableApiObject, IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAppointedFormula.Formula"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormula Formula { get; set; }
        
        /// <summary>
        /// Ссылка на назначателя
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormulaAppointer FormulaAppointer { get; }

        /// <summary>
        /// Read-only; unlike Formula and FormulaAppointer it has no MetaMemberType marking.
        /// </summary>
        IFormulaTargetQualifier FormulaTargetQualifier { get; }

        /// <summary>
        /// Properties-layer formulas counterpart.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula WrapperAppointedFormula { get;  }
    }
}
