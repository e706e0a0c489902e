// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Orm.Extensions.Model.

namespace Welletec.Polynom.Engine.Orm.Extensions.Model
{
    public class PolynomEngine { }
}
