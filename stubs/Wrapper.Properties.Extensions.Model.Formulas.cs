// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas
{
    public interface IAppointedFormula { }
    public interface IEvaluationPropertyInfo { }
    public interface IFormula { }
    public interface IFormulaAppointer { }
    public interface IFormulaCatalog { }
    public interface IFormulaGroup { }
    public interface IFormulaGroupOwner { }
    public interface IFormulaParameter { }
    public interface IFormulaTargetQualifier { }
    public interface ILinkedPropertyInfo { }
}
