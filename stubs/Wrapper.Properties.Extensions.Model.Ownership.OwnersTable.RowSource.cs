// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.RowSource.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.RowSource
{
    // Gives the owners an owners table shows as rows.
    public interface IOwnersTableRowSource
    {
        IEnumerable<IPropertyOwner> Items { get; }
    }

    // The rows of a group's table: the property owners among the group's current items.
    public class OwnersTableMemberRowSource : IOwnersTableRowSource
    {
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly Func<IModelCollection<IModelObject>> _items;

        public OwnersTableMemberRowSource(ISubscriptionsManager subscriptionsManager, IConceptAppointer conceptAppointer, Func<IModelCollection<IModelObject>> items)
        {
            _subscriptionsManager = subscriptionsManager;
            ConceptAppointer = conceptAppointer;
            _items = items;
        }

        public IConceptAppointer ConceptAppointer { get; }

        public IEnumerable<IPropertyOwner> Items
        {
            get
            {
                var items = _items?.Invoke();
                return items == null
                    ? Enumerable.Empty<IPropertyOwner>()
                    : items.OfType<IPropertyOwner>().ToList();
            }
        }
    }
}
