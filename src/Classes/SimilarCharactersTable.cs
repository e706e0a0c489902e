/*
 * Presents a table of similar-character pairs from the storage wrapper as an API object, with its
 * items, a UseTable switch, and add and delete operations. The constructor stores the wrapper,
 * subscribes to it at UI priority and sets the identifier when ObjectType has a member named after
 * the class. Reads and the add and delete calls go straight to the wrapper. Changes to UseTable go
 * through the table event logger instead.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

//Сущности у которых есть ID
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal sealed class SimilarCharactersTable : ApiObject, ISimilarCharactersTable
{
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// Created on first access to SimilarCharactersItems and reused afterwards.
    /// </summary>
    private ICollectionWrappingMember<ISimilarCharacters> _similarCharactersItemsMember;

    public SimilarCharactersTable(
        Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharactersTable wrapperSimilarCharactersTable,
        IFullMdmFactory factory,
        IFullMdmRegistry registry,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperSimilarCharactersTable = wrapperSimilarCharactersTable;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperSimilarCharactersTable, new SubscriptionInfo(SubscriptionPriority.UI));

        if (Enum.TryParse("SimilarCharactersTable", out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperSimilarCharactersTable.ObjectId);
        }
    }

    /// <summary>
    /// The ??= builds the collection member once from the wrapper's items, with this object as
    /// owner and the property name as key. Repeated reads therefore return the same member's
    /// Collection.
    /// </summary>
    public IModelCollection<ISimilarCharacters> SimilarCharactersItems => (_similarCharactersItemsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharacters, ISimilarCharacters>(WrapperSimilarCharactersTable.SimilarCharactersItems, this, nameof(SimilarCharactersItems))).Collection;

    [MetaMemberType(MemberTypes.Attribute)]
    public bool UseTable
    {
        get => WrapperSimilarCharactersTable.UseTable;
        set
        {
            var oldValue = UseTable;
            var newValue = value;
            // Assigning the current value does nothing, so no edit is logged; for example, setting
            // true when it is already true is skipped.
            if (oldValue != newValue)
            {
                // The setter never assigns the wrapper itself. It passes the logger a callback
                // that sets UseTable on the wrapper, together with the display label and the old
                // and new values.
                Registry.EventLoggersSource.SimilarCharactersTableLogger.LogPropertyEditing<bool>(
                    (similarCharactersTable, _, editedValue) => similarCharactersTable.UseTable = editedValue,
                    WrapperSimilarCharactersTable,
                    StringResources.UseSimilarCharactersTable,
                    oldValue,
                    newValue);
            }
        }
    }

    public Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters.ISimilarCharactersTable WrapperSimilarCharactersTable { get; }

    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperSimilarCharactersTable.StorageType);

    public override bool WrapperWriteAccess => WrapperSimilarCharactersTable.WriteAccess;
    
    public void AddSimilarCharacters(char source, char similar)
    {
        WrapperSimilarCharactersTable.AddSimilarCharacters(source, similar);
    }

    public void DeleteSimilarCharacters(char source)
    {
        // Only the source character is given, so removal is keyed by source alone.
        WrapperSimilarCharactersTable.DeleteSimilarCharacters(source);
    }

    public override bool WrapperIsAlive()
    {
        // A null wrapper reports not alive instead of throwing.
        return WrapperSimilarCharactersTable?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        base.WrapperSignAllDerived();
        WrapperSimilarCharactersTable?.SignAllDerived();
    }
}
