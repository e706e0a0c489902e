// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists
{
    public interface IRestrictedList : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IDeleteable,
        IAbleToHaveDescription, IAbleToHaveChangeableName, IAbleToHaveName
    {
        bool IsMandatory { get; set; }
        IModelCollection<IGroupPropertyOwner> Owners { get; }
        IModelCollection<IRestrictedListRoleItem> RestrictedListRoleItems { get; }
        void AddOwner(IGroupPropertyOwner owner);
        void RemoveOwner(IGroupPropertyOwner owner);
        IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator);
    }

    public interface IRestrictedListGroupPropertyOwnerItem : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IGroupPropertyOwner GroupPropertyOwner { get; }
        IRestrictedList RestrictedList { get; }
        bool Value { get; set; }
    }

    public interface IRestrictedListRoleItem : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IRole Role { get; }
        IRestrictedList RestrictedList { get; }
        bool Value { get; set; }
    }

    // The in-memory restricted lists of one store; the store's lists are found through it from everywhere.
    public class RestrictedListPackageRegistry : IRestrictedListPackageRegistry
    {
        private static readonly ConditionalWeakTable<CommonModelRegistry, RestrictedListPackageRegistry> Registries =
            new ConditionalWeakTable<CommonModelRegistry, RestrictedListPackageRegistry>();

        private readonly CommonModelRegistry _common;
        private readonly ModelCollection<IRestrictedList> _lists;

        private RestrictedListPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
            _lists = new ModelCollection<IRestrictedList>(common.SubscriptionsManager);
        }

        public static RestrictedListPackageRegistry Of(CommonModelRegistry common) => Registries.GetValue(common, c => new RestrictedListPackageRegistry(c));

        public IModelCollection<IRestrictedList> AllRestrictedLists => _lists;

        // The code names one list: a second list may not take it.
        public IRestrictedList CreateRestrictedList(string name, string code)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new WrappersException("A restricted list needs a name.");
            }
            if (code != null && GetRestrictedListByCode(code) != null)
            {
                throw new WrappersException($"A restricted list with the code '{code}' exists already.");
            }
            var list = new RestrictedList(_common, this, name, code);
            _lists.Assign(_lists.Append(list));
            return list;
        }

        public IRestrictedList GetRestrictedListByCode(string code) => code == null ? null : _lists.FirstOrDefault(l => l.Code == code);

        internal void Remove(IRestrictedList list) => _lists.Assign(_lists.Where(l => l != list));
    }

    // A list that group property owners (elements, documents) are put in, and that applies to roles.
    public class RestrictedList : ModelObject, IRestrictedList
    {
        private readonly RestrictedListPackageRegistry _package;
        private readonly ModelCollection<IGroupPropertyOwner> _owners;
        private readonly ModelCollection<IRestrictedListRoleItem> _roleItems;
        private readonly List<RestrictedListGroupPropertyOwnerItem> _ownerItems = new List<RestrictedListGroupPropertyOwnerItem>();
        private readonly RestrictedListRoleItem _defaultRoleItem;
        private readonly Subscriber _rolesSubscriber;
        private string _name;
        private string _code;
        private string _description;
        private bool _isMandatory;

        public RestrictedList(CommonModelRegistry registry, RestrictedListPackageRegistry package, string name, string code) : base(registry, "RestrictedList")
        {
            _package = package;
            _name = name;
            _code = code;
            _owners = new ModelCollection<IGroupPropertyOwner>(SubscriptionsManager);
            _roleItems = new ModelCollection<IRestrictedListRoleItem>(SubscriptionsManager);
            _defaultRoleItem = new RestrictedListRoleItem(registry, this, null, false);
            _roleItems.Assign(new[] { _defaultRoleItem });
            // Roles made or deleted after the list change its items at once (reading them brings them in step).
            var roles = Registry.GetObjects<ISecurityManager>().FirstOrDefault()?.AllRoles;
            if (roles != null)
            {
                _rolesSubscriber = new Subscriber(SubscriptionsManager) { EventProcessing = (_, _, _, _) => { if (IsAlive) _ = RestrictedListRoleItems; } };
                _rolesSubscriber.SubscribeTo(roles);
            }
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public bool IsMandatory { get => _isMandatory; set { _isMandatory = value; Changed(nameof(IsMandatory)); } }

        public string Code
        {
            get => _code;
            set
            {
                if (value != _code && value != null && _package.GetRestrictedListByCode(value) != null)
                {
                    throw new WrappersException($"A restricted list with the code '{value}' exists already.");
                }
                _code = value;
                Changed(nameof(Code));
            }
        }

        public IModelCollection<IGroupPropertyOwner> Owners => _owners;

        // The item without a role holds the default value; each role of the store has its own item, which
        // starts with the default value. Items of roles that are gone are dropped.
        public IModelCollection<IRestrictedListRoleItem> RestrictedListRoleItems
        {
            get
            {
                var roles = Registry.GetObjects<IRole>().Where(r => r.IsAlive).ToList();
                var kept = _roleItems.Where(i => i.Role == null || roles.Contains(i.Role)).ToList();
                var added = roles.Where(r => kept.All(i => i.Role != r))
                    .Select(r => (IRestrictedListRoleItem)new RestrictedListRoleItem(Registry, this, r, _defaultRoleItem.Value)).ToList();
                if (added.Count > 0 || kept.Count != _roleItems.Count)
                {
                    foreach (var gone in _roleItems.Except(kept).OfType<ModelObject>())
                    {
                        gone.Delete();
                    }
                    _roleItems.Assign(kept.Concat(added));
                }
                return _roleItems;
            }
        }

        public void AddOwner(IGroupPropertyOwner owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            var item = _ownerItems.FirstOrDefault(i => i.GroupPropertyOwner == owner);
            if (item == null)
            {
                item = new RestrictedListGroupPropertyOwnerItem(Registry, this, owner);
                _ownerItems.Add(item);
                RestrictedListItems.Of(owner).Assign(RestrictedListItems.Of(owner).Append(item));
            }
            item.Value = true;
        }

        public void RemoveOwner(IGroupPropertyOwner owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            _ownerItems.FirstOrDefault(i => i.GroupPropertyOwner == owner)?.Delete();
        }

        // How many owners of each kind are in the list and how many roles it applies to.
        public IEnumerable<IStatisticItem> GetStatistic(IPropertiesModelRegistry registry, StatisticOptions options, IObjectIdGenerator objectIdGenerator)
        {
            var items = _owners.GroupBy(o => o.GetType().Name)
                .Select(g => new RestrictedListStatisticItem(Registry, g.Count(), g.Key))
                .ToList<IStatisticItem>();
            var roles = RestrictedListRoleItems.Count(i => i.Role != null && i.Value);
            if (roles > 0)
            {
                items.Add(new RestrictedListStatisticItem(Registry, roles, "Role"));
            }
            return items;
        }

        // An owner is in the list while its item holds true.
        internal void OwnerItemChanged(RestrictedListGroupPropertyOwnerItem item)
        {
            var owners = _ownerItems.Where(i => i.IsAlive && i.Value).Select(i => i.GroupPropertyOwner).ToList();
            if (!owners.SequenceEqual(_owners))
            {
                _owners.Assign(owners);
            }
        }

        internal void OwnerItemDeleted(RestrictedListGroupPropertyOwnerItem item)
        {
            _ownerItems.Remove(item);
            var ownerItems = RestrictedListItems.Of(item.GroupPropertyOwner);
            ownerItems.Assign(ownerItems.Where(i => i != item));
            OwnerItemChanged(item);
        }

        protected override void OnDeleted()
        {
            foreach (var item in _ownerItems.ToList())
            {
                item.Delete();
            }
            foreach (var item in _roleItems.OfType<ModelObject>().ToList())
            {
                item.Delete();
            }
            _package.Remove(this);
        }
    }

    // Whether one group property owner is in one list; the item goes when the owner dies.
    public class RestrictedListGroupPropertyOwnerItem : ModelObject, IRestrictedListGroupPropertyOwnerItem
    {
        private readonly RestrictedList _list;
        private readonly Subscriber _ownerSubscriber;
        private bool _value;

        public RestrictedListGroupPropertyOwnerItem(CommonModelRegistry registry, RestrictedList list, IGroupPropertyOwner owner) : base(registry, "RestrictedListGroupPropertyOwnerItem")
        {
            _list = list;
            GroupPropertyOwner = owner;
            _ownerSubscriber = new Subscriber(SubscriptionsManager)
            {
                EventProcessing = (_, _, _, _) =>
                {
                    if (!owner.IsAlive)
                    {
                        Delete();
                    }
                }
            };
            _ownerSubscriber.SubscribeTo(owner);
        }

        public IGroupPropertyOwner GroupPropertyOwner { get; }
        public IRestrictedList RestrictedList => _list;

        public bool Value
        {
            get => _value;
            set
            {
                _value = value;
                Changed(nameof(Value));
                _list.OwnerItemChanged(this);
            }
        }

        protected override void OnDeleted() => _list.OwnerItemDeleted(this);
    }

    // Whether a list applies to one role; the item without a role holds the list's default.
    public class RestrictedListRoleItem : ModelObject, IRestrictedListRoleItem
    {
        private bool _value;

        public RestrictedListRoleItem(CommonModelRegistry registry, IRestrictedList list, IRole role, bool value) : base(registry, "RestrictedListRoleItem")
        {
            RestrictedList = list;
            Role = role;
            _value = value;
        }

        public IRole Role { get; }
        public IRestrictedList RestrictedList { get; }
        public bool Value { get => _value; set { _value = value; Changed(nameof(Value)); } }
    }

    // The restricted-list items of each group property owner, kept here so that every owner has one collection.
    public static class RestrictedListItems
    {
        private static readonly ConditionalWeakTable<IGroupPropertyOwner, ModelCollection<IRestrictedListGroupPropertyOwnerItem>> Items =
            new ConditionalWeakTable<IGroupPropertyOwner, ModelCollection<IRestrictedListGroupPropertyOwnerItem>>();

        public static ModelCollection<IRestrictedListGroupPropertyOwnerItem> Of(IGroupPropertyOwner owner) =>
            Items.GetValue(owner, o => new ModelCollection<IRestrictedListGroupPropertyOwnerItem>(o.SubscriptionsManager));
    }
}
