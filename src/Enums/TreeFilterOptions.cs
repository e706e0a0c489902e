namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Флаги индикации свойств для фильтрации в дереве справочников
/// </summary>
[Flags]
public enum TreeFilterOptions
{
    /// <summary>
    /// Фильтр не используется
    /// </summary>
    None = 0,
    /// <summary>
    /// Участвует в выборке по наименованию
    /// </summary>
    Name = 1,
    /// <summary>
    /// Участвует в выборке по описанию
    /// </summary>
    Description = 2,
    /// <summary>
    /// Участвует в выборке по внешнему идентификатору
    /// </summary>
    Code = 4,
    /// <summary>
    /// Участвует в выборке по абсолютному коду
    /// </summary>
    AbsoluteCode = 8,
    /// <summary>
    /// Участвует в выборке по идентификатору класса
    /// </summary>
    ClassIdentifier = 16,
    /// <summary>
    /// Наследует опции каталога
    /// </summary>
    Default = Name
}
