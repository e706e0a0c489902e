/*
 * Adapts a compatibility condition tied to a single element, adding a read-write Element role to
 * the base compatibility-condition bridge. Reading Element converts the wrapped element through
 * the factory. Writing it stores the API element's own wrapped object back, so both directions
 * work in terms of the same wrapped model objects. The constructor repeats the subscription and
 * identifier steps of CompatibilityCondition for the more specific wrapped type.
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
	internal class CompatibilityConditionForElement: CompatibilityCondition, ICompatibilityConditionForElement
		{
		#region Fields

		private readonly IFullMdmFactory _factory;

		#endregion
		
		#region Constructor
		public CompatibilityConditionForElement(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForElement wrapperCompatibilityConditionForElement, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperCompatibilityConditionForElement, factory, registry, subscriptionsManager, objectIdMapper)
			 {
			WrapperCompatibilityConditionForElement = wrapperCompatibilityConditionForElement;

			_factory = factory;
			// The CompatibilityCondition constructor has already passed this same wrapped object
			// to SubscribeTo. This call follows it with the same priority and mode.
			MainPropertySubscriber.SubscribeTo((IPublisher)WrapperCompatibilityConditionForElement, new SubscriptionInfo( SubscriptionPriority.Default +1), SubscriptionMode.MainBusinessLogick);
		    // This runs last in the constructor chain, so when the parse succeeds this identifier
		    // replaces the one set by CompatibilityCondition.
		    if (Enum.TryParse("CompatibilityConditionForElement", out ObjectType objectType))
		    {
		        Identifier = new ApiObjectIdentifier(objectType, WrapperCompatibilityConditionForElement.ObjectId);
		    }
        }
        #endregion

        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElement Element
		{
			// Converts the wrapped element on every read. A result that is not an IElement comes
			// back as null.
			get => _factory.Create(WrapperCompatibilityConditionForElement.Element) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElement;
			// Null clears the wrapped element. Otherwise the API element is unwrapped through its
			// WrapperElement property before being stored.
			set => WrapperCompatibilityConditionForElement.Element = value != null ? value.WrapperElement : null;
		}

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityConditionForElement  WrapperCompatibilityConditionForElement { get; }
		/// <summary>
		/// Returns the same object the base constructor stored, so the base and derived views of
		/// WrapperCompatibilityCondition agree.
		/// </summary>
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICompatibilityCondition WrapperCompatibilityCondition => WrapperCompatibilityConditionForElement;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ICustomCondition WrapperCondition => WrapperCompatibilityConditionForElement;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperCompatibilityConditionForElement;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperCompatibilityConditionForElement;
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperCompatibilityConditionForElement;

		public override ObjectStorageType WrapperStorageType => WrapperCompatibilityConditionForElement.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperCompatibilityConditionForElement.WriteAccess;

		public override bool WrapperIsAlive()
		{
			// False for a null wrapped object. It throws InvalidCastException if the object does
			// not implement IAbleToDie.
			return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperCompatibilityConditionForElement)?.IsAlive??false;
		}

		public override void WrapperSignAllDerived()
		{
			// The base chain signs first, then this more specific wrapped object signs its derived
			// members.
			base.WrapperSignAllDerived();
			((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperCompatibilityConditionForElement)?.SignAllDerived();
		}
	}
}
