namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// What the object space reports to the event log: the session opening and closing, and
    /// switching the exclusive state, which runs inside the logger.
    /// </summary>
    public interface IObjectSpaceLogger
    {
        void LogSessionBeginning(string moduleName, string machineName);

        void LogSessionClosing();

        void LogSetExclusiveStateTrue(Action action);

        void LogSetExclusiveStateFalse(Action action);
    }
}
