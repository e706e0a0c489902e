namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// частичный результат выполнения транзакции
/// </summary>
public enum TransactionRecordsGroupResult : byte
{
    /// <summary>
    /// Результат выполнения не установлен
    /// </summary>
    Undefined = 0,
    /// <summary>
    /// Транзакция сохранена
    /// </summary>
    Commited = 1,
    /// <summary>
    /// Транзакция отменена
    /// </summary>
    RolledBack = 2
}
