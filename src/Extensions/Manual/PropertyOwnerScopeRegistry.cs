/*
 * Turns a property-owner scope into wrapper objects of a requested interface type. GetEnumerable
 * first maps T to an ObjectType by checking which wrapper interface T implements. It then asks the
 * scope for items of the matching model type, flattens them to their property owners and has the
 * registry factory build a wrapper for each, cast to T. ToCollection runs the same path and loads
 * the result into a ModelCollection tied to the registry's subscriptions manager. The injected
 * registry is the only state the instance keeps between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class PropertyOwnerScopeRegistry : IPropertyOwnerScopeRegistry
    {
        #region Fields
        private readonly IFullMdmRegistry _registry;
        #endregion

        #region Constructor
        public PropertyOwnerScopeRegistry(IFullMdmRegistry registry)
        {
            _registry = registry;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The switch picks which model interface the scope is queried with, from the ObjectType
        /// found for T. For example, a T deriving from Interfaces.IDocument makes the scope return
        /// IDocument items.
        /// </summary>
        public IEnumerable<T> GetEnumerable<T>(IPropertyOwnerScope propertyOwnerScope) where T : class, Interfaces.IPropertyOwner
        {
            var type = typeof(T);
            var objectType = GetObjectType(type);
            DynamicEnumerable<IPropertyOwner> dynamicEnumerable;
            switch (objectType)
            {
                case ObjectType.Element:
                    dynamicEnumerable = GetDynamicEnumerable<IElement>(propertyOwnerScope);
                    break;
                case ObjectType.Document:
                    dynamicEnumerable = GetDynamicEnumerable<IDocument>(propertyOwnerScope);
                    break;
                case ObjectType.File:
                    dynamicEnumerable = GetDynamicEnumerable<IFile>(propertyOwnerScope);
                    break;
                case ObjectType.Viewpoint:
                    dynamicEnumerable = GetDynamicEnumerable<IViewpoint>(propertyOwnerScope);
                    break;
                case ObjectType.Group:
                    dynamicEnumerable = GetDynamicEnumerable<IGroup>(propertyOwnerScope);
                    break;
                case ObjectType.LinkInstance:
                    dynamicEnumerable = GetDynamicEnumerable<ILinkInstance>(propertyOwnerScope);
                    break;
                case ObjectType.InterfacePropertyOwner:
                    dynamicEnumerable = GetDynamicEnumerable<IPropertyOwner>(propertyOwnerScope);
                    break;
            default:
                throw new ArgumentOutOfRangeException(nameof(objectType));
            }

            // Each owner is wrapped by Factory.Create, and the cast throws InvalidCastException if
            // the factory returns an object that is not assignable to T.
            return dynamicEnumerable.Select(@dynamic => (T)_registry.Factory.Create(@dynamic));
        }

        public IModelCollection<T> ToCollection<T>(IPropertyOwnerScope propertyOwnerScope) where T : class, Interfaces.IPropertyOwner
        {
            var enumerable = GetEnumerable<T>(propertyOwnerScope);
            // The collection is bound to the registry's subscriptions manager, and Assign loads it
            // with the wrappers produced by GetEnumerable.
            var collection = new ModelCollection<T>(_registry.SubscriptionsManager);
            collection.Assign(enumerable);
            return collection;
        }
        #endregion

        #region Private Methods
        private DynamicEnumerable<IPropertyOwner> GetDynamicEnumerable<T>(IPropertyOwnerScope propertyOwnerScope)
                where T : class, IPropertyOwner
        {
            // A new cache object is made on every call, so scope items cached during one query are
            // not shared with another call.
            var temporaryCacheInformation = new ScopeTemporaryCacheInformation();
            // GetScopeItems yields batches; SelectMany flattens them into one sequence of scope items, and each item gives its owner.
            return new DynamicEnumerable<IPropertyOwner>(propertyOwnerScope
                .GetScopeItems<T>(temporaryCacheInformation).SelectMany(t => t).Select(t => t.PropertyOwner));

        }

        private ObjectType GetObjectType(Type type)
        {
            // The checks run in a fixed order and the first match wins: a type implementing both
            // Interfaces.IElement and Interfaces.IDocument maps to Element.
            // Interfaces.IPropertyOwner is tested last, so it catches owner interfaces not matched
            // above.
            if (typeof(Interfaces.IElement).IsAssignableFrom(type))
            {
                return ObjectType.Element;
            }

            if (typeof(Interfaces.IDocument).IsAssignableFrom(type))
            {
                return ObjectType.Document;
            }

            if (typeof(Interfaces.IFile).IsAssignableFrom(type))
            {
                return ObjectType.File;
            }

            if (typeof(Interfaces.IViewpoint).IsAssignableFrom(type))
            {
                return ObjectType.Viewpoint;
            }

            if (typeof(Interfaces.IGroup).IsAssignableFrom(type))
            {
                return ObjectType.Group;
            }

            if (typeof(Interfaces.ILinkInstance).IsAssignableFrom(type))
            {
                return ObjectType.LinkInstance;
            }

            if (typeof(Interfaces.IPropertyOwner).IsAssignableFrom(type))
            {
                return ObjectType.InterfacePropertyOwner;
            }

            throw new ArgumentOutOfRangeException(nameof(type));
        }
        #endregion
    }
}
