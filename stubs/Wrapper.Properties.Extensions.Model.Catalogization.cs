// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization
{
    public interface IGroupPropertyOwner { }
    public interface IMultiCatalog { }
    public interface IMultiCatalogedItem { }
    public interface IMultiGroup { }
}
