using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// A formulas bound (assigned) object.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaAppointer : IAbleToHaveId
    {
        /// <summary>
        /// All target qualifiers with explicitly assigned formulas.
        /// </summary>
        IModelCollection<IAppointedFormula> AppointedFormulas { get; }

        /// <summary>
        /// All target qualifiers with explicitly ans implicitly via roles assigned formulas.
        /// </summary>
        IModelCollection<IAppointedFormula> AllAppointedFormulas { get; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer { get; }

        /// <summary>
        /// Binds the specified formula and a formula target qualifier.
        /// </summary>
        /// <param name="formulaTargetQualifier">The target qualifier</param>
        /// <param name="formula">The formula.</param>
        /// <returns>Appointed formula. Returns null in cases: 1) a formula and thoes object are in different dbs 2) couldn't create appointed formula.</returns>
        IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);

        /// <summary>
        /// Checks if it is possible to add appointed formula using specified target qualifier.
        /// </summary>
        /// <param name="formulaTargetQualifier">The target qualifier.</param>
        /// <param name="formula">The formula.</param>
        bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);

        /// <summary>
        /// Evaluates all the formulas bound to the current object asynchronously.
        /// </summary>
        IAsyncOperation EvaluateFormulasAsync();
    }
}
