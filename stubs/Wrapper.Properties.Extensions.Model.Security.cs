// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security
{
    // The options of one user that concern the properties model.
    public interface IPropertiesAdditionalUserOptions : IModelObject
    {
        bool IsSuitableForAllRestrictedLists { get; set; }
        bool IsWithoutAllRestrictedLists { get; set; }
        IModelCollection<IUserOptionsForRestrictedList> UserOptionsForRestrictedLists { get; }
    }

    public interface IUserOptionsForRestrictedList : IModelObject
    {
        IRestrictedList RestrictedList { get; }
        bool IsEnabled { get; set; }
        bool IsMandatory { get; }
    }
}
