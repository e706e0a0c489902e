// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.

namespace Welletec.Polynom.Wrapper.Properties
{
    public enum ApplicabilityKind { Allowed, Forbidden, PartiallyAllowed }
    public enum CompatibilityDirection { Backward, Forward, None }
    public enum LinkDefDirection { Backward, Both, Equal, Forward, None }
    [Flags] public enum LinkDefinitionEndMultiplicity { None = 0, One = 1, ZeroOrOne = 2, OneOrMany = 4, ZeroOrMany = 8, All = One | ZeroOrOne | OneOrMany | ZeroOrMany }
    public enum MailAuthenticationMechanism { NoAuthentication, PasswordWithSasl, PasswordWithoutProtected }
    public enum MailBodyEncoding { KOI8R, None, Utf8, Windows1251 }
    [Flags] public enum MailSecureSocketOptions { Auto = 1, None = 0, SslOnConnect = 2, StartTls = 4, StartTlsWhenAvailable = 8 }
    public enum NotificationTypes { Email, None }
}
