using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР ORM.
/// </summary>
public interface IOrmRegistry
{
    /// <summary>
    ///     СОЗДАТЬ ДРАЙВЕР.
    /// </summary>
    IDriver CreateDriver(string providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName);

    /// <summary>
    ///     СОЗДАТЬ ДРАЙВЕР.
    /// </summary>
    IDriver CreateDriver(Welletec.Polynom.Common.DbmsTypes providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName);

    /// <summary>
    ///     СОЗДАТЬ ПРОСТРАНСТВО ОБЪЕКТОВ.
    /// </summary>
    IObjectSpace CreateObjectSpace(IDriver driver, IRunTimeModelManager modelManager, bool isAdministrationSession = false);

    /// <summary>
    ///     СОЗДАТЬ ИНСТРУМЕНТЫ БАЗЫ ДАННЫХ.
    /// </summary>
    IDatabaseTools CreateDatabaseTools(IDriver driver);

    /// <summary>
    ///     СОЗДАТЬ ПРОСТРАНСТВО ОБЪЕКТОВ ПОЛНОТЕКСТОВОГО ПОИСКА.
    /// </summary>
    IObjectSpace CreateObjectSpaceFullText(IDriver driver);
}
