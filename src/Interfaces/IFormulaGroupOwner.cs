using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents an element capable of containing a formula directory (<see cref="IFormulaGroup" />).
    /// </summary>
    /// <remarks>There can be directories for formulas nested in such object.</remarks>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaGroupOwner : IBaseGroupOwner
    {
        /// <summary>
        /// A list of formulas groups.
        /// </summary>
        IModelCollection<IFormulaGroup> FormulaGroups { get; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroupOwner WrapperFormulaGroupOwner { get; }
    }
}
