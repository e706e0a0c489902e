// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.

namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters
{
    public interface ISimilarCharacters { }
    public interface ISimilarCharactersTable { }
}
