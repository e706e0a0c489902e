/*
 * Adapts a compatibility condition over a property value, combining the compatibility-condition
 * bridge with single-property-value ownership. It keeps its own lazily built ComparingConditions
 * collection, typed to comparing conditions for property values and separate from the cache in
 * CompatibilityCondition. It resolves the property definition through the factory, so
 * AssignPropertyValue can delegate to it with this adapter as owner. Construction subscribes to
 * and identifies the wrapped object after the base constructor has done the same for that object.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class CompatibilityConditionForPropValue: CompatibilityCondition, ICompatibilityConditionForPropValue
		{
		#region Fields

		private readonly IFullMdmFactory _factory;
		/// <summary>
		/// Separate from the private cache of the same name in CompatibilityCondition. Each is
		/// filled on its own first read.
		/// </summary>
		private ICollectionWrappingMember<IComparingConditionForPropValue> _comparingConditionsMember;

		#endregion
		
		#region Constructor
		public CompatibilityConditionForPropValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue wrapperCompatibilityConditionForPropValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperCompatibilityConditionForPropValue, factory, registry, subscriptionsManager, objectIdMapper)
			 {
			WrapperCompatibilityConditionForPropValue = wrapperCompatibilityConditionForPropValue;

			_factory = factory;
			// Repeats for the same wrapped object the subscription CompatibilityCondition's
			// constructor already made, with the same priority and mode.
			MainPropertySubscriber.SubscribeTo((IPublisher)WrapperCompatibilityConditionForPropValue, new SubscriptionInfo( SubscriptionPriority.Default +1), SubscriptionMode.MainBusinessLogick);
		    if (Enum.TryParse("CompatibilityConditionForPropValue", out ObjectType objectType))
		    {
		        Identifier = new ApiObjectIdentifier(objectType, WrapperCompatibilityConditionForPropValue.ObjectId);
		    }
        }
        #endregion

        /// <summary>
        /// Hides the base ComparingConditions with a narrower element type. Reading it through this
        /// type and through the base type builds and caches two distinct collection members.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IComparingConditionForPropValue> ComparingConditions => (_comparingConditionsMember ?? (_comparingConditionsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue, IComparingConditionForPropValue>(WrapperCompatibilityConditionForPropValue.ComparingConditions, this, nameof(ComparingConditions)))).Collection;

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForPropValue  WrapperCompatibilityConditionForPropValue { get; }
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityCondition WrapperCompatibilityCondition => WrapperCompatibilityConditionForPropValue;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICustomCondition WrapperCondition => WrapperCompatibilityConditionForPropValue;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperCompatibilityConditionForPropValue;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperCompatibilityConditionForPropValue;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperCompatibilityConditionForPropValue;
		/// <summary>
		/// These two explicit casts run on every read and throw InvalidCastException if the wrapped
		/// object lacks the owner interface.
		/// </summary>
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => (Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner)WrapperCompatibilityConditionForPropValue;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => (Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner)WrapperCompatibilityConditionForPropValue;

		/// <summary>
		/// The wrapped owner's definition is converted by the factory. Anything that is not an
		/// IPropertyDefinition becomes null.
		/// </summary>
		public IPropertyDefinition GetPropertyDefinition() => _factory.Create(WrapperSinglePropertyValueOwner.GetPropertyDefinition()) as IPropertyDefinition;

		/// <summary>
		/// This adapter is passed as the owner, with null in the middle argument. If the definition
		/// resolves to null, this throws NullReferenceException.
		/// </summary>
		public IPropertyValue AssignPropertyValue(Extensions.SpecInterfaces.IPropertyValueData data) => GetPropertyDefinition().AssignPropertyValue(this, null, data);

		public override ObjectStorageType WrapperStorageType => WrapperCompatibilityConditionForPropValue.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperCompatibilityConditionForPropValue.WriteAccess;

		public override bool WrapperIsAlive()
		{
			// Returns false when the wrapped object is null. It throws InvalidCastException when
			// the object does not implement IAbleToDie.
			return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperCompatibilityConditionForPropValue)?.IsAlive??false;
		}

		public override void WrapperSignAllDerived()
		{
			// CompatibilityCondition and its bases sign first, then the property-value wrapped
			// object signs its own derived members.
			base.WrapperSignAllDerived();
			((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperCompatibilityConditionForPropValue)?.SignAllDerived();
		}
	}
}
