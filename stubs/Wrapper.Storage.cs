// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.

using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Storage
{
    public enum CanDoEnum { AskUser, No, Yes }

    // The runtime class of each model object kind; the class of a kind is named like the kind.
    public static class DataPatchData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("DataPatch");
    }

    public static class SimilarCharactersData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("SimilarCharacters");
    }

    public static class SimilarCharactersTableData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("SimilarCharactersTable");
    }

    public static class StorageData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("Storage");
    }
}
