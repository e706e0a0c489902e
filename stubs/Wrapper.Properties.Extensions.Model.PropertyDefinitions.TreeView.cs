// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView
{
    public class PropDefClassificationTree { }
    [Flags] public enum PropDefClassificationTreeOptions { None = 0, ShowTablePropertyDefinitionColumns = 1 }
}
