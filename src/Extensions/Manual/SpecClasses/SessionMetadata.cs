/*
 * Answers a session's request for a property type's metadata: the type is converted to the model
 * enum, looked up in the full meta information under the tickets model registry, wrapped by the
 * factory and cast with as, so a result of another type becomes null.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using GenerationOptions = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class SessionMetadata : ApiObject, ISessionMetadata
{
    /// <summary>
    /// Only passes its dependencies to ApiObject, which exposes the Registry the lookup uses.
    /// </summary>
    public SessionMetadata(
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper,
        IFullMdmRegistry registry) : base(
        subscriptionsManager,
        objectIdMapper,
        registry)
    {
    }

    /// <summary>
    /// The metadata of the type from the model's meta information, wrapped by the factory.
    /// </summary>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public IPropertyDefinitionMetadata GetPropertyDefinitionMetadata(PropertyType propertyType) => Registry.Factory.Create(Registry.TicketsModelRegistry.CommonModelRegistry.FullMetaInformation.GetPropertyDefinitionMetadata(EnumConverter.FromPropertyType(propertyType))) as IPropertyDefinitionMetadata;
}
