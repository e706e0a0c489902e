/*
 * Presents a wrapper-layer simple search condition as a full-model object. Each read of a role
 * property (contract, definition, link definition end, target qualifier) passes the matching
 * member of the wrapped condition to the factory. The Wrapper* properties return the same wrapped
 * condition under its other interface types. The constructor subscribes to the condition and to
 * its assigned-value property, so events from that property raise a change notice for Value.
 * Operation and Options go through the condition registry both ways. Delete runs through the link
 * definition logger when the condition has a link definition end.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Runtimemodel.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using WrapperSimpleCondition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISimpleCondition;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
	internal class SimpleCondition : Condition, ISimpleCondition
	{
		/// <summary>
		/// Used by the role getters and GetPropertyDefinition to turn wrapper objects into model
		/// objects.
		/// </summary>
		private readonly IFullMdmFactory _factory;

		[MetaMemberType(MemberTypes.Role)]
		public IContract Contract => _factory.Create(WrapperSimpleCondition.Contract) as IContract;

		[MetaMemberType(MemberTypes.Role)]
		public IPropertyDefinition Definition => _factory.Create(WrapperSimpleCondition.Definition) as IPropertyDefinition;

		[MetaMemberType(MemberTypes.Role)]
		public ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperSimpleCondition.LinkDefinitionEnd) as ILinkDefinitionEnd;

		[MetaMemberType(MemberTypes.Role)]
		public ISearchConditionTargetQualifier SearchConditionTargetQualifier => _factory.Create(WrapperSimpleCondition.SearchConditionTargetQualifier) as ISearchConditionTargetQualifier;

		public Wrapper.Properties.Extensions.Model.Search.ICustomCondition WrapperCondition => WrapperSimpleCondition;

		public WrapperSimpleCondition WrapperSimpleCondition { get; }

		public Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperSimpleCondition;

		public Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperSimpleCondition;

		public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperSimpleCondition;

		public Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => WrapperSimpleCondition;

		public Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperSimpleCondition;

		public IPropertyValue Value
		{
			// Goes through Registry.Factory, not the _factory field, and the hard cast throws if
			// the created object is not an IPropertyValue.
			get => (IPropertyValue)Registry.Factory.Create(WrapperSimpleCondition.Value);
			// Assignment is delegated to the definition with this condition as owner and null as
			// the second argument; when Definition is null, nothing is assigned.
			set => Definition?.AssignPropertyValue(this, null, value);
		}

		public override ObjectStorageType WrapperStorageType => WrapperSimpleCondition.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperSimpleCondition.WriteAccess;

		public IPropertyDefinition GetPropertyDefinition()
		{
			var propertyDefinition = WrapperSimpleCondition.GetPropertyDefinition();
			return _factory.Create(propertyDefinition) as IPropertyDefinition;
		}

		public override bool WrapperIsAlive()
		{
			// Returns false both when the wrapped condition is null and when it is no longer
			// alive.
			return WrapperSimpleCondition?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			// Base derived objects are signed before the wrapped condition's own.
			base.WrapperSignAllDerived();
			WrapperSimpleCondition?.SignAllDerived();
		}

		public SimpleCondition(
			WrapperSimpleCondition wrapperSimpleCondition,
			IFullMdmFactory factory,
			IFullMdmRegistry registry,
			ISubscriptionsManager subscriptionsManager,
			IObjectIdMapper objectIdMapper)
			: base(wrapperSimpleCondition, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperSimpleCondition = wrapperSimpleCondition;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperSimpleCondition);
			// Needed so OnEventProcessingOverride receives events from the assigned-value property
			// and can report Value as changed.
			MainPropertySubscriber.SubscribeTo(WrapperSimpleCondition.AssignedPropValueProperty);
			// Identifier is set only if ObjectType has a member named "SimpleCondition"; otherwise
			// it keeps whatever the base constructor left.
			if (Enum.TryParse("SimpleCondition", out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperSimpleCondition.ObjectId);
			}
		}

		public IPropertyValue AssignPropertyValue(IPropertyValueData data)
		{
			// Same call as the Value setter, but it returns the resulting value and does not check
			// Definition for null first.
			return Definition.AssignPropertyValue(this, null, data);
		}

		[MetaMemberType(MemberTypes.Attribute)]
		public int Operation
		{
			get => Registry.ConditionRegistry.GetOperation(WrapperSimpleCondition);
			// The wrapper stores whatever SetOperation returns, which need not equal the value
			// passed in.
			set => WrapperSimpleCondition.Operation = Registry.ConditionRegistry.SetOperation(WrapperSimpleCondition, value);
		}

		[MetaMemberType(MemberTypes.Attribute)]
		public int Options
		{
			get => Registry.ConditionRegistry.GetOptions(WrapperSimpleCondition);
			// As with Operation, the registry's returned value is what gets stored on the wrapper.
			set => WrapperSimpleCondition.Options = Registry.ConditionRegistry.SetOptions(WrapperSimpleCondition, value);
		}

		protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
		{
			base.OnEventProcessingOverride(publisher, @event);
			// Only events from the assigned-value property are turned into a Value change; all
			// events still reach the base handler first.
			if (Equals(publisher, WrapperSimpleCondition.AssignedPropValueProperty))
			{
				OnPropertyChanged("Value");
			}
		}

		[GenerationOptionsAttribute(GenerationOptions.ShouldNotBeGenerated)]
		public override void Delete()
		{
			// Read before any deletion runs, so the logger gets the end the condition belonged to.
			var wrapperLinkDefinitionEnd = WrapperSimpleCondition.LinkDefinitionEnd;
			if (wrapperLinkDefinitionEnd != null)
			{
				// The base deletion runs inside the logger callback, so it is recorded with the
				// link definition end and this condition; the callback returns true as its result.
				Registry.EventLoggersSource.LinkDefinitionLogger.LogLinkDefinitionEndScopeRemovingProperty(() =>
				{
					base.Delete();
					return true;
				}, wrapperLinkDefinitionEnd, WrapperSimpleCondition);
			}
			else
			{
				base.Delete();
			}
		}
	}
}
