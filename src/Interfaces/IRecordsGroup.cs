namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Группа записей журнала событий.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IRecordsGroup : IApiObject
    {
        /// <summary>
        /// Дочерние группы записей.
        /// </summary>
        Common.Extensions.Model.IModelCollection<ITimedRecordsGroup> Children { get; }

        /// <summary>
        /// Записи событий группы.
        /// </summary>
        Common.Extensions.Model.IModelCollection<IEventRecord> EventRecords { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup { get; }
    }
}
