// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model
{
    public interface IAbleToHaveExternalId { }
    public interface IDepartment { }
    public interface IDepartmentOwner { }
    public interface IPosition { }
    public interface IRole { }
    public interface ISecurityAccessSubject { }
    public interface ISecurityElement { }
    public interface ISecurityManager { }
    public interface IUser { }
    public interface IUserOptions { }
}
