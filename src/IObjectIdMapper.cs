using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm;

/// <summary>
/// Mapper for converting between Core and FullMdm object identifiers.
/// </summary>
public interface IObjectIdMapper
{
    /// <summary>
    /// Tries to retrieve the short class ID associated with a specified object type.
    /// </summary>
    /// <param name="apiObjectType"> API object type. </param>
    /// <param name="shortClassId"> Output parameter representing the short class ID. </param>
    /// <returns>
    /// <see langword="true"/> if the short class ID is found for the specified object type; 
    /// otherwise, <see langword="false"/>.
    /// </returns>
    bool TryGetShortClassId(ObjectType apiObjectType, out short shortClassId);

    /// <summary>
    /// Converts a <see cref="ApiObjectIdentifier"/> to a <see cref="CoreObjectIdentifier"/>.
    /// </summary>
    /// <param name="apiObjectIdentifier">The <see cref="ApiObjectIdentifier"/> to convert.</param>
    /// <returns>The converted <see cref="CoreObjectIdentifier"/>.</returns>
    CoreObjectIdentifier ToCoreIdentifier(ApiObjectIdentifier apiObjectIdentifier);

    /// <summary>
    /// Retrieves the FullMdm API object identifier based on an <see cref="IIdentificable"/> object.
    /// </summary>
    /// <param name="identificable">The identifiable object to retrieve the identifier from.</param>
    /// <returns>The FullMdm API object identifier associated with the given Core identifiable object.</returns>
    ApiObjectIdentifier GetFullMdmApiObjectIdentifier(IIdentificable identificable);

    /// <summary>
    /// Maps a Core identifier to the corresponding FullMdm Api identifier.
    /// </summary>
    /// <param name="coreObjectIdentifier">The Core identifier to convert.</param>
    /// <returns>The converted FullMdm Api identifier.</returns>
    ApiObjectIdentifier ToFullMdmApiObjectIdentifier(CoreObjectIdentifier coreObjectIdentifier);
}
