// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model
{
    public class DynamicEnumerable<T> { }
    public interface IAbleToDie { }
    public interface IAbleToHaveId { }
    public interface ICheckProtectionCallback { }
    public interface ICommonModelRegistry { }
    public interface IDeleteable { }
    public interface IModelCollection<T> { }
    public interface IModelObject { }
    public interface IStoreable { }
    public interface IWrapperModelObject { }
}
