// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model
{
    public interface IPropertiesModelRegistry { }
}
