// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;

namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model
{
    // The options of the storage as a whole.
    public interface IStorage : IModelObject, IAbleToHaveId
    {
        string Version { get; }
        DateTime DateOfCreation { get; }
        CanDoEnum DoAutoCreatePart { get; set; }
        CanDoEnum CanCreateClassificationItemDuplicate { get; set; }
        CanDoEnum CanCreatePropertyDefinitionDuplicate { get; set; }
        string ProductModelLibrary { get; set; }
        bool DoRecalculateDoubleAfterMeasureUnitChanged { get; set; }
        IModelCollection<IDataPatch> AllDataPatches { get; }
    }

    public interface IDataPatch : IModelObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
    {
        DateTime DateOfCreation { get; }
        DateTime DateOfApplied { get; }
        string ProductVersion { get; }
        bool Applied { get; }
        void Apply();
    }

    public interface IStorageModelRegistry
    {
        IStorage StorageOptions { get; }
        ISimilarCharactersTable SimilarCharactersTable { get; }
        IDataPatch CreateDataPatch();
        IDataPatch CreateDataPatch(Guid id);
    }

    // The options of the in-memory storage, kept as set; the data patches are created through the registry.
    public class Storage : ModelObject, IStorage
    {
        private CanDoEnum _doAutoCreatePart = CanDoEnum.AskUser;
        private CanDoEnum _canCreateClassificationItemDuplicate = CanDoEnum.AskUser;
        private CanDoEnum _canCreatePropertyDefinitionDuplicate = CanDoEnum.AskUser;
        private string _productModelLibrary;
        private bool _doRecalculateDoubleAfterMeasureUnitChanged;

        public Storage(CommonModelRegistry registry) : base(registry, "Storage")
        {
            AllDataPatches = new ModelCollection<IDataPatch>(registry.SubscriptionsManager);
        }

        public string Version => typeof(Storage).Assembly.GetName().Version?.ToString() ?? string.Empty;
        public DateTime DateOfCreation { get; } = DateTime.Now;
        public CanDoEnum DoAutoCreatePart { get => _doAutoCreatePart; set { _doAutoCreatePart = value; Changed(nameof(DoAutoCreatePart)); } }
        public CanDoEnum CanCreateClassificationItemDuplicate { get => _canCreateClassificationItemDuplicate; set { _canCreateClassificationItemDuplicate = value; Changed(nameof(CanCreateClassificationItemDuplicate)); } }
        public CanDoEnum CanCreatePropertyDefinitionDuplicate { get => _canCreatePropertyDefinitionDuplicate; set { _canCreatePropertyDefinitionDuplicate = value; Changed(nameof(CanCreatePropertyDefinitionDuplicate)); } }
        public string ProductModelLibrary { get => _productModelLibrary; set { _productModelLibrary = value; Changed(nameof(ProductModelLibrary)); } }
        public bool DoRecalculateDoubleAfterMeasureUnitChanged { get => _doRecalculateDoubleAfterMeasureUnitChanged; set { _doRecalculateDoubleAfterMeasureUnitChanged = value; Changed(nameof(DoRecalculateDoubleAfterMeasureUnitChanged)); } }
        public ModelCollection<IDataPatch> AllDataPatches { get; }
        IModelCollection<IDataPatch> IStorage.AllDataPatches => AllDataPatches;
    }

    // A data patch of the storage: made with the storage's version, applied once.
    public class DataPatch : ModelObject, IDataPatch
    {
        private readonly Storage _storage;
        private string _name;
        private string _description;

        public DataPatch(CommonModelRegistry registry, Storage storage, Guid? id) : base(registry, "DataPatch", id)
        {
            _storage = storage;
            ProductVersion = storage.Version;
            storage.AllDataPatches.Assign(storage.AllDataPatches.Append(this));
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public DateTime DateOfCreation { get; } = DateTime.Now;
        public DateTime DateOfApplied { get; private set; }
        public string ProductVersion { get; }
        public bool Applied { get; private set; }

        public void Apply()
        {
            if (Applied)
            {
                throw new InvalidOperationException($"The data patch '{Name}' is applied already.");
            }
            Applied = true;
            DateOfApplied = DateTime.Now;
            Changed(nameof(Applied));
        }

        protected override void OnDeleted() => _storage.AllDataPatches.Assign(_storage.AllDataPatches.Where(patch => patch != this));
    }

    public class StorageModelRegistry : IStorageModelRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly Storage _storageOptions;

        public StorageModelRegistry(CommonModelRegistry common)
        {
            _common = common;
            _storageOptions = new Storage(common);
            SimilarCharactersTable = new SimilarCharactersTable(common);
        }

        public IStorage StorageOptions => _storageOptions;
        public ISimilarCharactersTable SimilarCharactersTable { get; }
        public IDataPatch CreateDataPatch() => new DataPatch(_common, _storageOptions, null);
        public IDataPatch CreateDataPatch(Guid id) => new DataPatch(_common, _storageOptions, id);
    }
}
