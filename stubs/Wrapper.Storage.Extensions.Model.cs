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
}
