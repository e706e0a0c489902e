// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation
{
    public interface IAbleToHaveName
    {
        string Name { get; }
    }

    public interface IAbleToHaveChangeableName : IAbleToHaveName
    {
        new string Name { get; set; }
    }

    public interface IAbleToHaveDescription
    {
        string Description { get; set; }
    }

    public interface IAbleToHaveIcon
    {
        int IconCode { get; set; }
    }
}
