// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider
{
    public interface ILocateableApiObject { }
    public enum LocateWrapperOptions { BaseObject, Group, NoCheckCompLib, NoException, NoThrow }
}
