using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Уровень доступа для определённого типа прав пользователя.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
public enum RightLevel
{
    /// <summary>
    /// Доступ не задан.
    /// </summary>
    None,

    /// <summary>
    /// Разрешено чтение.
    /// </summary>
    Read,

    /// <summary>
    /// Разрешено изменение.
    /// </summary>
    ReadWrite,

    /// <summary>
    /// Разрешено создание/удаление.
    /// </summary>
    CreatingDeleting
}
