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

    public class SimilarCharacters : ModelObject, ISimilarCharacters
    {
        private char _sourceSymbol;
        private char _similarSymbol;

        public SimilarCharacters(CommonModelRegistry registry, char source, char similar) : base(registry, "SimilarCharacters")
        {
            _sourceSymbol = source;
            _similarSymbol = similar;
        }

        public char SourceSymbol { get => _sourceSymbol; set { _sourceSymbol = value; Changed(nameof(SourceSymbol)); } }
        public char SimilarSymbol { get => _similarSymbol; set { _similarSymbol = value; Changed(nameof(SimilarSymbol)); } }
    }

    // The pairs of characters taken as alike, one pair per source symbol.
    public class SimilarCharactersTable : ModelObject, ISimilarCharactersTable
    {
        private readonly ModelCollection<ISimilarCharacters> _items;
        private bool _useTable;

        public SimilarCharactersTable(CommonModelRegistry registry) : base(registry, "SimilarCharactersTable")
        {
            _items = new ModelCollection<ISimilarCharacters>(registry.SubscriptionsManager);
        }

        public IModelCollection<ISimilarCharacters> SimilarCharactersItems => _items;
        public bool UseTable { get => _useTable; set { _useTable = value; Changed(nameof(UseTable)); } }

        public void AddSimilarCharacters(char source, char similar)
        {
            if (_items.Any(item => item.SourceSymbol == source))
            {
                throw new ArgumentException($"The table has a pair for '{source}' already.", nameof(source));
            }
            _items.Assign(_items.Append(new SimilarCharacters(Registry, source, similar)));
        }

        public void DeleteSimilarCharacters(char source)
        {
            var pair = _items.FirstOrDefault(item => item.SourceSymbol == source);
            if (pair == null)
            {
                return;
            }
            _items.Assign(_items.Where(item => item != pair));
            ((SimilarCharacters)pair).Delete();
        }
    }
}
