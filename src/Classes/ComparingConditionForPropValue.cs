/*
 * Adapts a wrapped comparing condition that owns a single property value, adding property-value
 * access to the shared comparing-condition bridge. PropertyValue and GetPropertyDefinition read
 * from the wrapped object and turn the result into an API object through the factory.
 * AssignPropertyValue goes through GetPropertyDefinition, so the property definition must resolve
 * before a value can be assigned. The constructor wires up subscription and the identifier the
 * same way its sibling types do.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class ComparingConditionForPropValue: ComparingCondition, IComparingConditionForPropValue
		{
		#region Fields

		private readonly IFullMdmFactory _factory;

		#endregion
		
		#region Constructor
		public ComparingConditionForPropValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue wrapperComparingConditionForPropValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(wrapperComparingConditionForPropValue, factory, registry, subscriptionsManager, objectIdMapper)
			 {
			WrapperComparingConditionForPropValue = wrapperComparingConditionForPropValue;

			_factory = factory;
			MainPropertySubscriber.SubscribeTo((IPublisher)WrapperComparingConditionForPropValue, new SubscriptionInfo( SubscriptionPriority.Default +1), SubscriptionMode.MainBusinessLogick);
		    // Identifier is replaced only when the type name parses to an ObjectType member;
		    // otherwise the base constructor's value remains.
		    if (Enum.TryParse("ComparingConditionForPropValue", out ObjectType objectType))
		    {
		        Identifier = new ApiObjectIdentifier(objectType, WrapperComparingConditionForPropValue.ObjectId);
		    }
        }
        #endregion

        /// <summary>
        /// This is not cached: every read asks the factory again for the wrapped PropertyValue. A
        /// factory result that is not an IPropertyValue becomes null through the as-cast.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue PropertyValue => _factory.Create(WrapperComparingConditionForPropValue.PropertyValue) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionForPropValue  WrapperComparingConditionForPropValue { get; }
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition WrapperComparingCondition => WrapperComparingConditionForPropValue;
		/// <summary>
		/// Unlike the two owner bridges below, this uses an explicit cast, which throws
		/// InvalidCastException if IAbleToHaveName is not implemented.
		/// </summary>
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperComparingConditionForPropValue;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => WrapperComparingConditionForPropValue;
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperComparingConditionForPropValue;

		public override ObjectStorageType WrapperStorageType => WrapperComparingConditionForPropValue.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperComparingConditionForPropValue.WriteAccess;

		public IPropertyDefinition GetPropertyDefinition()
		{
			// The cast selects the single-value owner's GetPropertyDefinition on the wrapped
			// object. The factory then converts the result, and anything that is not an
			// IPropertyDefinition comes back as null.
			var Property_Temp = ((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner)WrapperComparingConditionForPropValue).GetPropertyDefinition();
			return _factory.Create(Property_Temp) as IPropertyDefinition;
		}

		public override bool WrapperIsAlive()
		{
			return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperComparingConditionForPropValue)?.IsAlive??false;
		}

		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperComparingConditionForPropValue)?.SignAllDerived();
		}
		/// <summary>
		/// Passes this adapter as the owner and null as the middle argument. If
		/// GetPropertyDefinition returns null, the call throws NullReferenceException.
		/// </summary>
		public IPropertyValue AssignPropertyValue(IPropertyValueData data)
		{
			return GetPropertyDefinition().AssignPropertyValue(this, null, data);
		}
	}
}
