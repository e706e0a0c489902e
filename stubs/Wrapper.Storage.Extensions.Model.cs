// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model
{
    public interface IDataPatch { }
    public interface IStorage { }
    public interface IStorageModelRegistry { }
}
