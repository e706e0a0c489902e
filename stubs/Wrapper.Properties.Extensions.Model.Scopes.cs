// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes
{
    public interface IDynamicPropertyOwnerScope { }
    public interface IExceptPropertyOwnerScope { }
    public interface IIntersectPropertyOwnerScope { }
    public interface ILinkScope { }
    public interface ILinkedWithPropertyOwnerScope { }
    public interface INamedPropertyOwnerScope { }
    public interface IPropertyOwnerScope { }
    public interface IPropertyOwnerScopeItem { }
    public interface IUnionPropertyOwnerScope { }
    public enum LinkedWithOptions { All, Any }
}
