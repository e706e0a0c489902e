// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties
{
    public interface IRtfPropertyDefinition { }
    public interface IRtfPropertyValue { }
    public interface IStringPropertyDefinition { }
    public interface IStringPropertyValue { }
}
