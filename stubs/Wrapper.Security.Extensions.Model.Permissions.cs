// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions
{
    public interface IPermission { }
    public interface IPermissionItem { }
}
