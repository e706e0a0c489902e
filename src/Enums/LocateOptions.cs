namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Различные опции для поиска объекта в модели
/// </summary>
[Flags]
public enum LocateOptions
{
    /// <summary>
    /// Нет опций, вернет объект или вызовет исключение
    /// </summary>
    None = 0,
    /// <summary>
    /// Искать без исключения, вернет null если не найден объект, вернет объект если найден
    /// </summary>
    NoException = 1 << 0,
    /// <summary>
    /// Базовый объект для поиска относительно которого происходит поиск
    /// </summary>
    BaseObject = 1 << 1,
    /// <summary>
    /// Не проверять компонентную библиотеку на возможность единственности объекта
    /// </summary>
    NoCheckCompLib = 1 << 2,
    /// <summary>
    /// Не синхронизировать линки по location из библиотеки
    /// </summary>
    NotSynhronizeLinksByPartLibLocation = 1 << 3,
}
