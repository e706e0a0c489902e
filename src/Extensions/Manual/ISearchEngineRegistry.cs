/*
 * Exposes full-text search: an Initialized flag, the current manager, a method to load one, and
 * turning search text into a scope.
 */
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР ПОИСКОВОГО МЕХАНИЗМА.
/// </summary>
public interface ISearchEngineRegistry
{
    bool Initialized { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope GetFullTextSearchScope(string searchText);

    FullTextManager FullTextManager { get; }

    FullTextManager LoadFullTextManager();
}
