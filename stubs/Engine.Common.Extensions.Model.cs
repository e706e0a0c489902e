// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Common.Extensions.Model.

namespace Welletec.Polynom.Engine.Common.Extensions.Model
{
    public class PolynomEngineCommon { }
}
