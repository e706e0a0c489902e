// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Orm.

using Welletec.Polynom.Common;
using Welletec.Polynom.Engine.Orm.Interfaces;

namespace Welletec.Polynom.Engine.Orm
{
    // Keeps the connection parameters it was given; nothing is connected.
    public class Driver : IDriver
    {
        public Driver(string providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName)
        {
            ProviderType = providerType;
            DataSource = dataSource;
            Port = port;
            InitialCatalog = initialCatalog;
            IntegratedSecurity = integratedSecurity;
            UserId = userId;
            Password = password;
            SchemaName = schemaName;
        }

        public string ProviderType { get; }
        public string DataSource { get; }
        public int Port { get; }
        public string InitialCatalog { get; }
        public bool IntegratedSecurity { get; }
        public string UserId { get; }
        public string Password { get; }
        public string SchemaName { get; }
    }

    public static class DriverFactory
    {
        public static IDriver Create(string providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName)
            => new Driver(providerType, dataSource, port, initialCatalog, integratedSecurity, userId, password, schemaName);

        public static IDriver Create(DbmsTypes providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName)
            => new Driver(providerType?.ToString(), dataSource, port, initialCatalog, integratedSecurity, userId, password, schemaName);
    }

    // The only login an in-memory database knows is the one its driver connects with.
    public class DatabaseTools : IDatabaseTools
    {
        private readonly IDriver _driver;

        public DatabaseTools(IDriver driver) { _driver = driver; }

        public IReadOnlyList<LoginInfo> GetLogins()
        {
            if (_driver is not Driver driver)
            {
                return Array.Empty<LoginInfo>();
            }
            var userName = driver.IntegratedSecurity ? System.Environment.UserName : driver.UserId;
            return string.IsNullOrEmpty(userName)
                ? Array.Empty<LoginInfo>()
                : new[] { new LoginInfo(userName, driver.IntegratedSecurity, false) };
        }
    }

    public static class DatabaseToolsFactory
    {
        public static IDatabaseTools Create(IDriver driver) => new DatabaseTools(driver);
    }
}
