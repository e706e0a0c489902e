using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// A parameter of a formula.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaParameter : IAbleToHaveChangeableName, IDeleteableApiObject, IAbleToHaveId
    {
        /// <summary>
        /// Expression involving the names of the properties of this type of instances and the names of variables in the formula.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Body { get; set; }

        /// <summary>
        /// Position of the parameter within the list of parameters.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        int Position { get; set; }

        /// <summary>
        /// A formula that has this parameter in the list of its parameters.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormula Formula { get; }
    
        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaParameter WrapperFormulaParameter { get; }
    }
}
