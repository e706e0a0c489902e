// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Common.Identificable.

namespace Welletec.Polynom.Engine.Common.Identificable
{
    public class CoreObjectIdentifier { }
    public interface IObjectIdGenerator { }
}
