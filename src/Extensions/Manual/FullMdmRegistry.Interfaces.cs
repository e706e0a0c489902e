/*
 * Declares the main registry contract of the full model. It exposes the model's subsystems as
 * read-only properties: factory, session objects, security, storage, full-text index, object
 * space, transactions, subscriptions, id mapping, operations, conditions, ORM, search and trees.
 * It also has two settable session values, exclusivity and culture. Register receives a factory
 * and a session-object set of the same types that the Factory and SessionObjects properties
 * return. ITreeRegistry, reached through the TreeRegistry property, gathers the methods that build
 * classification, link, scope, formula and favorites trees and find elements inside a built tree.
 */
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР ПОЛНОЙ МОДЕЛИ.
/// </summary>
public partial interface IFullMdmRegistry
{
    IFullMdmFactory Factory { get; }

    ISessionObjects SessionObjects { get; }

    ISecurityManager SecurityManager { get; }

    IStorage Storage { get; }

    IFullTextIndex FullTextIndex { get; }

    /// <summary>
    /// Settable, unlike most members here, so any holder of the interface can switch exclusivity
    /// after the registry is created.
    /// </summary>
    bool IsExclusive { get; set; }

    /// <summary>
    /// Settable as well, so callers can change the culture through the registry rather than only
    /// reading it.
    /// </summary>
    System.Globalization.CultureInfo CurrentCultureInfo { get; set; }

    Welletec.Polynom.Engine.Core.Entity.ObjectSpace.IObjectSpace ObjectSpace { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.IPropertiesModelRegistry PropertiesModelRegistry { get; }

    Welletec.Polynom.Wrapper.Storage.Extensions.Model.IStorageModelRegistry StorageModelRegistry { get; }

    /// <summary>
    /// Typed as the concrete TransactionManager class rather than an interface, so every
    /// implementation must return that class or a subclass of it.
    /// </summary>
    TransactionManager TransactionManager { get; }

    Welletec.Polynom.Engine.Core.Interfaces.ICoreObjectManager CoreObjectManager { get; }

    Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager SubscriptionsManager { get; }

    IObjectIdMapper ObjectIdMapper { get; }

    IOperationManager OperationManager { get; }

    IAsyncOperationRegistry AsyncOperationRegistry { get; }

    ITreeRegistry TreeRegistry { get; }

    /// <summary>
    ///     ЗАРЕГИСТРИРОВАТЬ РЕГИСТР.
    /// </summary>
    void Register(IFullMdmFactory factory, ISessionObjects sessionObjects);

    /// <summary>
    /// Takes a type id, so ids are requested per type; how numbers are handed out is left to the
    /// implementation.
    /// </summary>
    int GetNextObjectId(int typeId);

    /// <summary>
    /// Resolves an ApiObjectIdentifier to the wrapper-level IModelObject that it identifies.
    /// </summary>
    Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject GetModelObject(ApiObjectIdentifier apiObjectIdentifier);


    /// <summary>
    ///     Регистр условий.
    /// </summary>
    IConditionRegistry ConditionRegistry { get; }

    /// <summary>
    ///     Регистр область видимости свойства владельца.
    /// </summary>
    IPropertyOwnerScopeRegistry PropertyOwnerScopeRegistry { get; }

    /// <summary>
    ///     Регистр ORM.
    /// </summary>
    IOrmRegistry OrmRegistry { get; }

    /// <summary>
    /// Builds a member that exposes a collection of TWrapper items as TResult objects under the
    /// given owner and member name; TResult must be a reference type implementing IApiObject, while
    /// TWrapper has no constraint.
    /// </summary>
    public ICollectionWrappingMember<TResult> CreateCollectionWrappingMember<TWrapper, TResult>
      (IEnumerable<TWrapper> collection, object owner, string name) where TResult : class, IApiObject;

    ISimilarNameRegistry SimilarNameRegistry { get; }
    ISearchEngineRegistry SearchEngineRegistry { get; }
    /// <summary>
    /// Lists the items of a property-owner scope restricted to owners of type T; the simplify flag
    /// is passed through to decide whether the result is simplified.
    /// </summary>
    IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>( IPropertyOwnerScope propertyOwnerScope, bool simplify ) where T : class, IPropertyOwner;

    Welletec.Polynom.Api.Service.Internal.EventLog.EventLoggersSource EventLoggersSource { get; }

    PropertyOwnerBehavior PropertyOwnerBehavior { get; }
}

public partial interface ITreeRegistry
{
    /// <summary>
    /// Builds a tree of linkable ends for one linkable object; options has no default here, unlike
    /// the scope-based overload below, and showMultiplicities is null by default.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkableEndsTree CreateLinkableEndsTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable wrapperLinkable, FullMdm.Enums.LinkDefClassificationTreeOptions options, ISet<FullMdm.Enums.LinkEndMultiplicity> showMultiplicities = null);
    /// <summary>
    /// Scope-based overload that builds the same tree type from several property-owner scopes, with
    /// options defaulting to None.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkableEndsTree CreateLinkableEndsTree(IEnumerable<IPropertyOwnerScope> propertyOwnerScopes, FullMdm.Enums.LinkDefClassificationTreeOptions options = FullMdm.Enums.LinkDefClassificationTreeOptions.None, ISet<FullMdm.Enums.LinkEndMultiplicity> showMultiplicities = null);
    /// <summary>
    /// Builds the element-links tree for one linkable object, with options defaulting to None.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree CreateElementLinksTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable wrapperLinkable, FullMdm.Enums.ElementLinksTreeOptions options = FullMdm.Enums.ElementLinksTreeOptions.None);
    /// <summary>
    /// Scope-based overload that also accepts an optional set of link definition ends, null by
    /// default.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree CreateElementLinksTree(IEnumerable<IPropertyOwnerScope> propertyOwnerScopes, IEnumerable<ILinkDefinitionEnd> linkDefinitionEnds = null, FullMdm.Enums.ElementLinksTreeOptions options = FullMdm.Enums.ElementLinksTreeOptions.None);
    /// <summary>
    /// With no argument, the tree shows name and description.
    /// </summary>
    ConceptClassificationTree CreateConceptClassificationTree(FullMdm.Enums.ConceptClassificationTreeOptions options = FullMdm.Enums.ConceptClassificationTreeOptions.ShowNameAndDescription);
    /// <summary>
    ///     СОЗДАТЬ КЛАССИФИКАЦИОННОЕ ДЕРЕВО.
    /// </summary>
    ClassificationTree CreateClassificationTree(FullMdm.Enums.ClassificationTreeOptions options = FullMdm.Enums.ClassificationTreeOptions.Default);
    /// <summary>
    /// With no argument, the tree shows formulas.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.FormulaTree CreateFormulaTree(FullMdm.Enums.FormulaTreeOptions options = FullMdm.Enums.FormulaTreeOptions.ShowFormulas);
    /// <summary>
    /// Every parameter is optional; scopes, excluded concepts and allowed property types all
    /// default to null.
    /// </summary>
    ConceptPropertySourceTree CreateConceptPropertySourceTree(IEnumerable<IPropertyOwnerScope> scopes = null, FullMdm.Enums.ConceptPropertySourcesTreeOptions options = FullMdm.Enums.ConceptPropertySourcesTreeOptions.None, IEnumerable<IConcept> exceptConcepts = null, IEnumerable<FullMdm.Enums.PropertyType> allowedPropertyTypes = null);
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree CreateLinkDefClassificationTree(FullMdm.Enums.LinkDefClassificationTreeOptions options = FullMdm.Enums.LinkDefClassificationTreeOptions.None, ISet<FullMdm.Enums.LinkEndMultiplicity> showMultiplicities = null);
    /// <summary>
    /// Allowed property types default to null and options to None.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree CreatePropDefClassificationTree(FullMdm.Enums.PropDefClassificationTreeOptions options = FullMdm.Enums.PropDefClassificationTreeOptions.None, IEnumerable<FullMdm.Enums.PropertyType> allowedPropertyTypes = null);

