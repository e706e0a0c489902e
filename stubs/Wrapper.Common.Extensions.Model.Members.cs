// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members
{
    public class BaseCollectionWrappingMember<T1,T2> { }
    public interface IBaseCollectionWrappingMember<T> { }
    public class MemberEventHandler { }
}
