// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators
{
    public interface INumerator { }
    public interface INumeratorOwner { }
}
