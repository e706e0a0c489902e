// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security
{
    public interface IPropertiesAdditionalUserOptions { }
    public interface IUserOptionsForRestrictedList { }
}
