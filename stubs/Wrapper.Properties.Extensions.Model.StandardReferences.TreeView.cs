// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView
{
    public class ClassificationTree { }
    [Flags] public enum ClassificationTreeOptions { Default = 1, Documents = 2, DocumentsCatalog = 4, Elements = 8, Files = 16, None = 0, OnlyDocumentsCatalog = 32, OnlyEntries = 64, ShowDocumentCatalog = 128, ShowDocuments = 256, ShowElements = 512, ShowFiles = 1024, ShowOnlyDocumentCatalog = 2048, ShowOnlyEntries = 4096, ShowViewpointCatalog = 8192, ShowViewpoints = 16384, Viewpoints = 32768, ViewpointsCatalog = 65536 }
    [Flags] public enum CoreElementLinksTreeOptions { AsListView = 1, None = 0 }
    public class ScopeClassificationTree { }
}
