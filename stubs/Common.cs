// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.

namespace Welletec.Polynom.Common
{
    public class DbmsTypes { }
    public class EnumItem { }
    public class RtfValueTools { }
}
