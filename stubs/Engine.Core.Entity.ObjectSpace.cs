// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Entity.ObjectSpace.

namespace Welletec.Polynom.Engine.Core.Entity.ObjectSpace
{
    public interface IObjectSpace { }
}
