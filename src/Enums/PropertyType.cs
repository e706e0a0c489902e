/*
 * Gives each property value type a fixed 16-bit code from 0 to 18; the values are written out, so
 * reordering members leaves the codes unchanged.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Тип значения свойства
/// </summary>
public enum PropertyType : ushort
{
    /// <summary>
    /// Zero is the default of any unassigned PropertyType field, so an unset field reads as Null.
    /// </summary>
    Null = 0,
    Double = 1,
    String = 2,
    Boolean = 3,
    Color = 4,
    Optic = 5,
    DateTime = 6,
    Image = 7,
    Rtf = 8,
    Enum = 9,
    Set = 10,
    Integer = 11,
    Binary = 12,
    Guid = 13,
    EnumBool = 14,
    EnumDouble = 15,
    EnumInt =16,
    EnumString = 17,
    Table = 18
}
