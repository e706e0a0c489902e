/*
 * Turns a published source collection into a collection of wrapper items. Each source item becomes
 * a TResult through the wrapping factory. A recalculation request is passed on to the source only
 * when it is a derived model collection; the base class handles the rest.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions;

public class CollectionWrappingMember<TSource, TResult> : BaseCollectionWrappingMember<TSource, TResult>,
    ICollectionWrappingMember<TResult>
{
    private readonly IWrappingFactory _wrappingFactory;

    public CollectionWrappingMember(IPublisher dataCollection, ISubscriptionsManager subscriptionsManager,
        IWrappingFactory wrappingFactory, object owner, string propertyName) : base(dataCollection,
        subscriptionsManager, owner, propertyName)
    {
        _wrappingFactory = wrappingFactory;
    }

    protected override TResult GetModelItem(TSource dataItem)
    {
        // The cast throws InvalidCastException if the factory returns an object that is not a
        // TResult.
        return (TResult) _wrappingFactory.Create(dataItem);
    }

    protected override void RecalculateCollectionOverride()
    {
        // Any other kind of publisher is left as it is when a recalculation is requested.
        if (DataCollection is IDerivedModelCollection<TSource> derivedCollection)
        {
            derivedCollection.Calculate();
        }
    }
}
