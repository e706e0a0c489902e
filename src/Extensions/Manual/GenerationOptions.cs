namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Опции для чтения только определенных данных
/// </summary>
/// <remarks>
/// Не использовать для записи!!!
/// </remarks>
[GenerationOptionsAttribute(GenerationOptions.ShouldNotBeGenerated)]
[Flags]
public enum GenerationOptions
{
	/// <summary>
	/// Не использовать
	/// </summary>
	None = 0x00000000,
    /// <summary>
    /// Инициализируются методы в которых есть в вызове протокола серверный вариант сообщения
    /// </summary>
	UseServerRealization = 0x00000001,
    /// <summary>
    /// Выставляется для свойств, которые могут быть лень инициализированы
    /// </summary>
    ShouldBeGenerated = 0x00000002,
    /// <summary>
    /// Выставляется для свойств, которые могут быть лень инициализированы, но именно такие инитом сделать нельзя
    /// </summary>
    ShouldNotBeGenerated = 0x00000004,
    /// <summary>
    /// Принудительное включение инициализации для свойств с типом Rtf
    /// </summary>
    IsRtf = 0x00000008,
    /// <summary>
    /// Выставляется для свойств, которые не должны генерироваться для Api части, например таблицы
    /// </summary>
    ShouldNotBeGeneratedInApi = 0x00000010,
    /// <summary>
    /// Выставляется для свойств, для проверки валидности объекта которых необходимо иметь доступ к более большему кол-ву данных, чем то, что указано в их атрибуте NotModified, используется для избежания ненужных проверок
    /// </summary>
    DontNeedValidChecking = 0x00000020
}
