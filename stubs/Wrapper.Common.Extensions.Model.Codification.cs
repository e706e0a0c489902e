// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification
{
    public interface IAbsoluteCodeableApiObject { }
    public interface ICodeableApiObject { }
}
