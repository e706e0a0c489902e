using Welletec.Polynom.Wrapper.FullMdm.Enums;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions;

/// <summary>
/// Identifies an API object by type and numeric id; an id of zero always means empty.
/// </summary>
public readonly struct ApiObjectIdentifier : IEquatable<ApiObjectIdentifier>
{
    public readonly ObjectType ObjectType;

    public readonly int ObjectId;

    public ApiObjectIdentifier(ObjectType objectType, int objectId)
    {
        // A zero id forces the type to None, so every empty identifier equals Empty.
        ObjectType = objectId != 0 ? objectType : ObjectType.None;
        ObjectId = objectId;
    }

    /// <summary>
    /// Expects at least 8 bytes in the layout written by ToByteArray: type in bytes 0 to 3, id in
    /// bytes 4 to 7. Unlike the other constructor, a zero id keeps its type here.
    /// </summary>
    public ApiObjectIdentifier(byte[] bytes)
    {
        ObjectType = (ObjectType)BitConverter.ToInt32(bytes, 0);
        ObjectId = BitConverter.ToInt32(bytes, 4);
    }

    public bool IsEmpty => ObjectId == 0;

    public static ApiObjectIdentifier Empty => new ApiObjectIdentifier(ObjectType.None, 0);

    public bool Equals(ApiObjectIdentifier other)
    {
        return ObjectType == other.ObjectType && ObjectId == other.ObjectId;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked so the multiply wraps instead of throwing on overflow.
            return 13 * ObjectId.GetHashCode() + ObjectType.GetHashCode();
        }
    }

    public override string ToString()
    {
        // Gives "Name:number:id"; TryParse reads only the number and the id, so the name part is
        // for display.
        return $"{ObjectType}:{(int)ObjectType}:{ObjectId}";
    }

    public static bool TryParse(string id, out ApiObjectIdentifier identifier)
    {
        identifier = Empty;
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        // Exactly three colon-separated parts are required; fewer or more return false with Empty.
        var parts = id.Split(':');
        if (parts.Length != 3)
        {
            return false;
        }

        // Non-numeric parts return false with Empty.
        if (!int.TryParse(parts[1], out var typeNumber) || !int.TryParse(parts[2], out var objectId))
        {
            return false;
        }

        identifier = new ApiObjectIdentifier((ObjectType) typeNumber, objectId);
        return true;
    }
    
    public static ApiObjectIdentifier Parse(string id)
    {
        // An invalid string yields Empty instead of throwing.
        TryParse(id, out var identifier);
        return identifier;
    }

    /// <summary>
    ///     Конвертирует идентификатор в байты.
    /// </summary>
    /// <returns>Возвращает массив байтов 8 длиной.</returns>
    public byte[] ToByteArray()
    {
        var array = new byte[8];
        BitConverter.GetBytes((int)ObjectType).CopyTo(array, 0);
        BitConverter.GetBytes(ObjectId).CopyTo(array, 4);
        return array;
    }

    /// <summary>
    ///     Создает ApiObjectId на основе идентификатора объекта и его типа.
    /// </summary>
    /// <param name="objectId">Идентификатор объекта</param>
    /// <param name="typeId">Тип объекта.</param>
    /// <returns>ApiObjectId</returns>
    public static ApiObjectIdentifier Create(int objectId, int typeId)
    {
        // Only defined enum values are accepted; any other number throws.
        if (!Enum.IsDefined(typeof(ObjectType), typeId))
        {
            throw new IndexOutOfRangeException(nameof(typeId));
        }

        return new ApiObjectIdentifier((ObjectType) typeId, objectId);
    }

    /// <summary>
    ///     Создает ApiObjectId на основе идентификатора объекта и его типа.
    /// </summary>
    /// <param name="objectId">Идентификатор объекта</param>
    /// <param name="typeId">Тип объекта.</param>
    /// <returns>ApiObjectId</returns>
    public static ApiObjectIdentifier Create(int objectId, ObjectType typeId)
    {
        return new ApiObjectIdentifier(typeId, objectId);
    }

    /// <summary>
    ///     Создает случайный идентификатор, тип которого <code>ObjectType.AbstractClass</code>.
    /// </summary>
    public static ApiObjectIdentifier NewIdentifier()
    {
        // Random ids are not checked for uniqueness, and a zero draw gives an empty identifier.
        return new ApiObjectIdentifier(ObjectType.AbstractClass, new Random().Next());
    }
}
