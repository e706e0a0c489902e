// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Common.Interfaces.

namespace Welletec.Polynom.Engine.Common.Interfaces
{
    public interface IIdentificable
    {
        int ObjectId { get; }
        short TypeId { get; }
    }

    public enum ObjectState { Active, Created }
}
