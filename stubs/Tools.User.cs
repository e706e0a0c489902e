// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Tools.User.

using Welletec.Polynom.Common.Security;

namespace Welletec.Polynom.Tools.User
{
    // A database account: the credentials a user signs in to the storage with.
    public class UserAccount
    {
        public bool IntegratedSecurity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public PasswordHash PasswordHash { get; set; }
    }
}
