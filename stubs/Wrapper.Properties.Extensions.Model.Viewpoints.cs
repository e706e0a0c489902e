// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints
{
    public interface IViewpoint { }
    public interface IViewpointCatalog { }
    public interface IViewpointGroup { }
    public interface IViewpointGroupOwner { }
}
