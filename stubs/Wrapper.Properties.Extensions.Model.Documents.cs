// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents
{
    public interface IDocumentOwner : IModelObject
    {
        IModelCollection<IDocument> Documents { get; }
        IModelCollection<IOwnedDocument> AllDocuments { get; }
    }

    // The link of a document to one of its owners.
    public interface IOwnedDocument : IModelObject
    {
        IDocument Document { get; }
        IDocumentOwner DocumentOwner { get; }
    }

    public interface IFilesOwner : IModelObject
    {
        IModelCollection<IFile> Files { get; }
        IFile AddFile(byte[] body, string name, Guid id);
    }

    public interface IDocumentGroupOwner : IModelObject
    {
        IModelCollection<IDocumentGroup> DocumentGroups { get; }
    }

    public interface IDocumentCatalog : IMultiCatalog, IDocumentGroupOwner, IStructureItem, IPropertyOwnerScope, IBaseGroupOwner, IDeleteable, IAbleToHaveChangeableName
    {
        IDocumentGroup CreateDocumentCatalogNode(string name);
        IDocumentGroup CreateDocumentCatalogNode(Guid id, string name);
    }

    // What to count when a document group's delete statistic is gathered.
    [Flags]
    public enum DocumentGroupDeleteStatisticOptions { Default = 0 }

    public interface IDocumentGroup : IMultiGroup, IDocumentGroupOwner, IStructureItem, IPropertyOwnerScope, IBaseGroupOwner, ILocateableApiObject
    {
        IDocumentCatalog ParentCatalog { get; }
        IDocumentGroup ParentGroup { get; }
        IModelCollection<IDocument> Documents { get; }
        IDocument CreateDocument(string name, byte protection);
        IDocument CreateDocument(Guid id, string name, byte protection);
        IDocumentGroup CreateDocumentCatalogNode(string name);
        IDocumentGroup CreateDocumentCatalogNode(Guid id, string name);
        IMultiCatalogedItem AddDocument(IDocument document);
        IMultiCatalogedItem AddDocument(IDocument document, Guid multiCatalogedItemId);
        bool CanMoveTo(IBaseGroup group);
        bool MoveTo(IBaseGroup group);
        CustomStatistic GetStatistic(StatisticOptions options, DocumentGroupDeleteStatisticOptions deleteOptions, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry);
        IDocumentGroup CopyTo(IDocumentGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options);
    }

    public interface IDocument : IGroupPropertyOwner, IFilesOwner, ISerialNumberOwner, IAbleToBeFavorite, IAbleToHaveUniqueId, IApplicableApiObject,
        IBaseGroupMember, ILocateableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IDocumentGroup OwnerGroup { get; }
        DateTime CreationDate { get; set; }
        string Designation { get; set; }
        IModelCollection<IDocumentOwner> DocumentOwners { get; }
        IModelCollection<IElement> Elements { get; }
        IOwnedDocument LinkDocumentToOwner(IDocumentOwner documentOwner);
        bool UnlinkDocumentFromOwner(IDocumentOwner documentOwner);
    }

    public interface IFile : IPropertyOwner, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IFilesOwner FilesOwner { get; }
        byte[] Body { get; set; }
        DateTime CreationDate { get; set; }
        DateTime ModificationDate { get; set; }
        bool IsEmpty { get; }
        int Size { get; }
    }
}
