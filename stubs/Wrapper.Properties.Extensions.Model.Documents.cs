// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents
{
    public interface IDocument { }
    public interface IDocumentCatalog { }
    public interface IDocumentGroup { }
    public interface IDocumentGroupOwner { }
    public interface IDocumentOwner { }
    public interface IFile { }
    public interface IFilesOwner { }
    public interface IOwnedDocument { }
}
