/*
 * Implements IObjectSpaceLogger by forwarding session start, session close and exclusive-state
 * changes to the shared EventLogger.
 */
using Welletec.Polynom.Engine.Concurrency.Session;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Логгер для сессии.
    /// </summary>
    public class SessionLogger(EventLogger eventLogger, IPropertiesModelRegistry propertiesModelRegistry) : IObjectSpaceLogger
    {
        private readonly EventLogger _eventLogger = eventLogger;
        private readonly IPropertiesModelRegistry _propertiesModelRegistry = propertiesModelRegistry;

        public void LogSessionBeginning(string moduleName, string machineName) =>
            _eventLogger.LogSessionBeginning(moduleName, machineName);

        public void LogSessionClosing() => _eventLogger.LogSessionClosing();
        /// <summary>
        /// The current user's display name is looked up on every call through a null-conditional
        /// chain. If the security registry, the manager or the user is missing, the text
        /// &lt;Null&gt; is passed instead.
        /// </summary>
        public void LogSetExclusiveStateTrue(Action action) => _eventLogger.LogSetExclusiveStateTrue(action, _propertiesModelRegistry.SecurityModelRegistry?.SecurityManager?.CurrentUser?.DisplayName ?? "<Null>");
        public void LogSetExclusiveStateFalse(Action action) => _eventLogger.LogSetExclusiveStateFalse(action, _propertiesModelRegistry.SecurityModelRegistry?.SecurityManager?.CurrentUser?.DisplayName ?? "<Null>");
    }
}
