using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Engine;
using Welletec.Polynom.Engine.Concurrency;
using Welletec.Polynom.Engine.Concurrency.Session;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;
using Welletec.Polynom.StorageService;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Работа с хранилищем.
    /// </summary>
    /// <remarks>
    /// Фасад для нужд создания и сопровождения хранения объектов.
    /// </remarks>
    public class OrmRegistry : IOrmRegistry
    {
        /// <summary>
        /// Создать драйвер.
        /// </summary>
        /// <remarks>
        /// В случае неудачной попытки создания драйвера, будет выброшено исключение.
        /// </remarks>
        /// <param name="providerType">Провайдер.</param>
        /// <param name="dataSource">Источник данных.</param>
        /// <param name="port">Порт.</param>
        /// <param name="initialCatalog">Имя базы данных.</param>
        /// <param name="integratedSecurity"><c>true</c> — безопасность аутентификации Windows, если базу данных, иначе — <c>false</c>.</param>
        /// <param name="userId">Идентификатор пользователя.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="schemaName">Имя схемы</param>
        /// <returns>Драйвер.</returns>
        public IDriver CreateDriver(string providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName)
        {
            // Both overloads differ only in how the provider is given (a string or DbmsTypes);
            // creation itself is left entirely to DriverFactory.
            return DriverFactory.Create(providerType, dataSource, port, initialCatalog, integratedSecurity, userId, password, schemaName);
        }

        /// <inheritdoc />
        public IDriver CreateDriver(DbmsTypes providerType, string dataSource, int port, string initialCatalog, bool integratedSecurity, string userId, string password, string schemaName)
        {
            return DriverFactory.Create(providerType, dataSource, port, initialCatalog, integratedSecurity, userId, password, schemaName);
        }

        /// <summary>
        /// Создать хранилище.
        /// </summary>
        /// <param name="driver">Драйвер.</param>
        /// <param name="modelManager">Менеджер модели данных. Если null, используется модель из хранилища.</param>
        /// <param name="isAdministrationSession"><see langword="true"/>, если driver создается для нужд работы с хранилищем (создание, пересоздание, обновление и т.п.), <see langword="false"/> - иначе.</param>
        /// <returns>Хранилище.</returns>
        public IObjectSpace CreateObjectSpace(IDriver driver, IRunTimeModelManager modelManager, bool isAdministrationSession = false)
        {
            // The session always runs in shared concurrency mode and passes isAdministrationSession
            // as the last argument.
            var sessionInfo = SessionInfoFactory.Create(ConcurrencyMode.Shared);
            // Each object space gets its own new ObjectIdGenerator.
            var idGenerator = new ObjectIdGenerator();
            return ObjectSpaceFactory.Create(driver, sessionInfo, modelManager, idGenerator, isAdministrationSession);
        }

        /// <summary>
        /// Создать административные функции базы данных.
        /// </summary>
        /// <param name="driver">Драйвер, через который производится доступ к данным.</param>
        /// <returns>Административные функции базы данных.</returns>
        public IDatabaseTools CreateDatabaseTools(IDriver driver)
        {
            return DatabaseToolsFactory.Create(driver);
        }

        /// <summary>
        /// Opens an exclusive administration session for the full-text manager, and refuses if the
        /// database is already held exclusively.
        /// </summary>
        public IObjectSpace CreateObjectSpaceFullText(IDriver driver)
        {
            var idGenerator = new ObjectIdGenerator();
            var session = SessionInfoFactory.Create(ConcurrencyMode.Exclusive);
            session.UserName = "FullTextManager";
            session.MachineName = System.Environment.MachineName;
            session.ProcessName = Polynom.Common.Environment.ProcessName;

            var concurrencyManager = ConcurrencyManagerFactory.Create(driver);
            // The exclusive-mode check comes before the object space is built, so no session is
            // opened against a locked database.
            if (concurrencyManager.IsExclusiveMode)
            {
                throw new Engine.Concurrency.Exceptions.ExclusiveStateConcurrencyException();
            }

            // A null argument is passed here, so the model does not come from a caller.
            var runtimeModelManager = DatabaseServiceFactory.CreateFullModelManager(null);
            var objectSpace = ObjectSpaceFactory.Create(driver, session, runtimeModelManager, idGenerator, true);

            // The session is already started on return, and the caller is the one who must end it.
            objectSpace.BeginAdministrationSession();

            return objectSpace;
        }
    }
}
