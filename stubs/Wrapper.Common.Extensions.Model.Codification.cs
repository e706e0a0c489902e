// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification
{
    public interface ICodeableApiObject
    {
        string Code { get; set; }
    }

    public interface IAbsoluteCodeableApiObject
    {
        string AbsoluteCode { get; }
    }
}
