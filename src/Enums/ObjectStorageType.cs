namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Механизм хранения объектов модели 
/// </summary>
public enum ObjectStorageType : byte
{
    /// <summary>
    /// Постоянный объект
    /// </summary>
    Persistent = 0,
    /// <summary>
    /// Временный объект
    /// </summary>
    Transient = 1,
    /// <summary>
    /// Постоянный объект, защищённый от автоочистки (не используется для значений свойств и связей)
    /// </summary>
    Permanent = 2
}
