namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Тип клиента.
/// </summary>
public enum ClientType : byte
{
    /// <summary>
    /// Не задан.
    /// </summary>
    None = 0,

    /// <summary>
    /// Тип клиента "клиент".
    /// </summary>
    Client = 8,

    /// <summary>
    /// Тип клиента "загрузчик".
    /// </summary>
    Importer = 16,

    /// <summary>
    /// Тип клиента "редактор".
    /// </summary>
    Editor = 32
}
