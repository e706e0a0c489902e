// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Events.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Events
{
    public class WrapperEventArgsHelper<T1,T2> { }
}
