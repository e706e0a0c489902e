// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Cache.

namespace Welletec.Polynom.Common.Cache
{
    public interface IObjectCache<T1,T2> { }
    public class ObjectCache<T1,T2> { }
}
