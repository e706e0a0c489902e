/*
 * Wraps a lower-level property owner scope as an API object, adding set algebra and enumeration
 * over its owners. Each set operation passes both wrapped scopes to the wrapped scope's own
 * operation, then hands the result to the factory. The factory must return an IPropertyOwnerScope,
 * or the cast throws. Enumeration and collection calls go to the registry supplied through the
 * base constructor. Subclasses run this constructor first and may replace the identifier it sets.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using WrapperScopes = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

public abstract class PropertyOwnerScope : ApiObject, IPropertyOwnerScope
{
    private readonly IFullMdmFactory _factory;

    protected PropertyOwnerScope(
        WrapperScopes.IPropertyOwnerScope propertyOwnerScope,
        IFullMdmFactory factory,
        ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper,
        IFullMdmRegistry registry) : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperPropertyOwnerScope = propertyOwnerScope;
        _factory = factory;
        // Enum.TryParse matches the member name; if no ObjectType member has that name, Identifier
        // keeps whatever the base constructor left.
        if (Enum.TryParse<ObjectType>("PropertyOwnerScope", out var objectType))
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperPropertyOwnerScope).ObjectId);
    }

    public WrapperScopes.IPropertyOwnerScope WrapperPropertyOwnerScope { get; }

    public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)_factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

    public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)_factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

    public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)_factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

    public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => (IPropertyOwnerScope)_factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, EnumConverter.FromLinkedWithOptions(options)));

    /// <summary>
    /// A null owner is passed on as null instead of throwing here, and the wrapped scope decides
    /// the result.
    /// </summary>
    public bool Contains(IPropertyOwner propertyOwner) => WrapperPropertyOwnerScope.Contains(propertyOwner?.WrapperPropertyOwner);

    /// <summary>
    /// This is a deferred query. The as-cast turns owners that are not of type T into null, and the
    /// filter drops them, so fewer owners than items may come back.
    /// </summary>
    public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner => 
        Registry
            .GetPropertyOwnerScopeItems<T>(this, false)
            .Select(item => item.PropertyOwner as T)
            .Where(owner => owner is not null);

    public Common.Extensions.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner => Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperPropertyOwnerScope);

    public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        => Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
}
