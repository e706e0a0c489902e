// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Search.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.Search
{
    public interface ISearchOptions { }
}
