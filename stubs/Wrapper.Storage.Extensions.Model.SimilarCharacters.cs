// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters
{
    public interface ISimilarCharacters : IModelObject, IStoreable, IAbleToDie, IIdentificable
    {
        char SourceSymbol { get; set; }
        char SimilarSymbol { get; set; }
    }

    public interface ISimilarCharactersTable : IModelObject, IStoreable, IAbleToDie, IIdentificable
    {
        IModelCollection<ISimilarCharacters> SimilarCharactersItems { get; }
        bool UseTable { get; set; }
        void AddSimilarCharacters(char source, char similar);
        void DeleteSimilarCharacters(char source);
    }
}
