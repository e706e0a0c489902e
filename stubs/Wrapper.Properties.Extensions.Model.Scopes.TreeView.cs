// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView
{
    public class ScopeTree { }
    public enum ScopesTreeViewKind { Concepts, Default, ManagedScopes, ReferenceSearch, References }
    [Flags] public enum ScopesTreeViewOptions { IncludeChildren = 1, None = 0, ShowCatalogs = 2, ShowGroups = 4, ShowMembers = 8 }
}
