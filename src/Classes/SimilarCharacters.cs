/*
 * Exposes a single pair of characters, a source symbol and its similar symbol, from the storage
 * wrapper as an API object. The constructor stores the wrapper and subscribes to it at UI
 * priority. When ObjectType has a member with this class's name, it also sets the identifier from
 * the wrapper's object id. The remaining members read from or write to that wrapper.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

//Сущности у которых есть ID
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal sealed class SimilarCharacters : ApiObject, ISimilarCharacters
{
    private readonly IFullMdmFactory _factory;

    public SimilarCharacters(
        Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters wrapperSimilarCharacters,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperSimilarCharacters = wrapperSimilarCharacters;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperSimilarCharacters, new SubscriptionInfo(SubscriptionPriority.UI));

        // If the name does not parse to an ObjectType, Identifier is left as the base constructor
        // set it.
        if (Enum.TryParse("SimilarCharacters", out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperSimilarCharacters.ObjectId);
        }
    }


    /// <summary>
    /// Both symbol setters write straight to the wrapper, with no change check or event logging.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)] public char SourceSymbol { get => WrapperSimilarCharacters.SourceSymbol; set => WrapperSimilarCharacters.SourceSymbol = value; }
    [MetaMemberType(MemberTypes.Attribute)] public char SimilarSymbol { get => WrapperSimilarCharacters.SimilarSymbol; set => WrapperSimilarCharacters.SimilarSymbol = value; }

    public Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters WrapperSimilarCharacters { get; }

    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperSimilarCharacters.StorageType);

    public override bool WrapperWriteAccess => WrapperSimilarCharacters.WriteAccess;
    
    public override bool WrapperIsAlive()
    {
        // A null wrapper reports not alive instead of throwing.
        return WrapperSimilarCharacters?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base signing runs before the wrapper's own SignAllDerived.
        base.WrapperSignAllDerived();
        WrapperSimilarCharacters?.SignAllDerived();
    }
}
