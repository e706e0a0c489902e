namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public partial interface IFullMdmRegistry
{
    /// <summary>
    ///     Регистр модели записей журнала событий.
    /// </summary>
    Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRecordsModelRegistry EventLogRecordsModelRegistry { get; }

    /// <summary>
    ///     Регистр модели записей журнала источника LogWriter.
    /// </summary>
    Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRecordsModelRegistry EventLogRecordsModelRegistryLogWriter { get; }
}
