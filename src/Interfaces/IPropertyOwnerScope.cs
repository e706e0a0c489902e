using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} is capable of selecting the objects with their <xRef objName="Concept" className="Property">properties</xRef></legend>
    /// <para>
    /// This interfaces allows you to find specific objects by querying their <xRef objName="Concept" className="Property">properties</xRef>,
    /// group the objects, or combine the query result with other objects.
    /// </para>
    /// <para>
    /// The entities supporting this interface allow you to
    /// construct your request with operators taking this objects as arguments.
    /// Namely, you can use <xRef fieldName="Except(IPropertyOwnerScope)" />, <xRef fieldName="Intersect(IPropertyOwnerScope)" />, and
    /// <xRef fieldName="Union(IPropertyOwnerScope)" />
    /// supporting the standard mathematical notion of operations on sets
    /// (union, intersection, minus).
    /// </para>
    /// <para>
    /// There is also an operation that allows you to 'link' two sets:
    /// <xRef fieldName="LinkedWith(IPropertyOwnerScope, LinkedWithOptions)" />.
    /// </para>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Объект, позволяющий осуществлять выборку объектов с определёнными для них свойствами
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyOwnerScope : IApiObject
        {
        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope { get; }

        #region Operations
        /// <summary>
        /// Gets objects which are in the current set but not in <paramref name="scope" />
        /// <group>Свойства</group>
        /// </summary>
        IPropertyOwnerScope Except(IPropertyOwnerScope scope);

        /// <summary>
        /// Gets objects which are both in the current set and in <paramref name="scope" />
        /// <group>Свойства</group>
        /// </summary>
        IPropertyOwnerScope Intersect(IPropertyOwnerScope scope);

        /// <summary>
        /// Gets objects which are at least in one of the two sets.
        /// <group>Свойства</group>
        /// </summary>
        IPropertyOwnerScope Union(IPropertyOwnerScope scope);

        /// <summary>
        /// Links the current set with another set.
        /// <para>
        /// The <paramref name="options" /> allow you to choose what kind of results you want.
        /// </para>
        /// <group>Свойства</group>
        /// </summary>
        IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options);

        /// <summary>
        /// Gets the enumerable collection of objects matching the request.
        /// <group>Свойства</group>
        /// </summary>
        IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner;

        /// <summary>
        /// Gets the collection of objects matching the request.
        /// <group>Свойства</group>
        /// </summary>
        Common.Extensions.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner;

        /// <summary>
        /// Returns true if <paramref name="propertyOwner"/> is part of the scope
        /// <group>Свойства</group>
        /// </summary>
        bool Contains(IPropertyOwner propertyOwner);

        /// <summary>
        /// Gets the enumerable containing the objects matching the request and their properties.
        /// <group>Свойства</group>
        /// </summary>
        IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner;
        #endregion
    }

    /// <summary>
    /// Scope of all standard references.
    /// </summary>
    public interface IAllStandardReferencesScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope that is the union of two scopes.
    /// </summary>
    public interface IUnionPropertyOwnerScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope that is one scope less another.
    /// </summary>
    public interface IExceptPropertyOwnerScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope that is the intersection of two scopes.
    /// </summary>
    public interface IIntersectPropertyOwnerScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope of the objects linked with another scope.
    /// </summary>
    public interface ILinkedWithPropertyOwnerScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope whose content is computed when read.
    /// </summary>
    public interface IDynamicPropertyOwnerScope : IPropertyOwnerScope
    {
    }

    /// <summary>
    /// Scope of a full-text search expression.
    /// </summary>
    public interface IFullTextSearchScope : IPropertyOwnerScope
    {
    }
}
