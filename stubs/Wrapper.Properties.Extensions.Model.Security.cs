// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security
{
    // The options of one user that concern the properties model.
    public interface IPropertiesAdditionalUserOptions : IModelObject
    {
        bool IsSuitableForAllRestrictedLists { get; set; }
        bool IsWithoutAllRestrictedLists { get; set; }
        IModelCollection<IUserOptionsForRestrictedList> UserOptionsForRestrictedLists { get; }
    }

    public interface IUserOptionsForRestrictedList : IModelObject
    {
        IRestrictedList RestrictedList { get; }
        bool IsEnabled { get; set; }
        bool IsMandatory { get; }
    }

    // The restricted-list options of one user: one item per restricted list, kept in step with the lists.
    public class PropertiesAdditionalUserOptions : ModelObject, IPropertiesAdditionalUserOptions
    {
        private readonly ModelCollection<IUserOptionsForRestrictedList> _items;
        private readonly Subscriber _listsSubscriber;
        private bool _isSuitableForAllRestrictedLists;
        private bool _isWithoutAllRestrictedLists;

        public PropertiesAdditionalUserOptions(CommonModelRegistry registry) : base(registry, "PropertiesAdditionalUserOptions")
        {
            _items = new ModelCollection<IUserOptionsForRestrictedList>(SubscriptionsManager);
            var lists = RestrictedListPackageRegistry.Of(registry).AllRestrictedLists;
            _listsSubscriber = new Subscriber(SubscriptionsManager) { EventProcessing = (_, _, _, _) => Update(lists) };
            _listsSubscriber.SubscribeTo(lists);
            Update(lists);
        }

        public bool IsSuitableForAllRestrictedLists { get => _isSuitableForAllRestrictedLists; set { _isSuitableForAllRestrictedLists = value; Changed(nameof(IsSuitableForAllRestrictedLists)); } }
        public bool IsWithoutAllRestrictedLists { get => _isWithoutAllRestrictedLists; set { _isWithoutAllRestrictedLists = value; Changed(nameof(IsWithoutAllRestrictedLists)); } }
        public IModelCollection<IUserOptionsForRestrictedList> UserOptionsForRestrictedLists => _items;

        private void Update(IEnumerable<IRestrictedList> lists)
        {
            var items = lists.Select(l => _items.FirstOrDefault(i => i.RestrictedList == l) ?? new UserOptionsForRestrictedList(Registry, l)).ToList();
            foreach (var gone in _items.Except(items).OfType<ModelObject>())
            {
                gone.Delete();
            }
            if (!items.SequenceEqual(_items))
            {
                _items.Assign(items);
            }
        }
    }

    // Whether a user works with one restricted list; a mandatory list is always on.
    public class UserOptionsForRestrictedList : ModelObject, IUserOptionsForRestrictedList
    {
        private bool _isEnabled;

        public UserOptionsForRestrictedList(CommonModelRegistry registry, IRestrictedList restrictedList) : base(registry, "UserOptionsForRestrictedList")
        {
            RestrictedList = restrictedList;
        }

        public IRestrictedList RestrictedList { get; }
        public bool IsMandatory => RestrictedList.IsMandatory;

        public bool IsEnabled
        {
            get => _isEnabled || IsMandatory;
            set
            {
                if (!value && IsMandatory)
                {
                    throw new WrappersException($"The restricted list '{RestrictedList.Name}' is mandatory.");
                }
                _isEnabled = value;
                Changed(nameof(IsEnabled));
            }
        }
    }
}
