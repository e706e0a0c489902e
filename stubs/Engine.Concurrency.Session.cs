// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Concurrency.Session.

namespace Welletec.Polynom.Engine.Concurrency.Session
{
    public enum ConcurrencyMode { Shared, Exclusive }

    public interface IObjectSpaceLogger
    {
        void LogSessionBeginning(string moduleName, string machineName);
        void LogSessionClosing();
        void LogSetExclusiveStateTrue(Action action);
        void LogSetExclusiveStateFalse(Action action);
    }

    public class SessionInfo
    {
        public SessionInfo(ConcurrencyMode mode) { Mode = mode; }
        public ConcurrencyMode Mode { get; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string ProcessName { get; set; }
    }

    public static class SessionInfoFactory
    {
        public static SessionInfo Create(ConcurrencyMode mode) => new SessionInfo(mode);
    }
}
