// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Api.Service.

namespace Welletec.Polynom.Api.Service
{
    public class Lattices { }
}
