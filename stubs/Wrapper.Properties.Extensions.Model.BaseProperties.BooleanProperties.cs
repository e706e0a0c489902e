// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties
{
    public interface IBooleanPropertyDefinition { }
    public interface IBooleanPropertyValue { }
}
