/*
 * Turns a property-owner scope into the owners of type T that it holds, either as a plain sequence
 * or as a model collection; both methods require T to be a reference type implementing
 * IPropertyOwner.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР ОБЛАСТИ ВИДИМОСТИ ВЛАДЕЛЬЦЕВ СВОЙСТВ.
/// </summary>
public interface IPropertyOwnerScopeRegistry
{
    IEnumerable<T> GetEnumerable<T>(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope propertyOwnerScope) where T : class, IPropertyOwner;

    Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<T> ToCollection<T>(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope propertyOwnerScope) where T : class, IPropertyOwner;
}
