// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories
{
    public interface IElementFactory { }
    public interface IElementFactoryTable { }
    public interface IElementFactoryTableRow { }
    public interface IViewpointFactoryTable { }
    public interface IViewpointFactoryTableRow { }
    public interface IViewpointTableDefinition { }
}
