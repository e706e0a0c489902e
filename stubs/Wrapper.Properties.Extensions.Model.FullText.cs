// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText
{
    public class FullTextManager { }
    public interface IFullTextSearchScope { }
}
