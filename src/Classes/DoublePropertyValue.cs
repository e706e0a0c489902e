/*
 * Exposes a double property value from the underlying model through the API layer by delegating
 * tolerances, storage type, write access, serialization, equality and liveness checks to the
 * wrapped object. Value, MinValue and MaxValue are converted out of the basic unit through the
 * measure unit when one is available. One constructor derives its identifier from the class name,
 * while the other takes an explicit identifier and measure unit. Both constructors subscribe the
 * main property subscriber to the wrapped value at low priority.
 */
using System;
using Welletec.Polynom.Common.Values.Double;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Implementations;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using DoubleValueKind = Welletec.Polynom.Common.Values.Double.DoubleValueKind;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class DoublePropertyValue :
		PropertyValue, IDoublePropertyValue, IEquatable<DoublePropertyValue>
	{
		private readonly IFullMdmFactory _factory;
		/// <summary>
		/// Only the second constructor sets this field, so it stays null for objects built with the
		/// first constructor.
		/// </summary>
		private readonly IMeasureUnit _measureUnit;

		/// <summary>
		/// The tolerances are returned as stored, without the measure-unit conversion that Value
		/// receives.
		/// </summary>
		public double LowerTolerance => WrapperDoublePropertyValue.LowerTolerance;
		public double UpperTolerance => WrapperDoublePropertyValue.UpperTolerance;
		public int MeasureUnitObjectId => WrapperDoublePropertyValue.MeasureUnitObjectId;

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperDoublePropertyValue;

		public override ObjectStorageType WrapperStorageType => WrapperDoublePropertyValue.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperDoublePropertyValue.WriteAccess;

		public bool Equals(DoublePropertyValue other)
		{
			// Equality is decided by the wrapped objects, and a null other passes null to the
			// wrapper's Equals.
			return WrapperDoublePropertyValue.Equals(other?.WrapperDoublePropertyValue);
		}

		/// <summary>
		/// Convert value to byte array
		/// </summary>
		public override byte[] ToBytes()
		{
			return WrapperDoublePropertyValue.ToBytes();
		}
		public override bool WrapperIsAlive()
		{
			// A wrapper that does not implement IAbleToDie is reported as not alive.
			return (WrapperDoublePropertyValue as Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
		}

		/// <summary>
		/// Подписать все связи
		/// </summary>
		public override void WrapperSignAllDerived()
		{
			// Base links are signed first, then the wrapper's own derived links if the wrapper is
			// an IModelObject.
			base.WrapperSignAllDerived();

			(WrapperDoublePropertyValue as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
		}


		public DoublePropertyValue(
			Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue,
			IFullMdmFactory factory,
			IFullMdmRegistry registry,
			ISubscriptionsManager subscriptionsManager,
			IObjectIdMapper objectIdMapper) : base(wrapperDoublePropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
		{ 
			WrapperDoublePropertyValue = wrapperDoublePropertyValue;
			_factory = factory;

			MainPropertySubscriber.SubscribeTo(WrapperDoublePropertyValue, new SubscriptionInfo(SubscriptionPriority.Low));

			// Identifier is set only when the class name parses to an ObjectType member; otherwise
			// it keeps whatever the base constructor left.
			if (Enum.TryParse(nameof(DoublePropertyValue), out ObjectType type))
			{
				Identifier = new ApiObjectIdentifier(type, WrapperDoublePropertyValue.ObjectId);
			}

		}

		public DoublePropertyValue(
			Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue,
			IFullMdmFactory factory,
			IFullMdmRegistry registry,
			ISubscriptionsManager subscriptionsManager,
			IObjectIdMapper objectIdMapper,
			ApiObjectIdentifier identifier,
			IMeasureUnit measureUnit) : base(wrapperDoublePropertyValue, factory, registry, subscriptionsManager, objectIdMapper, identifier)
		{
			WrapperDoublePropertyValue = wrapperDoublePropertyValue;
			_factory = factory;

			MainPropertySubscriber.SubscribeTo(WrapperDoublePropertyValue, new SubscriptionInfo(SubscriptionPriority.Low));

			// An explicit unit given here takes precedence over the wrapper's unit in MeasureUnit.
			_measureUnit = measureUnit;
		}


		[MetaMemberType(MemberTypes.RoleDefault)]
		public IMeasureUnit MeasureUnit
		{
			get
			{
				if (_measureUnit != null)
				{
					return _measureUnit;
				}

				// Without an explicit unit, the factory is called on every access and the result
				// is null if it is not an IMeasureUnit.
				return _factory.Create(WrapperDoublePropertyValue.MeasureUnit) as IMeasureUnit;
			}
		}

		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue WrapperDoublePropertyValue { get; }

		public DoubleValueKind Kind => WrapperDoublePropertyValue.Kind;
		/// <summary>
		/// FormatType is narrowed to a byte and then reinterpreted as DoublePropertyMode.
		/// </summary>
		public DoublePropertyMode Mode => (DoublePropertyMode)(byte)WrapperDoublePropertyValue.FormatType;

        /// <summary>
        /// With no measure unit the raw basic-unit value is returned. For example, a stored 1000
        /// converted by a unit with factor 1000 yields 1.
        /// </summary>
        public double Value => MeasureUnit?.ConvertFromBasicUnit(WrapperDoublePropertyValue.Value) ?? WrapperDoublePropertyValue.Value;

        public double MinValue => MeasureUnit?.ConvertFromBasicUnit(WrapperDoublePropertyValue.MinValue) ?? WrapperDoublePropertyValue.MinValue;

        public double MaxValue => MeasureUnit?.ConvertFromBasicUnit(WrapperDoublePropertyValue.MaxValue) ?? WrapperDoublePropertyValue.MaxValue;

		[GenerationOptions(GenerationOptions.UseServerRealization)]
		public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperDoublePropertyValue) as DoublePropertyValue;
    }
}
