// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes
{
    public interface IPropertyOwnerScope : IIdentificable
    {
        bool Contains(IPropertyOwner propertyOwner);
        IPropertyOwnerScope Except(IPropertyOwnerScope scope);
        IPropertyOwnerScope Intersect(IPropertyOwnerScope scope);
        IPropertyOwnerScope Union(IPropertyOwnerScope scope);
        IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options);
        IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class;
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class;
    }

    public interface IOwnerScope : IPropertyOwnerScope { }
    public interface IDynamicPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IExceptPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IIntersectPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IUnionPropertyOwnerScope : IPropertyOwnerScope { }
    public interface ILinkedWithPropertyOwnerScope : IPropertyOwnerScope { }
    public interface INamedPropertyOwnerScope : IPropertyOwnerScope, IAbleToHaveName { }

    public interface ILinkScope : IPropertyOwnerScope
    {
        IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }
    }

    // A found owner, with the properties it was found by; it stands for the owner itself.
    public interface IPropertyOwnerScopeItem : IPropertyOwner
    {
        IPropertyOwner PropertyOwner { get; }
        new IEnumerable<IProperty> Properties { get; }
        IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
    }

    public enum LinkedWithOptions { All, Any }

    // Remembers what one pass over scopes has already worked out, so the pass does it once.
    public class ScopeTemporaryCacheInformation
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();

        internal T GetOrAdd<T>(object key, Func<T> create)
        {
            if (!_entries.TryGetValue(key, out var value))
            {
                value = create();
                _entries[key] = value;
            }
            return (T)value;
        }
    }

    // Reads the engine collections and scopes the way the stand-in's own classes need them.
    internal static class ScopeItems
    {
        public static IEnumerable<T> Items<T>(IModelCollection<T> collection) =>
            collection as IEnumerable<T> ?? Enumerable.Empty<T>();

        public static IEnumerable<IPropertyOwner> OwnersOf(IPropertyOwnerScope scope) =>
            scope == null
                ? Enumerable.Empty<IPropertyOwner>()
                : scope.GetPropertyOwnerScopeItems<IPropertyOwner>(false).Select(item => item.PropertyOwner).Where(owner => owner != null);
    }
}
