// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Conditions.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Conditions
{
    public interface IStoredConditionFromSecurity { }
}
