// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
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
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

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

    // The documents a document owner is linked to, and the links themselves, kept for every owner (elements, groups).
    public class DocumentOwnerLinks
    {
        private static readonly ConditionalWeakTable<IDocumentOwner, DocumentOwnerLinks> Links = new ConditionalWeakTable<IDocumentOwner, DocumentOwnerLinks>();

        private DocumentOwnerLinks(IDocumentOwner owner)
        {
            Documents = new ModelCollection<IDocument>(owner.SubscriptionsManager);
            AllDocuments = new ModelCollection<IOwnedDocument>(owner.SubscriptionsManager);
        }

        public ModelCollection<IDocument> Documents { get; }
        public ModelCollection<IOwnedDocument> AllDocuments { get; }

        public static DocumentOwnerLinks Of(IDocumentOwner owner) => Links.GetValue(owner, o => new DocumentOwnerLinks(o));
    }

    // The document catalog of a reference: it holds the top document groups.
    public class DocumentCatalog : PlainCatalog<IDocumentGroup>, IDocumentCatalog
    {
        public DocumentCatalog(CommonModelRegistry registry, Reference reference, Guid id) : base(registry, "DocumentCatalog", reference, id, "Documents") { }

        public IReference DerivedReference => Reference;
        public IModelCollection<IDocumentGroup> DocumentGroups => TopGroups;

        public bool IsEntry
        {
            get => Reference.Entries.Contains(this);
            set
            {
                if (value)
                {
                    Reference.EnsureRoleEntry(this);
                }
                else
                {
                    Reference.DeleteReferenceEntry(this);
                }
                Changed(nameof(IsEntry));
            }
        }

        public IDocumentGroup CreateDocumentCatalogNode(string name) => CreateDocumentCatalogNode(Guid.NewGuid(), name);

        public IDocumentGroup CreateDocumentCatalogNode(Guid id, string name)
        {
            var group = new DocumentGroup(Registry, this, null, id, name);
            AddGroup(group);
            return group;
        }

        protected override void OnGroupsDeleted()
        {
            if (Reference.IsAlive && IsEntry)
            {
                Reference.DeleteReferenceEntry(this);
            }
        }

        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => null, () => DocumentGroups, Enumerable.Empty<IPropertyOwner>);
        ICatalogSecurity ICatalogWithSecurity.Security => (ICatalogSecurity)NodeSecurity;
    }

    // A node of a document catalog: it holds groups and documents (its own and those added to it).
    public class DocumentGroup : PlainGroup<DocumentCatalog, DocumentGroup, IDocumentGroup>, IDocumentGroup
    {
        private readonly ModelCollection<IDocument> _documents;
        private readonly ModelCollection<IMultiCatalogedItem> _multiCatalogedItems;

        public DocumentGroup(CommonModelRegistry registry, DocumentCatalog catalog, DocumentGroup parentGroup, Guid id, string name) : base(registry, "DocumentGroup", catalog, parentGroup, id, name)
        {
            _documents = new ModelCollection<IDocument>(registry.SubscriptionsManager);
            _multiCatalogedItems = new ModelCollection<IMultiCatalogedItem>(registry.SubscriptionsManager);
        }

        public IDocumentCatalog ParentCatalog => OwnerCatalog;
        public IDocumentGroup ParentGroup => Parent;
        public IReference DerivedReference => OwnerCatalog.Reference;
        public IModelCollection<IDocumentGroup> DocumentGroups => SubGroups;
        public IModelCollection<IDocument> Documents => _documents;
        public IModelCollection<IMultiCatalogedItem> MultiCatalogedItems => _multiCatalogedItems;
        public IModelCollection<IModelObject> ApplicableChildItemsOrdered =>
            new ModelCollection<IModelObject>(SubscriptionsManager, SubGroups.Cast<IModelObject>().Concat(_documents.Where(d => d.Applicability != ApplicabilityKind.Forbidden)));

        public bool IsEntry
        {
            get => StructureItemReference.Entries.Contains(this);
            set
            {
                if (value)
                {
                    StructureItemReference.EnsureRoleEntry(this);
                }
                else
                {
                    StructureItemReference.DeleteReferenceEntry(this);
                }
                Changed(nameof(IsEntry));
            }
        }

        public IDocumentGroup CreateDocumentCatalogNode(string name) => CreateDocumentCatalogNode(Guid.NewGuid(), name);

        public IDocumentGroup CreateDocumentCatalogNode(Guid id, string name) => AddSubGroup(new DocumentGroup(Registry, OwnerCatalog, this, id, name));

        public IDocument CreateDocument(string name, byte protection) => CreateDocument(Guid.NewGuid(), name, protection);

        public IDocument CreateDocument(Guid id, string name, byte protection)
        {
            var document = new Document(Registry, this, id, name, protection);
            AddOwnDocument(document);
            return document;
        }

        public IMultiCatalogedItem AddDocument(IDocument document) => AddDocument(document, Guid.NewGuid());

        public IMultiCatalogedItem AddDocument(IDocument document, Guid multiCatalogedItemId)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            if (_documents.Contains(document))
            {
                throw new WrappersException($"The document '{document.Name}' is in the group '{Name}' already.");
            }
            var item = new MultiCatalogedDocument(Registry, (Document)document, this, multiCatalogedItemId);
            _multiCatalogedItems.Assign(_multiCatalogedItems.Append(item));
            AddOwnDocument(document);
            return item;
        }

        public bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem)
        {
            if (!_multiCatalogedItems.Contains(multiCatalogedItem))
            {
                return false;
            }
            ((ModelObject)multiCatalogedItem).Delete();
            return true;
        }

        // Takes the document out of this group; when this is its last group it is deleted only if asked to.
        public bool ExcludeMultiCatalogedElement(IGroupPropertyOwner groupPropertyOwner, bool deleteLastItem)
        {
            if (groupPropertyOwner is not Document document || !_documents.Contains(document))
            {
                return false;
            }
            if (document.ParentGroups.Count == 1)
            {
                if (!deleteLastItem)
                {
                    return false;
                }
                document.Delete();
                return true;
            }
            document.LeaveGroup(this);
            return true;
        }

        public IDocumentGroup CopyTo(IDocumentGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options)
        {
            var copy = groupOwner switch
            {
                DocumentGroup group => (DocumentGroup)group.CreateDocumentCatalogNode(nameOfTheCopy),
                DocumentCatalog catalog => (DocumentGroup)catalog.CreateDocumentCatalogNode(nameOfTheCopy),
                _ => throw new ArgumentException("A document group is copied into a document catalog or group.", nameof(groupOwner))
            };
            copy.Description = Description;
            copy.IconCode = IconCode;
            CopySettingsTo(copy, options);
            if (options.HasFlag(ClassificationCopyingOptions.Documents))
            {
                foreach (var document in _documents.ToList())
                {
                    document.CopyTo(copy, document.Name, ClassificationItemCopyingOptions.None, null, false);
                }
            }
            if (options.HasFlag(ClassificationCopyingOptions.Structure))
            {
                foreach (var group in SubGroups.ToList())
                {
                    group.CopyTo(copy, group.Name, options);
                }
            }
            return copy;
        }

        public override bool Contains(IPropertyOwner propertyOwner) =>
            propertyOwner is IDocument document && (_documents.Contains(document) || SubGroups.OfType<DocumentGroup>().Any(g => g.Contains(document)));

        internal void AddOwnDocument(IDocument document)
        {
            _documents.Assign(_documents.Append(document));
            ((Document)document).JoinGroup(this);
        }

        // Takes the document and its multi-cataloged item out of the group.
        internal void RemoveDocumentOnly(IDocument document)
        {
            _documents.Assign(_documents.Where(d => d != document));
            var items = _multiCatalogedItems.Where(i => i.GroupPropertyOwner == document).ToList();
            _multiCatalogedItems.Assign(_multiCatalogedItems.Except(items));
            foreach (var item in items)
            {
                ((ModelObject)item).Delete();
            }
        }

        internal void RemoveItemOnly(IMultiCatalogedItem item) => _multiCatalogedItems.Assign(_multiCatalogedItems.Where(i => i != item));

        protected override void OnSubGroupsDeleted()
        {
            foreach (var document in _documents.OfType<Document>().ToList())
            {
                if (document.ParentGroups.Count == 1)
                {
                    document.Delete();
                }
                else
                {
                    document.LeaveGroup(this);
                }
            }
            if (StructureItemReference.IsAlive && IsEntry)
            {
                StructureItemReference.DeleteReferenceEntry(this);
            }
        }

        // How many groups and documents the group holds, itself and below it.
        CustomStatistic IDocumentGroup.GetStatistic(StatisticOptions options, DocumentGroupDeleteStatisticOptions deleteOptions, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry) =>
            StructureStatisticItem.Statistic(Registry, ("DocumentGroup", AllGroups.Count()), ("Document", AllGroups.Prepend(this).SelectMany(g => g.Documents).Distinct().Count()));
        private IEnumerable<DocumentGroup> AllGroups => SubGroups.OfType<DocumentGroup>().SelectMany(g => g.AllGroups.Prepend(g));
        protected override IEnumerable<IAbleToHaveUniqueId> OwnItems => _documents;
        IGroupSecurity IGroupWithSecurity.Security => (IGroupSecurity)NodeSecurity;
        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => (IFormulaAppointer)Parent ?? OwnerCatalog, () => DocumentGroups, () => Documents);
    }

    public class Document : ModelObject, IDocument, IPropertyOwnerWithValues
    {
        private readonly ModelCollection<IMultiGroup> _parentGroups;
        private readonly ModelCollection<IFile> _files;
        private readonly ModelCollection<IDocumentOwner> _owners;
        private readonly ModelCollection<IElement> _elements;
        private readonly List<OwnedDocument> _links = new List<OwnedDocument>();
        private readonly byte _protection;
        private DocumentGroup _ownerGroup;
        private string _description;
        private string _designation;
        private string _uniqueId;
        private DateTime _creationDate = DateTime.UtcNow;
        private ApplicabilityKind _applicability;

        public Document(CommonModelRegistry registry, DocumentGroup ownerGroup, Guid id, string name, byte protection) : base(registry, "Document", id)
        {
            _ownerGroup = ownerGroup;
            _protection = protection;
            _parentGroups = new ModelCollection<IMultiGroup>(registry.SubscriptionsManager);
            _files = new ModelCollection<IFile>(registry.SubscriptionsManager);
            _owners = new ModelCollection<IDocumentOwner>(registry.SubscriptionsManager);
            _elements = new ModelCollection<IElement>(registry.SubscriptionsManager);
            PropertyValues = new OwnerPropertyValues(registry, this, c => c.DocumentConcept, () => _parentGroups.SelectMany(g => g.Concepts));
            PropertyValues.SetOwnText("Name", name);
        }

        // The document's values; its name is the value of the name property of the document concept.
        public OwnerPropertyValues PropertyValues { get; }
        public string Name { get => PropertyValues.GetOwnText("Name"); set { PropertyValues.SetOwnText("Name", value); Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string Designation { get => _designation; set { _designation = value; Changed(nameof(Designation)); } }
        public string UniqueId { get => _uniqueId; set { _uniqueId = value; Changed(nameof(UniqueId)); } }
        public DateTime CreationDate { get => _creationDate; set { _creationDate = value; Changed(nameof(CreationDate)); } }
        public ApplicabilityKind Applicability { get => _applicability; set { _applicability = value; Changed(nameof(Applicability)); } }
        public IDocumentGroup OwnerGroup => _ownerGroup;
        public IModelCollection<IMultiGroup> ParentGroups => _parentGroups;
        public IModelCollection<IFile> Files => _files;
        public IModelCollection<IDocumentOwner> DocumentOwners => _owners;

        // The elements among the document's owners.
        public IModelCollection<IElement> Elements => _elements;

        public IBaseGroup OwnerBaseGroup
        {
            get => _ownerGroup;
            set => MoveTo((IMultiGroup)value);
        }

        public byte GetProtection() => _protection;

        public IFile AddFile(byte[] body, string name, Guid id)
        {
            var file = new File(Registry, this, RemoveFile, id, name, body);
            _files.Assign(_files.Append(file));
            return file;
        }

        internal void RemoveFile(IFile file) => _files.Assign(_files.Where(f => f != file));

        // Links the document to the owner once; a second link gives back the first.
        public IOwnedDocument LinkDocumentToOwner(IDocumentOwner documentOwner)
        {
            if (documentOwner == null)
            {
                throw new ArgumentNullException(nameof(documentOwner));
            }
            var existing = _links.FirstOrDefault(l => l.DocumentOwner == documentOwner);
            if (existing != null)
            {
                return existing;
            }
            var link = new OwnedDocument(Registry, this, documentOwner);
            _links.Add(link);
            var ownerLinks = DocumentOwnerLinks.Of(documentOwner);
            ownerLinks.Documents.Assign(ownerLinks.Documents.Append(this));
            ownerLinks.AllDocuments.Assign(ownerLinks.AllDocuments.Append(link));
            AssignOwners();
            return link;
        }

        public bool UnlinkDocumentFromOwner(IDocumentOwner documentOwner)
        {
            var link = _links.FirstOrDefault(l => l.DocumentOwner == documentOwner);
            if (link == null)
            {
                return false;
            }
            link.Delete();
            return true;
        }

        internal void ForgetLink(OwnedDocument link)
        {
            _links.Remove(link);
            var ownerLinks = DocumentOwnerLinks.Of(link.DocumentOwner);
            ownerLinks.Documents.Assign(ownerLinks.Documents.Where(d => d != this));
            ownerLinks.AllDocuments.Assign(ownerLinks.AllDocuments.Where(l => l != link));
            AssignOwners();
        }

        private void AssignOwners()
        {
            _owners.Assign(_links.Select(l => l.DocumentOwner));
            _elements.Assign(_links.Select(l => l.DocumentOwner).OfType<IElement>());
        }

        // Moves the document out of its owner group into the target; a group it sits in already by a
        // multi-cataloged item becomes its owner group.
        public void MoveTo(IMultiGroup group)
        {
            if (group is not DocumentGroup target)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (target == _ownerGroup)
            {
                return;
            }
            var oldGroup = _ownerGroup;
            var item = target.MultiCatalogedItems.FirstOrDefault(i => i.GroupPropertyOwner == this);
            if (item != null)
            {
                target.RemoveItemOnly(item);
                ((ModelObject)item).Delete();
            }
            else
            {
                target.AddOwnDocument(this);
            }
            _ownerGroup = target;
            LeaveGroup(oldGroup);
            Changed(nameof(OwnerGroup));
        }

        public IGroupPropertyOwner CopyTo(IMultiGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options,
            ICheckProtectionCallback checkProtectionCallback, bool checkLinkScopes)
        {
            if (destinationGroup is not DocumentGroup target)
            {
                throw new ArgumentNullException(nameof(destinationGroup));
            }
            var copy = (Document)target.CreateDocument(nameOfTheCopy, _protection);
            copy.Description = Description;
            copy.Designation = Designation;
            copy.Applicability = Applicability;
            if (options.HasFlag(ClassificationItemCopyingOptions.Files))
            {
                foreach (var file in _files.OfType<File>())
                {
                    file.CopyTo(copy);
                }
            }
            if (options.HasFlag(ClassificationItemCopyingOptions.RestrictedLists))
            {
                foreach (var item in Model.RestrictedLists.RestrictedListItems.Of(this).Where(i => i.Value).ToList())
                {
                    item.RestrictedList.AddOwner(copy);
                }
            }
            return copy;
        }

        internal void JoinGroup(DocumentGroup group)
        {
            if (!_parentGroups.Contains(group))
            {
                _parentGroups.Assign(_parentGroups.Append(group));
            }
        }

        // Leaves one group; when it was the owner group, the next group it sits in becomes the owner.
        internal void LeaveGroup(DocumentGroup group)
        {
            group.RemoveDocumentOnly(this);
            _parentGroups.Assign(_parentGroups.Where(g => g != group));
            if (_ownerGroup == group)
            {
                var next = (DocumentGroup)_parentGroups.FirstOrDefault();
                if (next != null)
                {
                    var item = next.MultiCatalogedItems.FirstOrDefault(i => i.GroupPropertyOwner == this);
                    if (item != null)
                    {
                        next.RemoveItemOnly(item);
                        ((ModelObject)item).Delete();
                    }
                }
                _ownerGroup = next;
                Changed(nameof(OwnerGroup));
            }
        }

        protected override void OnDeleted()
        {
            foreach (var group in _parentGroups.OfType<DocumentGroup>().ToList())
            {
                group.RemoveDocumentOnly(this);
            }
            _parentGroups.Assign(Enumerable.Empty<IMultiGroup>());
            foreach (var file in _files.ToList())
            {
                file.Delete();
            }
            foreach (var link in _links.ToList())
            {
                link.Delete();
            }
            PropertyValues.Clear();
        }

        IModelCollection<IRestrictedListGroupPropertyOwnerItem> IGroupPropertyOwner.RestrictedListItems => Model.RestrictedLists.RestrictedListItems.Of(this);
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => ScopesHoldingOwner.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
        private OwnerSerialNumbers Numbers => OwnerSerialNumbers.Of(this, () => (_ownerGroup?.StructureItemReference, _ownerGroup?.ParentCatalog, _ownerGroup));
        ISerialNumbers ISerialNumberOwner.SerialNumbers => Numbers;
        void ISerialNumberOwner.SetSerialNumber(SerialNumberFlags flag, int value) => Numbers.Set(flag, value);
        void ISerialNumberOwner.SetSerialNumbers(SerialNumberFlags flags) => Numbers.SetNext(flags);
        void ISerialNumberOwner.DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber) => Numbers.SetAll(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        bool IAbleToBeFavorite.IsInFavorites => Favorite.IsInFavorites(this, Registry);
        bool IAbleToBeFavorite.CanMoveTo(IFavoritesStructureItem target) => Favorite.CanMoveTo(this, target);
        void IAbleToBeFavorite.MoveTo(IFavoritesStructureItem target) => Favorite.MoveTo(this, target);
        // A document is located in its owner group.
        LocationableObjectInfo ILocateableApiObject.LocationableObjectInfo => new LocationableObjectInfo(new Location(_ownerGroup, this));
        string ILocateableApiObject.GetDefaultLocation() => ((ILocateableApiObject)this).LocationableObjectInfo.DefaultLocation.ToString();
    }

    // One more document group that a document sits in, besides its owner group.
    public class MultiCatalogedDocument : MultiCatalogedItemBase, IMultiCatalogedItem
    {
        private readonly Document _document;
        private readonly DocumentGroup _group;

        public MultiCatalogedDocument(CommonModelRegistry registry, Document document, DocumentGroup group, Guid id) : base(registry, id)
        {
            _document = document;
            _group = group;
        }

        public IGroupPropertyOwner GroupPropertyOwner => _document;
        public IMultiGroup MultiGroup => _group;
        public string Name => _document.Name;

        // Deleting the item takes the document out of the group.
        protected override void OnDeleted()
        {
            if (_group.MultiCatalogedItems.Contains(this))
            {
                _group.RemoveItemOnly(this);
                _document.LeaveGroup(_group);
            }
        }

        // The item is located in the group it adds the document to.
        LocationableObjectInfo ILocateableApiObject.LocationableObjectInfo => new LocationableObjectInfo(new Location(_group, this));
        string ILocateableApiObject.GetDefaultLocation() => ((ILocateableApiObject)this).LocationableObjectInfo.DefaultLocation.ToString();
    }

    // The link of a document to one of its owners.
    public class OwnedDocument : ModelObject, IOwnedDocument
    {
        private readonly Document _document;

        public OwnedDocument(CommonModelRegistry registry, Document document, IDocumentOwner documentOwner) : base(registry, "OwnedDocument")
        {
            _document = document;
            DocumentOwner = documentOwner;
        }

        public IDocument Document => _document;
        public IDocumentOwner DocumentOwner { get; }

        protected override void OnDeleted() => _document.ForgetLink(this);
    }

    // A file of a document (or of another files owner): its bytes are kept in memory.
    public class File : ModelObject, IFile, IPropertyOwnerWithValues
    {
        private readonly IFilesOwner _owner;
        private readonly Action<IFile> _remove;
        private byte[] _body;
        private string _name;
        private string _description;
        private DateTime _creationDate = DateTime.UtcNow;
        private DateTime _modificationDate = DateTime.UtcNow;

        public File(CommonModelRegistry registry, IFilesOwner owner, Action<IFile> remove, Guid id, string name, byte[] body) : base(registry, "File", id)
        {
            _owner = owner;
            _remove = remove;
            _name = name;
            _body = body;
            PropertyValues = new OwnerPropertyValues(registry, this, c => c.FileConcept);
        }

        public OwnerPropertyValues PropertyValues { get; }

        public IFilesOwner FilesOwner => _owner;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public DateTime CreationDate { get => _creationDate; set { _creationDate = value; Changed(nameof(CreationDate)); } }
        public DateTime ModificationDate { get => _modificationDate; set { _modificationDate = value; Changed(nameof(ModificationDate)); } }
        public bool IsEmpty => _body == null || _body.Length == 0;
        public int Size => _body?.Length ?? 0;

        // A new body is a modification of the file.
        public byte[] Body
        {
            get => _body;
            set
            {
                _body = value;
                _modificationDate = DateTime.UtcNow;
                Changed(nameof(Body));
                Changed(nameof(Size));
            }
        }

        public byte GetProtection() => ((IPropertyOwner)_owner).GetProtection();

        internal void CopyTo(Document document)
        {
            var copy = (File)document.AddFile(_body?.ToArray(), _name, Guid.NewGuid());
            copy.Description = _description;
        }

        protected override void OnDeleted()
        {
            _remove(this);
            PropertyValues.Clear();
        }

        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => OwnerScopes.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
    }
}
