/*
 * Wraps the engine's full meta-information object as an API object. It gives the object an
 * identifier built from the wrapper's object id and answers write-access and mixed-comparison type
 * queries by converting between the wrapper's enums and the API enums.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;
/// <summary>
/// Реализация FullMetaInformation на основе базового класса API.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class FullMetaInformation : ApiObject, IFullMetaInformation
{
    private readonly IFullMdmFactory _factory;

    public FullMetaInformation(Common.Extensions.Model.MetaInformation.Common.IFullMetaInformation wrapperFullMetaInformation, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperFullMetaInformation = wrapperFullMetaInformation;
        _factory = factory;
        // Identifier is assigned only when Enums.ObjectType has a member named
        // FullMetaInformation; otherwise it keeps whatever the base class set. The wrapper must
        // implement IIdentificable, because the direct cast throws InvalidCastException if it does
        // not.
        if (Enum.TryParse<Enums.ObjectType>("FullMetaInformation", out var objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperFullMetaInformation).ObjectId);
        }
    }

    public Common.Extensions.Model.MetaInformation.Common.IFullMetaInformation WrapperFullMetaInformation { get; }

    /// <inheritdoc />
    public override bool WrapperWriteAccess => WrapperFullMetaInformation.WriteAccess;

    /// <inheritdoc />
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public ISet<PropertyType> GetAvailableForMixedComparingTypes(PropertyMixedComparisonType mixedComparisonType)
    {
        // The API comparison type is first converted to the wrapper's kind, and each definition
        // type the wrapper returns is mapped back to PropertyType. Because the results go into a
        // HashSet, two wrapper types that map to the same PropertyType appear only once.
        var wrapperKind = mixedComparisonType.FromPropertyMixedComparisonType();
        ISet<Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType> wrapperPropertyDefinitionTypes = WrapperFullMetaInformation.GetAvailableForMixedComparingTypes(wrapperKind);
        var res = new HashSet<PropertyType>();
        foreach (PropertyType wrapperPropertyDefinitionType in wrapperPropertyDefinitionTypes.Select(EnumConverter.ToPropertyType))
        {
            res.Add(wrapperPropertyDefinitionType);
        }

        return res;
    }
}