    /// <summary>
    ///     СОЗДАТЬ ДЕРЕВО ДЛЯ ОБЛАСТЕЙ ПОИСКА.
    /// </summary>
    ScopeClassificationTree CreateScopeClassificationTree(IEnumerable<IPropertyOwnerScope> scopes, FullMdm.Enums.ClassificationTreeOptions options = FullMdm.Enums.ClassificationTreeOptions.ShowElements);

    /// <summary>
    /// The tree kind is required; the link definition end defaults to null and options to Default.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree CreateScopeTree(FullMdm.Enums.ScopeTreeKind kind, Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd linkDefinitionEnd = null, FullMdm.Enums.ScopeTreeOptions options = FullMdm.Enums.ScopeTreeOptions.Default);
    /// <summary>
    /// Returns a sequence of scope trees for the given options instead of a single tree.
    /// </summary>
    IEnumerable<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree> GetScopeTrees(FullMdm.Enums.ScopeTreeOptions options);
    /// <summary>
    /// Finds one element by a string location within the given tree; the location format is defined
    /// by the implementation.
    /// </summary>
    Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement FindTreeElement(Wrapper.Common.Extensions.Model.VirtualTreeView.ITree tree, string location);
    /// <summary>
    /// Returns a list rather than one element, so the same identifiable object may be matched at
    /// several places in the tree.
    /// </summary>
    IList<Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement> FindTreeElements(Wrapper.Common.Extensions.Model.VirtualTreeView.ITree tree, IIdentificable identificable);
    /// <summary>
    /// Builds the favorites tree from a favorites catalog taken from security, showing favorites by
    /// default.
    /// </summary>
    IFavoritesTree GetFavoritesTree(Welletec.Polynom.Wrapper.Security.Extensions.Model.Favorites.IFavoritesCatalogFromSecurity favoritesCatalogFromSecurity, FullMdm.Enums.FavoritesTreeOptions options = FullMdm.Enums.FavoritesTreeOptions.ShowFavorites);
    /// <summary>
    /// Same lookup by identifiable object, but it starts from a given tree element instead of a
    /// whole tree.
    /// </summary>
    IList<Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement> FindTreeElements(Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement treeElement, IIdentificable identificable);
}
