// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership
{
    public interface IPropertyOwner { }
    public interface IPropertyQualifier { }
    public interface IPropertyValue { }
    public interface IPropertyValueOwner { }
    public interface ISinglePropertyValueOwner { }
}
