/*
 * Forms the abstract base for API conditions built on a custom search condition from the
 * properties wrapper. Attributes, identity, liveness and deletion delegate to that wrapped
 * condition, and the condition also acts as a property owner scope. Scope operations combine the
 * wrapped scopes at the wrapper level and hand the result to the registry's factory to get an API
 * object back. The constructor stores the wrapped condition, subscribes to it and then derives the
 * identifier, and every later member depends on that stored reference.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using CommonWrapper = Welletec.Polynom.Wrapper.Common.Extensions;
using PropertiesWrapper = Welletec.Polynom.Wrapper.Properties.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class Condition : ApiObject, ICondition
    {
        readonly IFullMdmFactory _factory;

        public Condition(
          PropertiesWrapper.Model.Search.ICustomCondition wrapperCondition,
          IFullMdmFactory factory,
          IFullMdmRegistry registry,
          ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Must come before the subscription and identifier steps, which both read this
            // property.
            WrapperCondition = wrapperCondition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperCondition, new SubscriptionInfo(SubscriptionPriority.Normal));
            // Identifier is assigned only when ObjectType defines a member named exactly this;
            // otherwise the constructor leaves it unassigned.
            if (Enum.TryParse("Condition", out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperCondition.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool Enabled
        {
            // Reads and writes pass straight through to the wrapped condition, so no value is kept
            // on this object.
            get => WrapperCondition.Enabled;
            set => WrapperCondition.Enabled = value;
        }

        public Guid Id => WrapperCondition.Id;

        #region IApiImplementer

        public PropertiesWrapper.Model.Search.ICustomCondition WrapperCondition { get; }

        public CommonWrapper.Model.IDeleteable WrapperDeleteableApiObject => WrapperCondition;

        public PropertiesWrapper.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperCondition;

        public CommonWrapper.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperCondition;

        #endregion

        #region IApiObject

        public override Enums.ObjectStorageType WrapperStorageType => WrapperCondition.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperCondition.WriteAccess;

        #endregion

        #region Condition

        /// <summary>
        /// A null owner is forwarded as null to the wrapped condition, so the wrapped condition's
        /// handling of null decides the result.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner) => WrapperCondition.Contains(propertyOwner?.WrapperPropertyOwner);

        #endregion

        #region IApiEntity

        public override bool WrapperIsAlive()
        {
            // Reports false instead of throwing when no wrapped condition is held.
            return WrapperCondition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the wrapped condition is signed, and the null-conditional
            // call skips the wrapped step if no condition is held.
            base.WrapperSignAllDerived();
            WrapperCondition?.SignAllDerived();
        }

        #endregion

        #region IPropertyOwnerScope

        /// <summary>
        /// The registry resolves the enumeration from the wrapped condition, so the condition
        /// itself serves as the scope.
        /// </summary>
        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner => Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperCondition);
        
         public CommonWrapper.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner => Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperCondition);

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner => Registry.GetPropertyOwnerScopeItems<T>(this, simplify);

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope)
        {
            // Both sides are unwrapped, combined at the wrapper level and re-wrapped by the
            // factory. A null scope throws on the unwrap, and the cast throws if the factory
            // returns an object that is not a scope.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options)
        {
            // The API options value is converted to the wrapper's enum before the call, and the
            // result is re-wrapped the same way as in the other scope operations.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));
        }

        #endregion

        #region IDeleteableApiObject

        public virtual void Delete()
        {
            // Deletion is delegated entirely to the wrapped condition, with no cleanup on this
            // object.
            WrapperCondition.Delete();
        }

        #endregion
    }
}
