// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Exceptions.

namespace Welletec.Polynom.Engine.Core.Exceptions
{
    public class ChangePermanentObjectException : Exception
    {
        public ChangePermanentObjectException() : base("A permanent object cannot be changed.") { }
    }
}
