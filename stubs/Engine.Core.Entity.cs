// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Entity.

namespace Welletec.Polynom.Engine.Core.Entity
{
    public enum CoreObjectStorageType { Default, OLTP, Permanent, Persistent, ServerTemp, Temporary, Transient, SqlServer = Persistent }
}
