using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Дерево классификации определений свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPropDefClassificationTree : ITree
    {
        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.PropDefClassificationTree WrapperPropDefClassificationTree { get; }
    }
}
