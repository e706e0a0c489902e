// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Tools.User.

namespace Welletec.Polynom.Tools.User
{
    public class UserAccount { }
}
