// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model
{
    public interface IMeasureEntity { }
    public interface IMeasureUnit { }
}
