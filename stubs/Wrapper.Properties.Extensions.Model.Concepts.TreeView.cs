// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView
{
    // The concept hierarchy: the root concepts of the manager, each with its sub-concepts below it.
    public class ConceptClassificationTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly IConceptManager _conceptManager;

        public ConceptClassificationTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, IConceptManager conceptManager,
            ConceptClassificationTreeOptions options)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            _conceptManager = conceptManager;
            Options = options;
        }

        public ConceptClassificationTreeOptions Options { get; }

        // Node objects under a node: the root concepts for the root (null), the sub-concepts for a concept.
        protected override IEnumerable<object> GetChildNodeObjects(object nodeObject)
        {
            var concepts = nodeObject switch
            {
                null => Watch(_conceptManager?.RootConcepts),
                IConcept concept => Watch(concept.SubConcepts) as IEnumerable<IConcept>,
                _ => null
            };
            return concepts ?? Enumerable.Empty<IConcept>();
        }
    }

    [Flags] public enum ConceptClassificationTreeOptions { None = 0, ShowNameAndDescription = 1 }

    // The concepts and their property sources, or a flat list of the property sources when shown as a list.
    public class ConceptPropertySourceTree : Tree
    {
        private readonly IPropertiesModelRegistry _registry;
        private readonly ISubscriptionsManager _subscriptionsManager;
        private readonly HashSet<IConcept> _exceptConcepts;
        private readonly ISet<PropertyDefinitionType> _allowedPropertyTypes;

        public ConceptPropertySourceTree(IPropertiesModelRegistry registry, ISubscriptionsManager subscriptionsManager, ConceptPropertySourcesTreeViewOptions options,
            IEnumerable<IConcept> exceptConcepts, ISet<PropertyDefinitionType> allowedPropertyTypes)
            : base(subscriptionsManager)
        {
            _registry = registry;
            _subscriptionsManager = subscriptionsManager;
            Options = options;
            _exceptConcepts = exceptConcepts == null ? new HashSet<IConcept>() : new HashSet<IConcept>(exceptConcepts.Where(concept => concept != null));
            _allowedPropertyTypes = allowedPropertyTypes;
            ItemsSource = new ConceptPropertySourceTreeItemsSource();
        }

        public ConceptPropertySourcesTreeViewOptions Options { get; }

        public ConceptPropertySourceTreeItemsSource ItemsSource { get; }

        private IEnumerable<IConcept> Concepts =>
            (Watch(_registry?.ConceptsPackageRegistry?.AllConcepts) as IEnumerable<IConcept> ?? Enumerable.Empty<IConcept>())
                .Where(concept => !_exceptConcepts.Contains(concept))
                .Where(concept => ItemsSource.Scopes.Count == 0 || ItemsSource.Scopes.Any(scope => Holds(scope, concept)));

        // A scope holds a concept when it is the concept or one of its super-concepts, or when one of its owners realizes the concept.
        private static bool Holds(IPropertyOwnerScope scope, IConcept concept) => scope is IConcept scopeConcept
            ? concept.IsKindOf(scopeConcept)
            : ScopeItems.OwnersOf(scope).Any(owner => (owner as Ownership.IHoldsPropertyValues)?.PropertyValues.AllContracts.Contains(concept) == true);

        private IEnumerable<IConceptPropertySource> SourcesOf(IConcept concept) =>
            (Watch(concept.ConceptPropertySources) as IEnumerable<IConceptPropertySource> ?? Enumerable.Empty<IConceptPropertySource>())
                .Where(source => Options.HasFlag(ConceptPropertySourcesTreeViewOptions.ShowInheritedConceptPropertySources) || !source.IsInherited)
                .Where(source => _allowedPropertyTypes == null || _allowedPropertyTypes.Contains(source.GetPropertyDefinition().Type));

        // Node objects under a node: concepts (or all their sources as a list) for the root, the sources of a concept,
        // and the nested contract property sources of a source when they are shown.
        protected override IEnumerable<object> GetChildNodeObjects(object nodeObject)
        {
            switch (nodeObject)
            {
                case null when Options.HasFlag(ConceptPropertySourcesTreeViewOptions.AsListView):
                    return Concepts.SelectMany(SourcesOf);
                case null:
                    return Concepts;
                case IConcept concept:
                    return SourcesOf(concept);
                case Contracts.IContractPropertySource source when Options.HasFlag(ConceptPropertySourcesTreeViewOptions.ShowNestedContractPropertySources):
                    return source.NestedContractPropertySourceWrappers as IEnumerable<object> ?? Enumerable.Empty<object>();
                default:
                    return Enumerable.Empty<object>();
            }
        }
    }

    // The scopes whose owners the concept property source tree is built for.
    public class ConceptPropertySourceTreeItemsSource
    {
        private readonly List<IPropertyOwnerScope> _scopes = new List<IPropertyOwnerScope>();

        public IReadOnlyList<IPropertyOwnerScope> Scopes => _scopes;

        public void AddScopes(IEnumerable<IPropertyOwnerScope> scopes)
        {
            foreach (var scope in scopes)
            {
                if (scope != null && !_scopes.Contains(scope))
                {
                    _scopes.Add(scope);
                }
            }
        }
    }

    [Flags] public enum ConceptPropertySourcesTreeViewOptions { AsListView = 1, None = 0, ShowInheritedConceptPropertySources = 2, ShowNestedContractPropertySources = 4 }
}
