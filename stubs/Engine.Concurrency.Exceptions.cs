// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Concurrency.Exceptions.

namespace Welletec.Polynom.Engine.Concurrency.Exceptions
{
    public class ExclusiveStateConcurrencyException : Exception
    {
        public ExclusiveStateConcurrencyException() : base("The database is held in exclusive mode.") { }
    }
}
