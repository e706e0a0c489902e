using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Дерево формул
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaTree : ITree
    {
        /// <summary>
        /// Настройки параметров дерева
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        FormulaTreeOptions Options { get; }

        /// <summary>
        /// Обертка объекта дерева формул
        /// </summary>
        FormulaTree WrapperFormulaTree { get; }
    }
}
