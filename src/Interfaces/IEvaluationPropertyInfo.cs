using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Allows using details of property evaluation as one of the arguments.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEvaluationPropertyInfo : IApiObject
    {
        /// <summary>
        /// Formula used to evaluate the property; marked as the default role, so it is the member
        /// this object resolves to when taken as a role.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IFormula Formula { get; set; }

        /// <summary>
        /// Read-only counterpart of the formula, as it is assigned to an object; also a default
        /// role.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IAppointedFormula AppointedFormula { get; }

        /// <summary>
        /// Flag that the property's own value takes part in the evaluation.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool UsePropertyValue { get; set; }

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IEvaluationPropertyInfo WrapperEvaluationPropertyInfo { get; }
    }
}
