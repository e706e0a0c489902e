// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation
{
    public interface IAbleToHaveChangeableName { }
    public interface IAbleToHaveDescription { }
    public interface IAbleToHaveIcon { }
    public interface IAbleToHaveName { }
}
