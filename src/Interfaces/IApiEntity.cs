using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс сущности Api интерфейса
    /// </summary>
    public interface IApiEntity
    {
        /// <summary>
        /// <inheritdoc cref="ObjectType"/>
        /// </summary>
        ObjectType ObjectType { get; }

        /// <summary>
        /// <inheritdoc cref="ApiObjectIdentifier"/>
        /// </summary>
        ApiObjectIdentifier Identifier { get; }

        /// <summary>
        /// Проверка валидности.
        /// </summary>
        /// <returns>true, если объект валиден</returns>
        bool IsValid();

        /// <summary>
        /// Integer object number, kept apart from Identifier; equal ObjectId values should not be
        /// assumed to mean the same ObjectType.
        /// </summary>
        int ObjectId { get; }
    }
}
