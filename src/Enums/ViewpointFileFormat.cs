namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Формат файла
/// </summary>
public enum ViewpointFileFormat : byte
{
    /// <summary>
    /// Формат файла в STEP с уникальным именем
    /// </summary>
    StepAp203 = 0,
    /// <summary>
    /// Формат файла в VRML с уникальным именем
    /// </summary>
    Vrml = 1,
    /// <summary>
    /// Формат файла в ACIS с уникальным именем
    /// </summary>
    Acis = 2,
    /// <summary>
    /// Формат файла в Parasolid с уникальным именем
    /// </summary>
    Parasolid = 3,
    /// <summary>
    /// Формат файла в IGES с уникальным именем
    /// </summary>
    Iges = 4,
    /// <summary>
    /// Формат файла в STL с уникальным именем
    /// </summary>
    Stl = 5,
    /// <summary>
    /// Формат файла в Компас-3D
    /// </summary>
    Kompas3D = 6,
    /// <summary>
    /// Формат файла в JT
    /// </summary>
    Jt = 7,
    /// <summary>
    /// Формат файла в C3D
    /// </summary>
    C3D = 8
}
