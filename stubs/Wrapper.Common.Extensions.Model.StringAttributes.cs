// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes
{
    public interface IStringAttribute : IModelObject, IDeleteable
    {
        string Value { get; }
        IModelObject StringAttributeOwner { get; }
    }
}
