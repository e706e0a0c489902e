/*
 * Builds the tree-view models of the wrapper layer: link ends, element links, concept and
 * standard-reference classification, formulas, concept property sources, link and property
 * definitions, favorites and scopes. It also finds elements inside such trees. Each factory method
 * converts the public option enums into core options, through EnumConverter or the private helpers
 * at the end. It unwraps wrapper scopes, concepts and link definition ends to their core objects,
 * then passes the properties model registry and a subscriptions manager from the injected registry
 * into the tree constructor. Some trees are finished after construction by adding scopes, hidden
 * multiplicities or a link definition end. The registry is the only state the methods share, and
 * it is never modified here.
 */
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.EntityVersions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites;
using LinkDefinitionEndMultiplicity = Welletec.Polynom.Wrapper.Properties.LinkDefinitionEndMultiplicity;
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using IPropertyOwnerScope = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope;
using ILinkDefinitionEnd = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd;
using IConcept = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept;
using ClassificationTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationTreeOptions;
using ConceptClassificationTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ConceptClassificationTreeOptions;
using PropDefClassificationTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.PropDefClassificationTreeOptions;
using ITree = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree;
using ILinkable = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable;
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Stateless factory over the injected registry, so every call returns a freshly constructed tree
/// and nothing is cached between calls.
/// </summary>
public class TreeRegistry : ITreeRegistry
{
    /// <summary>
    /// Source of the properties model registry, the subscriptions managers and the factory that
    /// every tree is built from; it is not checked for null here.
    /// </summary>
    private readonly IFullMdmRegistry _registry;

    public TreeRegistry(IFullMdmRegistry registry)
    {
        _registry = registry;
    }

    /// <summary>
    /// Restricts the tree to the single element behind the linkable by wrapping it in a one-element
    /// fixed property owner scope. Of the options, only ShowOnlyLinksWithCompatibilityConditions is
    /// read.
    /// </summary>
    public LinkableEndsTree CreateLinkableEndsTree(ILinkable wrapperLinkable, LinkDefClassificationTreeOptions options, ISet<LinkEndMultiplicity>? showMultiplicities = null)
    {
        var linkedElement = wrapperLinkable.LinkedElement;

        var fixedScope = _registry.PropertiesModelRegistry.ScopesPackageRegistry.CreateFixedPropertyOwnerScope([linkedElement], false);
        Properties.Extensions.Model.Scopes.IPropertyOwnerScope[] propertyOwnerScopes = [fixedScope];
        var showOnlyLinksWithCompatibilityConditions = options.HasFlag(LinkDefClassificationTreeOptions.ShowOnlyLinksWithCompatibilityConditions);
        var tree = new LinkableEndsTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager, 
            propertyOwnerScopes, showOnlyLinksWithCompatibilityConditions);

