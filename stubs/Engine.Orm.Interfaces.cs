// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Orm.Interfaces.

namespace Welletec.Polynom.Engine.Orm.Interfaces
{
    public interface IStorageInfo
    {
        string ProviderType { get; }
        string DataSource { get; }
        int Port { get; }
        string InitialCatalog { get; }
    }

    public interface IDriver : IStorageInfo
    {
        string SchemaName { get; }
    }

    public interface IDatabaseTools
    {
        IReadOnlyList<LoginInfo> GetLogins();
    }

    public class LoginInfo
    {
        public LoginInfo(string userName, bool isWindowsAuthorization, bool isDisabled)
        {
            UserName = userName;
            IsWindowsAuthorization = isWindowsAuthorization;
            IsDisabled = isDisabled;
        }

        public string UserName { get; }
        public bool IsWindowsAuthorization { get; }
        public bool IsDisabled { get; }
    }
}
