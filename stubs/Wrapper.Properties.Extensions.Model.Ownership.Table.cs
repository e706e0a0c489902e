// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table
{
    public interface IStructureItemWithTableSettings : IModelObject
    {
        IHierarchicalTableSettings TableSettings { get; }
        bool TableSettingsAreOverriddenForCurrentUser { get; set; }
        IUserTableSettings TableSettingsForCurrentUser { get; }
        IModelCollection<IUser> UsersWithOwnTableSettings { get; }
        IUserTableSettings GetRoleUser(IUser user);
        IUserTableSettings EnsureRoleUser(IUser user);
    }

    public interface ITableSettingsBase : IModelObject
    {
        IModelCollection<ITableColumnDefinition> TableColumnDefinitions { get; }
        ITableColumnDefinition AddTableColumnDefinition(IPropertyQualifier propertyQualifier);
        void RemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);
        bool CanRemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition);
        int GetTableColumnDefinitionPosition(ITableColumnDefinition tableColumnDefinition);
        void MoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition, int newPosition);
    }

    public interface IHierarchicalTableSettings : ITableSettingsBase
    {
        IStructureItemWithTableSettings StructureItem { get; }
        IStructureItemWithTableSettings InheritedFrom { get; }
        bool IsOverridden { get; set; }
        bool Inherit { get; set; }
    }

    public interface IUserTableSettings : ITableSettingsBase
    {
        IStructureItemWithTableSettings StructureItem { get; }
    }

    public interface ITableColumnDefinition : IModelObject, IAbleToHaveId
    {
        IPropertyQualifier PropertyQualifier { get; }
        IMeasureUnit MeasureUnit { get; set; }
        int Width { get; set; }
    }

    // The table settings that users keep for one structure item, each user's own; they go with the user.
    public class UsersTableSettings
    {
        private static readonly ConditionalWeakTable<IStructureItemWithTableSettings, UsersTableSettings> Sets =
            new ConditionalWeakTable<IStructureItemWithTableSettings, UsersTableSettings>();

        private readonly ModelObject _item;
        private readonly ModelCollection<IUser> _users;
        private readonly Dictionary<IUser, UserTableSettings> _settings = new Dictionary<IUser, UserTableSettings>();

        private UsersTableSettings(ModelObject item)
        {
            _item = item;
            _users = new ModelCollection<IUser>(item.SubscriptionsManager);
        }

        public static UsersTableSettings Of(IStructureItemWithTableSettings item) => Sets.GetValue(item, i => new UsersTableSettings((ModelObject)i));

        public IModelCollection<IUser> Users => _users;
        public IUserTableSettings ForCurrentUser => Get(CurrentUser);

        public bool IsOverriddenForCurrentUser
        {
            get => CurrentUser != null && _settings.ContainsKey(CurrentUser);
            set
            {
                if (value)
                {
                    Ensure(CurrentUser);
                }
                else if (CurrentUser != null)
                {
                    Remove(CurrentUser);
                }
            }
        }

        public IUserTableSettings Get(IUser user) => user != null && _settings.TryGetValue(user, out var settings) ? settings : null;

        public IUserTableSettings Ensure(IUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (!_settings.TryGetValue(user, out var settings))
            {
                settings = new UserTableSettings(_item.Registry, (IStructureItemWithTableSettings)_item);
                _settings.Add(user, settings);
                _users.Assign(_users.Append(user));
                new Subscriber(_item.SubscriptionsManager)
                {
                    EventProcessing = (_, _, _, _) =>
                    {
                        if (!user.IsAlive)
                        {
                            Remove(user);
                        }
                    }
                }.SubscribeTo(user);
            }
            return settings;
        }

        private void Remove(IUser user)
        {
            if (_settings.Remove(user, out var settings))
            {
                _users.Assign(_users.Where(u => u != user));
                settings.Delete();
            }
        }

        private IUser CurrentUser => _item.Registry.GetObjects<ISecurityManager>().FirstOrDefault()?.CurrentUser;
    }

    // One user's columns of a structure item's table, in their order.
    public class UserTableSettings : ModelObject, IUserTableSettings
    {
        private readonly ModelCollection<ITableColumnDefinition> _columns;

        public UserTableSettings(CommonModelRegistry registry, IStructureItemWithTableSettings structureItem) : base(registry, "UserTableSettings")
        {
            StructureItem = structureItem;
            _columns = new ModelCollection<ITableColumnDefinition>(SubscriptionsManager);
        }

        public IStructureItemWithTableSettings StructureItem { get; }
        public IModelCollection<ITableColumnDefinition> TableColumnDefinitions => _columns;

        public ITableColumnDefinition AddTableColumnDefinition(IPropertyQualifier propertyQualifier)
        {
            var column = new TableColumnDefinition(Registry, propertyQualifier ?? throw new ArgumentNullException(nameof(propertyQualifier)));
            _columns.Assign(_columns.Append(column));
            return column;
        }

        public bool CanRemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition) => _columns.Contains(tableColumnDefinition);

        public void RemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition)
        {
            if (!CanRemoveTableColumnDefinition(tableColumnDefinition))
            {
                throw new WrappersException("The column is not in these table settings.");
            }
            _columns.Assign(_columns.Where(c => c != tableColumnDefinition));
            ((ModelObject)tableColumnDefinition).Delete();
        }

        public int GetTableColumnDefinitionPosition(ITableColumnDefinition tableColumnDefinition) => _columns.ToList().IndexOf(tableColumnDefinition);

        public void MoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition, int newPosition)
        {
            var columns = _columns.ToList();
            if (!columns.Remove(tableColumnDefinition) || newPosition < 0 || newPosition > columns.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(newPosition));
            }
            columns.Insert(newPosition, tableColumnDefinition);
            _columns.Assign(columns);
        }

        protected override void OnDeleted()
        {
            foreach (var column in _columns.OfType<ModelObject>().ToList())
            {
                column.Delete();
            }
        }
    }

    public class TableColumnDefinition : ModelObject, ITableColumnDefinition
    {
        private IMeasureUnit _measureUnit;
        private int _width;

        public TableColumnDefinition(CommonModelRegistry registry, IPropertyQualifier propertyQualifier) : base(registry, "TableColumnDefinition")
        {
            PropertyQualifier = propertyQualifier;
        }

        public IPropertyQualifier PropertyQualifier { get; }
        public IMeasureUnit MeasureUnit { get => _measureUnit; set { _measureUnit = value; Changed(nameof(MeasureUnit)); } }
        public int Width { get => _width; set { _width = value; Changed(nameof(Width)); } }
    }

    // The table settings of a catalog or group: its own columns when overridden, otherwise those of the
    // nearest parent (group, then catalog) that has its own.
    public class HierarchicalTableSettings : ModelObject, IHierarchicalTableSettings
    {
        private static readonly ConditionalWeakTable<IStructureItemWithTableSettings, HierarchicalTableSettings> Settings =
            new ConditionalWeakTable<IStructureItemWithTableSettings, HierarchicalTableSettings>();

        private readonly ModelCollection<ITableColumnDefinition> _own;
        private readonly ModelCollection<ITableColumnDefinition> _columns;
        private bool _isOverridden;

        private HierarchicalTableSettings(ModelObject item) : base(item.Registry, "HierarchicalTableSettings")
        {
            StructureItem = (IStructureItemWithTableSettings)item;
            _own = new ModelCollection<ITableColumnDefinition>(SubscriptionsManager);
            _columns = new ModelCollection<ITableColumnDefinition>(SubscriptionsManager);
        }

        public static HierarchicalTableSettings Of(IStructureItemWithTableSettings item) => Settings.GetValue(item, i => new HierarchicalTableSettings((ModelObject)i));

        public IStructureItemWithTableSettings StructureItem { get; }

        public IStructureItemWithTableSettings InheritedFrom => IsOverridden ? StructureItem : Parent == null ? null : Of(Parent).InheritedFrom;

        public bool IsOverridden
        {
            get => _isOverridden || Parent == null;
            set
            {
                if (value && !IsOverridden)
                {
                    _own.Assign(Of(Parent).TableColumnDefinitions.Select(c => (ITableColumnDefinition)new TableColumnDefinition(Registry, c.PropertyQualifier)));
                }
                _isOverridden = value;
                Changed(nameof(IsOverridden));
            }
        }

        public bool Inherit { get => !IsOverridden; set => IsOverridden = !value; }

        public IModelCollection<ITableColumnDefinition> TableColumnDefinitions
        {
            get
            {
                _columns.Assign(IsOverridden ? _own : Of(Parent).TableColumnDefinitions);
                return _columns;
            }
        }

        private IStructureItemWithTableSettings Parent =>
            StructureItem is global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup group ? (IStructureItemWithTableSettings)group.BaseParentGroup ?? (IStructureItemWithTableSettings)group.BaseCatalog : null;

        public ITableColumnDefinition AddTableColumnDefinition(IPropertyQualifier propertyQualifier)
        {
            IsOverridden = true;
            var column = new TableColumnDefinition(Registry, propertyQualifier ?? throw new ArgumentNullException(nameof(propertyQualifier)));
            _own.Assign(_own.Append(column));
            Changed(nameof(TableColumnDefinitions));
            return column;
        }

        public bool CanRemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition) => IsOverridden && _own.Contains(tableColumnDefinition);

        public void RemoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition)
        {
            if (!CanRemoveTableColumnDefinition(tableColumnDefinition))
            {
                throw new WrappersException("The column is not in these table settings.");
            }
            _own.Assign(_own.Where(c => c != tableColumnDefinition));
            ((ModelObject)tableColumnDefinition).Delete();
            Changed(nameof(TableColumnDefinitions));
        }

        public int GetTableColumnDefinitionPosition(ITableColumnDefinition tableColumnDefinition) => TableColumnDefinitions.ToList().IndexOf(tableColumnDefinition);

        public void MoveTableColumnDefinition(ITableColumnDefinition tableColumnDefinition, int newPosition)
        {
            var columns = _own.ToList();
            if (!columns.Remove(tableColumnDefinition) || newPosition < 0 || newPosition > columns.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(newPosition));
            }
            columns.Insert(newPosition, tableColumnDefinition);
            _own.Assign(columns);
            Changed(nameof(TableColumnDefinitions));
        }
    }
}
