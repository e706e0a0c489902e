/*
 * Wraps the engine's full-text search as an API object. It reports whether the registry's search
 * engine is initialized, and turns a search string into a property owner scope wrapped by the
 * registry's factory. Both methods read Registry.SearchEngineRegistry again on every call.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Полнотекстовый индекс
    /// </summary>
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    internal class FullTextIndex : ApiObject, IFullTextIndex
    {
        /// <summary>Конструктор</summary>
        public FullTextIndex(ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(subscriptionsManager, objectIdMapper, registry)
        {
            // The identifier is set only when ObjectType has a member named FullTextIndex; each
            // such construction takes a new id from Registry.GetNextObjectId. Otherwise Identifier
            // is not assigned here.
            if (Enum.TryParse(nameof(FullTextIndex), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, Registry.GetNextObjectId((int) objectType));
            }
        }

        /// <summary>
        /// Полнотекстовый индекс загружен
        /// </summary>
        public bool CheckIsLoaded()
        {
            ISearchEngineRegistry searchEngineRegistry = Registry.SearchEngineRegistry;

            return searchEngineRegistry != null && searchEngineRegistry.Initialized;
        }

        /// <summary>
        /// Выполнить поиск
        /// </summary>
        /// <param name="searchText">Строка поиска</param>
        public IPropertyOwnerScope Search(string searchText)
        {
            ISearchEngineRegistry searchEngineRegistry = Registry.SearchEngineRegistry;
            // A missing or uninitialized search engine gives null rather than an exception, so
            // callers check the result or call CheckIsLoaded first.
            if (searchEngineRegistry == null || !searchEngineRegistry.Initialized)
            {
                return null;
            }

            Properties.Extensions.Model.Scopes.IPropertyOwnerScope fullTextScope = searchEngineRegistry.GetFullTextSearchScope(searchText);

            // The as cast yields null if the factory's wrapper for the scope is not an
            // IPropertyOwnerScope.
            return Registry.Factory.Create(fullTextScope) as IPropertyOwnerScope;
        }
    }
}
