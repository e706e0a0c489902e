/*
 * Exposes a wrapped owner property as an API object. Attribute getters read straight from the
 * wrapped property, and role getters pass the matching wrapped object to the factory and cast the
 * result to the expected interface. The constructor subscribes to the wrapped property, so its
 * events reach event processing, where they become property-changed notifications or a calculation
 * request. Assigning a value is handed to the definition, together with this property's owner and
 * contract.
 */
using IProperty = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using System;
using Welletec.Polynom.Engine.Core.Entity.Subscriptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    [DontGenerateBaseType(typeof(ICalculateable))]
    internal class Property : ApiObject, Interfaces.IProperty, ICalculateable
    {
        /// <summary>
        /// Every role getter calls this factory on each read, so the role objects are not cached in
        /// this class.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        public Property(
            IProperty wrapperProperty,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperProperty = wrapperProperty;
            _factory = factory;

            // Without this subscription, changes to the wrapped property never reach
            // OnEventProcessingOverride, and no change notifications are raised.
            MainPropertySubscriber.SubscribeTo(WrapperProperty, new SubscriptionInfo(SubscriptionPriority.High));

            // The object type comes from parsing the class name. Identifier is assigned only if
            // ObjectType has a member named Property; otherwise it is left as the base class set
            // it.
            if (Enum.TryParse(nameof(Property), out ObjectType type))
                Identifier = new ApiObjectIdentifier(type, WrapperProperty.ObjectId);
        }

        #region members
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IPropertyOwner Owner
        {
            // Because of the "as" cast, the result is null if the factory's object does not
            // implement the interface. The other role getters behave the same way.
            get => _factory.Create(WrapperProperty.Owner) as IPropertyOwner;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string DisplayName
        {
            get => WrapperProperty.DisplayName;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public IContract Contract
        {
            get => _factory.Create(WrapperProperty.Contract) as IContract;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public IPropertyDefinition Definition
        {
            get => _factory.Create(WrapperProperty.Definition) as IPropertyDefinition;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public ILinkedPropertyInfo LinkedPropertyInfo
        {
            get => _factory.Create(WrapperProperty.LinkedPropertyInfo) as ILinkedPropertyInfo;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public IPropertyValue Value
        {
            get => _factory.Create(WrapperProperty.Value) as IPropertyValue;
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsOwn
        {
            get => WrapperProperty.IsOwn;
        }

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsLinked
        {
            get => WrapperProperty.IsLinked;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public IContractPropertySource ContractPropertySource
        {
            get => _factory.Create(WrapperProperty.ContractPropertySource) as IContractPropertySource;
        }

        [MetaMemberType(MemberTypes.RoleDefault)]
        public IPropertyQualifier Qualifier
        {
            get => _factory.Create(WrapperProperty.Qualifier) as IPropertyQualifier;
        }

        [MetaMemberType(MemberTypes.Role)]
        public IEvaluationPropertyInfo EvaluationPropertyInfo
        {
            get => _factory.Create(WrapperProperty.EvaluationPropertyInfo) as IEvaluationPropertyInfo;
        }
        #endregion

        /// <summary>
        /// This is the single source that every member of this class reads from.
        /// </summary>
        public IProperty WrapperProperty { get; }

        public override bool WrapperWriteAccess => WrapperProperty.WriteAccess;

        /// <summary>
        /// The Id comes from the qualifier, not from the ObjectId that the constructor uses for
        /// Identifier.
        /// </summary>
        public Guid Id => WrapperProperty.Qualifier.Id;

        #region operations
        /// <summary>
        /// Reading Definition, Owner and Contract each calls the factory again.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IPropertyValue AssignPropertyValue(IPropertyValueData data)
            => Definition.AssignPropertyValue(Owner, Contract, data);
        #endregion

        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            base.OnEventProcessingOverride(publisher, @event);
            // A rights change raises a WriteAccess notification, and then still goes through the
            // branch below.
            if (@event is RightChangedEvent)
                OnPropertyChanged(nameof(WriteAccess));

            // Owner property events are turned into notifications, one per changed field. Any
            // other event, including a rights change, emits NeedCalculateEvent unless the wrapped
            // property is set to ignore events.
            if (@event is OwnerPropertyEvent owner)
                EmitPropertyEvents(owner.Difference);
            else if (!WrapperProperty.IgnoreEvents)
                EmitEvent(new NeedCalculateEvent());
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public void EmitPropertyEvents(PropertyValueDifference difference)
        {
            if (difference.HasFlag(PropertyValueDifference.DisplayName))
                OnPropertyChanged(nameof(DisplayName));
            if (difference.HasFlag(PropertyValueDifference.Definition))
                OnPropertyChanged(nameof(Definition));
            // If the Owner flag, the Value flag or both are set, exactly one Value notification is
            // raised. For example, a difference of Owner|Value gives a single Value notification.
            if (difference.HasFlag(PropertyValueDifference.Owner) ||
                difference.HasFlag(PropertyValueDifference.Value))
                OnPropertyChanged(nameof(Value));
            if (difference.HasFlag(PropertyValueDifference.WriteAccess))
                OnPropertyChanged(nameof(WriteAccess));
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void Evaluate()
        {
            // Only conceptual properties have a formula to evaluate, so for any other kind this
            // method does nothing.
            if (WrapperProperty is not IConceptualProperty cProperty) return;
            Registry.PropertyOwnerBehavior.EvaluateFormula(cProperty);
        }

        [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
        public void Calculate()
        {
            // Unlike Evaluate, this does not check the property kind and does not go through the
            // registry; it calls the wrapped property's own Evaluate directly.
            WrapperProperty.Evaluate();
        }

    }
}
