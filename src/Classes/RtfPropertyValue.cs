/*
 * Wraps an RTF property value from the properties model, exposing its raw RTF text and stored
 * plain text. Equality, byte serialization, liveness and access all come from the wrapped value.
 * The constructor stores the wrapper, subscribes to it and sets the identifier from the
 * RtfPropertyValue object type and the wrapper's object id.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using RtfValueTools = Welletec.Polynom.Common.RtfValueTools;
using Welletec.Polynom.Common.Subscriptions;
using IPublisher = Welletec.Polynom.Common.Subscriptions.IPublisher;
using SubscriptionPriority = Welletec.Polynom.Common.Subscriptions.SubscriptionPriority;
using IRtfPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyValue;
using IPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class RtfPropertyValue : PropertyValue, Interfaces.IRtfPropertyValue, IEquatable<RtfPropertyValue>
	{
		private readonly IFullMdmFactory _factory;

		public RtfPropertyValue(IRtfPropertyValue wrapperRtfPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(wrapperRtfPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperRtfPropertyValue = wrapperRtfPropertyValue;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperRtfPropertyValue, new SubscriptionInfo(SubscriptionPriority.WrapperGenericObject));
			
			if (Enum.TryParse(nameof(ObjectType.RtfPropertyValue), out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperRtfPropertyValue.ObjectId);
			}
		}


		public string Value => WrapperRtfPropertyValue.Value;

		/// <summary>
		/// This is the plain text stored with the wrapped value, unlike ToPlainText below.
		/// </summary>
		public string PlainText => WrapperRtfPropertyValue.PlainText;

		public IRtfPropertyValue WrapperRtfPropertyValue { get; }

		public IPropertyValue WrapperPropertyValue => WrapperRtfPropertyValue;

		public override ObjectStorageType WrapperStorageType => WrapperRtfPropertyValue.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperRtfPropertyValue.WriteAccess;

		/// <summary>
		/// Two instances are equal when their wrapped values are equal by the wrapper's own Equals;
		/// a null other passes null to it.
		/// </summary>
		public bool Equals(RtfPropertyValue other)
		{
			return WrapperRtfPropertyValue.Equals(other?.WrapperRtfPropertyValue);
		}

		public override byte[] ToBytes()
		{
			return WrapperRtfPropertyValue.ToBytes();
		}

		public override bool WrapperIsAlive()
		{
			return (WrapperRtfPropertyValue as IAbleToDie)?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			(WrapperRtfPropertyValue as IModelObject)?.SignAllDerived();
		}

		#region Helpers

		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public string ToPlainText()
		{
			// Derives plain text again from the current RTF Value on each call rather than reading
			// PlainText.
			return RtfValueTools.ToPlainText(Value);
		}

		/// <summary>
		/// True only when the wrapped RTF text itself is null, whatever PlainText holds.
		/// </summary>
		public override bool IsNull => Value == null;

		#endregion Helpers

		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperRtfPropertyValue) as RtfPropertyValue;
	}
}
