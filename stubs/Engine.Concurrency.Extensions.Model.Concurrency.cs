// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Concurrency.Extensions.Model.Concurrency.

namespace Welletec.Polynom.Engine.Concurrency.Extensions.Model.Concurrency
{
    public class PolynomModelEngine { }
}
