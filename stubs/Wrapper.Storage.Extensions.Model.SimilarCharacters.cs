// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters
{
    public interface ISimilarCharacters : IModelObject
    {
        char SourceSymbol { get; set; }
        char SimilarSymbol { get; set; }
    }

    public interface ISimilarCharactersTable : IModelObject
    {
        IModelCollection<ISimilarCharacters> SimilarCharactersItems { get; }
        bool UseTable { get; set; }
        void AddSimilarCharacters(char source, char similar);
        void DeleteSimilarCharacters(char source);
    }
}
