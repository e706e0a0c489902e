// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists
{
    public interface IRestrictedList { }
    public interface IRestrictedListGroupPropertyOwnerItem { }
    public interface IRestrictedListRoleItem { }
    public interface IWrapperRestrictedList { }
    public interface IWrapperRestrictedListGroupPropertyOwnerItem { }
}
