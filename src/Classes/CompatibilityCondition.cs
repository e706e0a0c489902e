/*
 * Abstract base adapter for compatibility conditions. It wraps the search-model compatibility
 * condition, exposes its link definition end and its comparing conditions as API objects, and
 * forwards storage type, write access, liveness and derived signing to the wrapped object. The
 * comparing-condition collection is wrapped once on first read and reused afterwards, while
 * LinkDefinitionEnd is converted through the factory on every read. Derived constructors run after
 * this one and may overwrite Identifier.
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
	internal abstract class CompatibilityCondition: Condition, ICompatibilityCondition
		{
		#region Fields

		private readonly IFullMdmFactory _factory;
		/// <summary>
		/// Stays null until ComparingConditions is first read. From then on it is kept for the
		/// lifetime of this adapter.
		/// </summary>
		private ICollectionWrappingMember<IComparingCondition> _comparingConditionsMember;

		#endregion
		
		#region Constructor
		public CompatibilityCondition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityCondition wrapperCompatibilityCondition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperCompatibilityCondition, factory, registry, subscriptionsManager, objectIdMapper)
			 {
			WrapperCompatibilityCondition = wrapperCompatibilityCondition;

			_factory = factory;
			MainPropertySubscriber.SubscribeTo((IPublisher)WrapperCompatibilityCondition, new SubscriptionInfo( SubscriptionPriority.Default +1), SubscriptionMode.MainBusinessLogick);
		    // Identifier set here lasts only until a derived constructor whose parse succeeds
		    // replaces it. If parsing fails, the value from the Condition constructor stays.
		    if (Enum.TryParse("CompatibilityCondition", out ObjectType objectType))
		    {
		        Identifier = new ApiObjectIdentifier(objectType, WrapperCompatibilityCondition.ObjectId);
		    }
        }
        #endregion

        /// <summary>
        /// Every read converts the wrapped link definition end anew. A factory result that is not
        /// an ILinkDefinitionEnd yields null.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperCompatibilityCondition.LinkDefinitionEnd) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd;
		/// <summary>
		/// The first read builds a collection member from the wrapped collection, with this adapter
		/// as owner and the property name passed along, and caches it. Later reads return that same
		/// member's Collection.
		/// </summary>
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IComparingCondition> ComparingConditions => (_comparingConditionsMember ?? (_comparingConditionsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition, IComparingCondition>(WrapperCompatibilityCondition.ComparingConditions, this, nameof(ComparingConditions)))).Collection;

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityCondition  WrapperCompatibilityCondition { get; }
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICustomCondition WrapperCondition => WrapperCompatibilityCondition;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperCompatibilityCondition;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperCompatibilityCondition;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperCompatibilityCondition;

		public override ObjectStorageType WrapperStorageType => WrapperCompatibilityCondition.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperCompatibilityCondition.WriteAccess;

		public override bool WrapperIsAlive()
		{
			// Returns false for a null wrapped object. It throws InvalidCastException if the
			// object does not implement IAbleToDie.
			return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperCompatibilityCondition)?.IsAlive??false;
		}

		public override void WrapperSignAllDerived()
		{
			// Condition's signing runs before the wrapped compatibility condition signs its
			// derived members.
			base.WrapperSignAllDerived();
			((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperCompatibilityCondition)?.SignAllDerived();
		}
	}
}