        // Called even when showMultiplicities is null; SetShowMultiplicities returns early in that
        // case and leaves the tree's default untouched.
        SetShowMultiplicities(tree, showMultiplicities);
        return tree;
    }

    public LinkableEndsTree CreateLinkableEndsTree(IEnumerable<IPropertyOwnerScope> propertyOwnerScopes,
        LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
        ISet<LinkEndMultiplicity>? showMultiplicities = null)
    {
        // Maps each wrapper scope to its core scope and drops those without one. Select and Where
        // are deferred, so the mapping runs only when the tree enumerates the sequence, and again
        // on each enumeration.
        var wrapperPropertyOwnerScopes = propertyOwnerScopes.Select(scopeId => scopeId.WrapperPropertyOwnerScope).Where(t => t != null);
        var showOnlyLinksWithCompatibilityConditions = options.HasFlag(LinkDefClassificationTreeOptions.ShowOnlyLinksWithCompatibilityConditions);
        var composeLinkTree = new LinkableEndsTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager, 
            wrapperPropertyOwnerScopes!, showOnlyLinksWithCompatibilityConditions);
            
        if (showMultiplicities != null)
        {
            SetShowMultiplicities(composeLinkTree, showMultiplicities);
        }

        return composeLinkTree;
    }

    /// <summary>
    /// Same fixed one-element scope as CreateLinkableEndsTree, but with no link definition end
    /// filter (null) and the options converted through EnumConverter.
    /// </summary>
    public ElementLinksTree CreateElementLinksTree(ILinkable wrapperLinkable, ElementLinksTreeOptions options = ElementLinksTreeOptions.None)
    {
        var linkedElement = wrapperLinkable.LinkedElement;
        var fixedScope = _registry.PropertiesModelRegistry.ScopesPackageRegistry.CreateFixedPropertyOwnerScope([linkedElement], false);
        Properties.Extensions.Model.Scopes.IPropertyOwnerScope[] propertyOwnerScopes = [fixedScope];
        var coreOptions = EnumConverter.FromElementLinksTreeOptions(options);
        return new ElementLinksTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager,
            propertyOwnerScopes, null, coreOptions);
    }

    public ElementLinksTree CreateElementLinksTree(IEnumerable<IPropertyOwnerScope> propertyOwnerScopes, IEnumerable<ILinkDefinitionEnd>? linkDefinitionEnds = null, ElementLinksTreeOptions options = ElementLinksTreeOptions.None)
    {
        // Stays null when no link definition ends are given, so null is passed through rather than
        // an empty sequence; an empty input still yields an empty, non-null sequence.
        IEnumerable<Properties.Extensions.Model.Links.ILinkDefinitionEnd>? coreLinkDefinitionEnds = null;
        var wrapperPropertyOwnerScopes = propertyOwnerScopes.Select(scopeId => scopeId.WrapperPropertyOwnerScope).Where(t => t != null);
        if (linkDefinitionEnds != null)
        {
            coreLinkDefinitionEnds = linkDefinitionEnds
                .Select(data => data.WrapperLinkDefinitionEnd)
                .Where(linkDefinitionEnd => linkDefinitionEnd != null);
        }
        var coreOptions = EnumConverter.FromElementLinksTreeOptions(options);
        return new ElementLinksTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager, 
            wrapperPropertyOwnerScopes, coreLinkDefinitionEnds, coreOptions);
    }

    /// <summary>
    /// Passes the concept manager from the concepts package registry, so the tree lists the
    /// concepts that manager holds.
    /// </summary>
    public ConceptClassificationTree CreateConceptClassificationTree(ConceptClassificationTreeOptions options = ConceptClassificationTreeOptions.ShowNameAndDescription)
    {
        var coreOptions = EnumConverter.FromConceptClassificationTreeOptions(options);
        return new ConceptClassificationTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager,
            _registry.PropertiesModelRegistry.ConceptsPackageRegistry.ConceptManager, coreOptions);
    }

    /// <summary>
    /// Built over all standard references of the standard references package; the final constructor
    /// argument is always null here.
    /// </summary>
    public ClassificationTree CreateClassificationTree(ClassificationTreeOptions options = ClassificationTreeOptions.Default)
    {
        var coreOptions = EnumConverter.FromClassificationTreeOptions(options);
        return new ClassificationTree(_registry.PropertiesModelRegistry,
            _registry.ObjectSpace.SubscriptionsManager,
            _registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.AllStandardReferences, coreOptions, null);
    }

    /// <summary>
    /// The tree is fed from the formula catalog of the formulas package registry.
    /// </summary>
    public FormulaTree CreateFormulaTree(FormulaTreeOptions options = FormulaTreeOptions.ShowFormulas)
    {
        var coreOptions = EnumConverter.FromFormulaTreeOptions(options);
        return new FormulaTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager,
            _registry.PropertiesModelRegistry.FormulasPackageRegistry.FormulaCatalog, coreOptions);
    }

    /// <summary>
    /// Every filter argument is optional; a null argument becomes a null core filter instead of an
    /// empty one.
    /// </summary>
    public ConceptPropertySourceTree CreateConceptPropertySourceTree(IEnumerable<IPropertyOwnerScope>? scopes = null,
        ConceptPropertySourcesTreeOptions options = ConceptPropertySourcesTreeOptions.None,
        IEnumerable<IConcept>? exceptConcepts = null, IEnumerable<PropertyType>? allowedPropertyTypes = null)
    {
        var coreOptions = EnumConverter.FromConceptPropertySourcesTreeOptions(options);

        List<Properties.Extensions.Model.Concepts.IConcept>? coreConcepts = null;
        if (exceptConcepts != null)
        {
            // ToList takes a snapshot, so later changes to the caller's sequence do not affect the
            // tree's exclusion list.
            coreConcepts = exceptConcepts.Select(data => data.WrapperConcept).ToList();
        }

        ISet<PropertyDefinitionType>? coreAllowedPropertyTypes = null;
        if (allowedPropertyTypes != null)
        {
            // The HashSet removes duplicates after conversion, so listing the same property type
            // twice gives a single entry.
            coreAllowedPropertyTypes = new HashSet<PropertyDefinitionType>(allowedPropertyTypes.Select(EnumConverter.FromPropertyType));
        }

        var tree = new ConceptPropertySourceTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager,
            coreOptions, coreConcepts, coreAllowedPropertyTypes);

        // Scopes are added to the items source after construction rather than passed to the
        // constructor; scopes without a core counterpart are skipped.
        if (scopes != null)
        {
            tree.ItemsSource.AddScopes(scopes.Select(scopeId => scopeId.WrapperPropertyOwnerScope).Where(t => t != null)!);
        }

        return tree;
    }

    /// <summary>
    /// Unlike the link ends trees, this reads two option flags: compatibility-condition filtering
    /// goes to the constructor, and ShowLinkDefinitionEnds is set through the initializer.
    /// </summary>
    public LinkDefClassificationTree CreateLinkDefClassificationTree(
        LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
        ISet<LinkEndMultiplicity>? showMultiplicities = null)
    {
        LinkDefClassificationTree tree;
        var showOnlyLinksWithCompatibilityConditions = options.HasFlag(LinkDefClassificationTreeOptions.ShowOnlyLinksWithCompatibilityConditions);
        tree = new LinkDefClassificationTree(
            _registry.PropertiesModelRegistry,
            _registry.ObjectSpace.SubscriptionsManager,
            _registry.PropertiesModelRegistry.LinksPackageRegistry.LinkDefCatalog,
            showOnlyLinksWithCompatibilityConditions)
        {
            ShowLinkDefinitionEnds = options.HasFlag(LinkDefClassificationTreeOptions.ShowLinkDefinitionEnds)
        };
        if (showMultiplicities != null)
        {
            SetShowMultiplicities(tree, showMultiplicities);
        }
        return tree;
    }

    public IFavoritesTree GetFavoritesTree(IFavoritesCatalogFromSecurity favoritesCatalogFromSecurity, FavoritesTreeOptions options = FavoritesTreeOptions.ShowFavorites)
    {
        // Favorites are read from the given catalog, cast to the core favorites catalog type; the
        // as cast yields null when the object is not of that type.
        var favoritesTreeOptions = EnumConverter.FromFavoritesTreeOptions(options);
        var favoritesTree = new Properties.Extensions.Model.Favorites.TreeView.FavoritesTree(
            _registry.PropertiesModelRegistry.SecurityModelRegistry,
            _registry.SubscriptionsManager, 
            favoritesCatalogFromSecurity as Properties.Extensions.Model.Favorites.IFavoritesCatalog, 
            favoritesTreeOptions);
        // The core tree is not returned directly; the registry's factory wraps it in the
        // IFavoritesTree the caller receives.
        return _registry.Factory.CreateFavoritesTree(favoritesTree);
    }

    /// <summary>
    /// A null allowedPropertyTypes passes a null set, while an empty sequence passes an empty set.
    /// </summary>
    public PropDefClassificationTree CreatePropDefClassificationTree(
        PropDefClassificationTreeOptions options = PropDefClassificationTreeOptions.None,
        IEnumerable<PropertyType>? allowedPropertyTypes = null)
    {
        var coreOptions = EnumConverter.FromPropDefClassificationTreeOptions(options);
        ISet<PropertyDefinitionType>? coreAllowedPropertyTypes = null;
        if (allowedPropertyTypes != null)
        {
            coreAllowedPropertyTypes = new HashSet<PropertyDefinitionType>(allowedPropertyTypes.Select(EnumConverter.FromPropertyType));
        }
        return new PropDefClassificationTree(
            _registry.PropertiesModelRegistry,
            _registry.ObjectSpace.SubscriptionsManager,
            coreOptions, coreAllowedPropertyTypes);
    }

    /// <summary>
    /// Unlike CreateConceptPropertySourceTree, scopes are required here, and they are always added
    /// to the items source after construction.
    /// </summary>
    public ScopeClassificationTree CreateScopeClassificationTree(IEnumerable<IPropertyOwnerScope> scopes, ClassificationTreeOptions options = ClassificationTreeOptions.ShowElements)
    {
        var coreOptions = EnumConverter.FromClassificationTreeOptions(options);
        var scopeClassificationTree = new ScopeClassificationTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager, coreOptions);
        scopeClassificationTree.ItemsSource.AddScopes(scopes.Select(scopeId => scopeId.WrapperPropertyOwnerScope).Where(t => t != null)!);
        return scopeClassificationTree;
    }

    public ScopeTree CreateScopeTree(ScopeTreeKind kind, ILinkDefinitionEnd? linkDefinitionEnd = null,
    ScopeTreeOptions options = ScopeTreeOptions.Default)
    {
        // Options go through the private ToCoreOptions, so only ShowMembers, ShowCatalogs and
        // ShowGroups reach the core tree.
        var coreOptions = ToCoreOptions(options);
        var coreKind = ToCoreKind(kind);
        var scopeTree = new ScopeTree(_registry.PropertiesModelRegistry, _registry.ObjectSpace.SubscriptionsManager, coreKind, coreOptions);
        // The link definition end is optional and is assigned on the tree's manager only after
        // construction; otherwise the manager keeps whatever value the constructor set.
        if (linkDefinitionEnd != null)
        {
            scopeTree.Manager.LinkDefinitionEnd = linkDefinitionEnd.WrapperLinkDefinitionEnd;
        }
        return scopeTree;
    }

    /// <summary>
    /// Yields one scope tree per registered tree view type, except the Default and ReferenceSearch
    /// kinds. The query is deferred, so each enumeration constructs new ScopeTree instances.
    /// </summary>
    public IEnumerable<ScopeTree> GetScopeTrees(ScopeTreeOptions options)
    {
        return _registry.PropertiesModelRegistry.ScopesPackageRegistry.TreeViewTypes
            .Where(item => item.Kind != ScopesTreeViewKind.Default
                           && item.Kind != ScopesTreeViewKind.ReferenceSearch)
            .Select(scopesTreeViewType =>
                new ScopeTree(
                    _registry.PropertiesModelRegistry,
                    _registry.SubscriptionsManager,
                    scopesTreeViewType.Kind,
                    EnumConverter.FromScopeTreeOptions(options)));
    }

    /// <summary>
    /// Resolves a location string to an element of the given tree, building the path to it as
    /// needed. It returns null when the location cannot be resolved, or when it resolves to a model
    /// object that is no longer alive.
    /// </summary>
    public TreeElement? FindTreeElement(ITree tree, string location)
    {
        IModelObject? modelObject;
        TreeElement? treeElement;
        var locationHelper = new LocationHelper(_registry);
        // Polynom locations are parsed into a core Location and resolved by path through the tree.
        // Any other string is first resolved to the object it locates, and that object is then
        // ensured in the tree.
        if (locationHelper.IsPolynomLocation(location))
        {
            var coreLocation = new Location(location, _registry.PropertiesModelRegistry);
            treeElement = tree.EnsureTreeElementByLocation(coreLocation);
            // The model object is taken from the found node so that the liveness check below
            // applies on this path too; a node whose object is not an IModelObject skips that
            // check.
            modelObject = treeElement?.NodeObject as IModelObject;
        }
        else
        {
            modelObject = locationHelper.GetLocationableObject(location);
            treeElement = tree.EnsureTreeElement(modelObject!);
        }

        // A tree element can still exist for a deleted object, so an object that is not alive
        // yields null instead of a stale element.
        if (modelObject != null &&
            !modelObject.IsAlive)
        {
            return null;
        }

        return treeElement;
    }

    /// <summary>
    /// Searches the children of the tree's root for elements whose inner object is the given one. A
    /// null argument returns null rather than an empty list.
    /// </summary>
    public IList<TreeElement>? FindTreeElements(ITree tree, IIdentificable identificable)
    {
        if (identificable is null)
            return null;

        // EnsureCoreTree is called first so the search runs on the tree's core representation.
        return tree.EnsureCoreTree().GetChildTreeElementsWithThatInnerObject(tree.RootNode, identificable);
    }

    /// <summary>
    /// Same search as the overload above, but starting from the given element; the tree is reached
    /// through that element.
    /// </summary>
    public IList<TreeElement>? FindTreeElements(TreeElement treeElement, IIdentificable identificable)
    {
        if (identificable is null)
            return null;
            
        return treeElement.Tree.EnsureCoreTree().GetChildTreeElementsWithThatInnerObject(treeElement, identificable);
    }

    /// <summary>
    /// Converts the multiplicities the caller wants shown into the set the tree should hide. It
    /// starts from All and clears each listed multiplicity; for example, passing {One, ZeroOrMany}
    /// leaves All without One and ZeroOrMany, and the remainder is hidden.
    /// </summary>
    private void SetShowMultiplicities(LinkDefClassificationTree tree, IEnumerable<LinkEndMultiplicity>? multiplicities)
    {
        LinkDefinitionEndMultiplicity showMultiplicity = LinkDefinitionEndMultiplicity.All;
        // With null the tree is left unchanged. An empty set, by contrast, reaches the assignment
        // with nothing cleared, so HideMultiplicity becomes All.
        if (multiplicities == null)
        {
            return;
        }
        foreach (var multiplicity in multiplicities)
        {
            switch (multiplicity)
            {
                case LinkEndMultiplicity.One:
                    showMultiplicity &= ~LinkDefinitionEndMultiplicity.One;
                    break;
                case LinkEndMultiplicity.ZeroOrOne:
                    showMultiplicity &= ~LinkDefinitionEndMultiplicity.ZeroOrOne;
                    break;
                case LinkEndMultiplicity.OneOrMany:
                    showMultiplicity &= ~LinkDefinitionEndMultiplicity.OneOrMany;
                    break;
                case LinkEndMultiplicity.ZeroOrMany:
                    showMultiplicity &= ~LinkDefinitionEndMultiplicity.ZeroOrMany;
                    break;
                default:
                    // Any multiplicity value other than the four known ones stops the conversion
                    // with an exception, and the tree is not modified.
                    throw new ArgumentOutOfRangeException();
            }
        }
        // Assigned only after the whole loop, so duplicate entries clear the same flag twice with
        // no further effect.
        tree.HideMultiplicity = showMultiplicity;
    }

    /// <summary>
    /// Copies only the three known flags one by one; any other bit set in the public options is
    /// dropped. For example, ShowMembers with ShowGroups becomes ScopesTreeViewOptions.ShowMembers
    /// with ShowGroups.
    /// </summary>
    private ScopesTreeViewOptions ToCoreOptions(ScopeTreeOptions treeOptions)
    {
        var result = ScopesTreeViewOptions.None;
        if (treeOptions.HasFlag(ScopeTreeOptions.ShowMembers))
        {
            result |= ScopesTreeViewOptions.ShowMembers;
        }

        if (treeOptions.HasFlag(ScopeTreeOptions.ShowCatalogs))
        {
            result |= ScopesTreeViewOptions.ShowCatalogs;
        }

        if (treeOptions.HasFlag(ScopeTreeOptions.ShowGroups))
        {
            result |= ScopesTreeViewOptions.ShowGroups;
        }

        return result;
    }

    /// <summary>
    /// ManagedScopes maps to the core Default kind, while Concepts and References map to their
    /// same-named kinds. Any other value throws ArgumentOutOfRangeException before a tree is
    /// created.
    /// </summary>
    private ScopesTreeViewKind ToCoreKind(ScopeTreeKind kind)
    {
        switch (kind)
        {
            case ScopeTreeKind.ManagedScopes:
                return ScopesTreeViewKind.Default;
            case ScopeTreeKind.Concepts:
                return ScopesTreeViewKind.Concepts;
            case ScopeTreeKind.References:
                return ScopesTreeViewKind.References;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
