// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Storage.

namespace Welletec.Polynom.Wrapper.Storage
{
    public enum CanDoEnum { AskUser, No, Yes }
}
