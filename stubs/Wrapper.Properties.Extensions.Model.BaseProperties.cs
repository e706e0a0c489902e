// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties
{
    public interface IRawPropertyValue { }
}
