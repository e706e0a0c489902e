/*
 * Adapts a wrapped search-model comparing condition for an element into the FullMdm API object.
 * The constructor stores the wrapped object, subscribes the main property subscriber to it and
 * assigns an identifier. The overrides then forward storage type, write access, liveness and
 * derived-sign requests to that wrapped object. Beyond these bridges it adds no members of its
 * own.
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
	internal class ComparingConditionForElement: ComparingCondition, IComparingConditionForElement
		{
		#region Fields

		private readonly IFullMdmFactory _factory;

		#endregion
		
		#region Constructor
		public ComparingConditionForElement(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForElement wrapperComparingConditionForElement, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperComparingConditionForElement, factory, registry, subscriptionsManager, objectIdMapper)
			 {
			WrapperComparingConditionForElement = wrapperComparingConditionForElement;

			_factory = factory;
			// This runs after the base constructor has finished. The wrapped object is registered
			// one step above the default priority, in MainBusinessLogick mode.
			MainPropertySubscriber.SubscribeTo((IPublisher)WrapperComparingConditionForElement, new SubscriptionInfo( SubscriptionPriority.Default +1), SubscriptionMode.MainBusinessLogick);
		    // The type name is parsed into ObjectType. If no enum member matches, Identifier keeps
		    // whatever the base constructor set; otherwise this most-derived constructor
		    // overwrites it.
		    if (Enum.TryParse("ComparingConditionForElement", out ObjectType objectType))
		    {
		        Identifier = new ApiObjectIdentifier(objectType, WrapperComparingConditionForElement.ObjectId);
		    }
        }
        #endregion

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForElement  WrapperComparingConditionForElement { get; }
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition WrapperComparingCondition => WrapperComparingConditionForElement;
		/// <summary>
		/// The explicit cast is checked at run time on every read and throws InvalidCastException
		/// if the wrapped object does not implement IAbleToHaveName.
		/// </summary>
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperComparingConditionForElement;

		public override ObjectStorageType WrapperStorageType => WrapperComparingConditionForElement.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperComparingConditionForElement.WriteAccess;

		public override bool WrapperIsAlive()
		{
			// A null wrapped object makes the cast yield null, so the result is false. An object
			// that does not implement IAbleToDie throws InvalidCastException instead.
			return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperComparingConditionForElement)?.IsAlive??false;
		}

		public override void WrapperSignAllDerived()
		{
			// Base signing runs first, then the wrapped object signs its own derived members.
			base.WrapperSignAllDerived();
			((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperComparingConditionForElement)?.SignAllDerived();
		}
	}
}
