// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties
{
    public interface IBinaryPropertyDefinition { }
    public interface IBinaryPropertyValue { }
}
