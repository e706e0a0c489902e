// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView
{
    // The property definition catalog: its groups, their sub-groups and definitions, and the columns of table
    // definitions when the options ask for them.
    public class PropDefClassificationTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly ISet<PropertyDefinitionType> _allowedPropertyTypes;

        public PropDefClassificationTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, PropDefClassificationTreeOptions options,
            ISet<PropertyDefinitionType> allowedPropertyTypes)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            Options = options;
            _allowedPropertyTypes = allowedPropertyTypes;
        }

        public PropDefClassificationTreeOptions Options { get; }

        private bool IsAllowed(IPropertyDefinition definition) => _allowedPropertyTypes == null || _allowedPropertyTypes.Contains(definition.Type);

        // Node objects under a node: the catalog's groups for the root (null), a group's sub-groups and allowed
        // definitions, and a table definition's columns.
        protected override IEnumerable<object> GetChildNodeObjects(object nodeObject)
        {
            switch (nodeObject)
            {
                case null:
                    return Watch(_registry?.PropertyDefinitionsPackageRegistry?.AllPropDefsCatalog?.PropDefGroups) as IEnumerable<object> ?? Enumerable.Empty<object>();
                case IPropDefGroup group:
                    var groups = Watch(group.PropDefGroups) as IEnumerable<object> ?? Enumerable.Empty<object>();
                    var definitions = (Watch(group.PropertyDefinitions) as IEnumerable<IPropertyDefinition> ?? Enumerable.Empty<IPropertyDefinition>()).Where(IsAllowed);
                    return groups.Concat(definitions);
                case ITablePropertyDefinition table when Options.HasFlag(PropDefClassificationTreeOptions.ShowTablePropertyDefinitionColumns):
                    return Watch(table.Columns) as IEnumerable<object> ?? Enumerable.Empty<object>();
                default:
                    return Enumerable.Empty<object>();
            }
        }
    }

    [Flags] public enum PropDefClassificationTreeOptions { None = 0, ShowTablePropertyDefinitionColumns = 1, ShowCategories = 2 }
}
