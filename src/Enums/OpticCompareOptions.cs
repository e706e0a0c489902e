namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры сравнения для оптического типа
/// </summary>
[Flags]
public enum OpticCompareOptions
{
    /// <summary>
    /// Учитывать все параметры
    /// </summary>
    None = 0x0,
    /// <summary>
    /// Игнор параметра Ambient 
    /// </summary>
    IgnoreAmbient = 0x0001,
    /// <summary>
    /// Игнор параметра Diffuse
    /// </summary>
    IgnoreDiffuse = 0x0002,
    /// <summary>
    /// Игнор параметра Specular
    /// </summary>
    IgnoreSpecular = 0x0004,
    /// <summary>
    /// Игнор параметра Shininess 
    /// </summary>
    IgnoreShininess = 0x0008,
    /// <summary>
    /// Игнор параметра Prozh 
    /// </summary>
    IgnoreTransparency = 0x0010,
    /// <summary>
    /// Игнор параметра Emission
    /// </summary>
    IgnoreEmission = 0x0020
}
