// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions
{
    public interface IDefinitionGroup { }
}
