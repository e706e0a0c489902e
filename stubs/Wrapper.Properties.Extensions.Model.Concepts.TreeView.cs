// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView
{
    public class ConceptClassificationTree { }
    [Flags] public enum ConceptClassificationTreeOptions { None = 0, ShowNameAndDescription = 1 }
    public class ConceptPropertySourceTree { }
    [Flags] public enum ConceptPropertySourcesTreeViewOptions { AsListView = 1, None = 0, ShowInheritedConceptPropertySources = 2, ShowNestedContractPropertySources = 4 }
}
