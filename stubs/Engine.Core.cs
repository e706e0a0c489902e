// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.

namespace Welletec.Polynom.Engine.Core
{
    public enum ModelObjectKind { Document }
}
