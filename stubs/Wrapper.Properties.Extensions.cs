// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.

namespace Welletec.Polynom.Wrapper.Properties.Extensions
{
    public class Events
    {
        public class DataModelEvents
        {
            public class WrapperPropertyValueEventArgsHelper<T1, T2> { }
        }
    }
}
