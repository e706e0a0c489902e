// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Orm.Interfaces.

namespace Welletec.Polynom.Engine.Orm.Interfaces
{
    public interface IDatabaseTools { }
    public interface IDriver { }
}
