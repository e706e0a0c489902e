using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using GenerationOptions = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

/// <summary>
/// The attribute marks this type for generation.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class SessionMetadata : ApiObject, ISessionMetadata
{
    public SessionMetadata(
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper,
        IFullMdmRegistry registry) : base(
        subscriptionsManager,
        objectIdMapper,
        registry)
    {
    }
}
