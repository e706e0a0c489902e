// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView
{
    public class FormulaTree { }
    public enum FormulaTreeViewOptions { ShowCategories }
}
