/*
 * Adapts a wrapped table property definition column from the Properties layer to the
 * ITablePropertyDefinitionColumn contract. Most members forward to the wrapped object or expose it
 * under other interface views, while the owning table definition is turned into a contract object
 * through the factory. The constructor stores the wrapped object, subscribes to it and, if
 * present, to its default value property, and then assigns an identifier. The uniqueness flag can
 * be changed by direct assignment or through async operations built by the registry.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PropertyInterfaces = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TablePropertyDefinitionColumn : ContractPropertySource, ITablePropertyDefinitionColumn
    {
        /// <summary>
        /// Kept separately from the base so that TablePropertyDefinition can turn the wrapped table
        /// definition into a contract object.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsUniqueInTable { get => WrapperTablePropertyDefinitionColumn.IsUniqueInTable; set => WrapperTablePropertyDefinitionColumn.IsUniqueInTable = value; }

        [MetaMemberType(MemberTypes.Role)]
        public ITablePropertyDefinition TablePropertyDefinition => _factory.Create(WrapperTablePropertyDefinitionColumn.TablePropertyDefinition) as ITablePropertyDefinition;

        public PropertyInterfaces.ITablePropertyDefinitionColumn WrapperTablePropertyDefinitionColumn { get; }

        /// <summary>
        /// All of these views return the same wrapped instance, each typed as the interface that a
        /// base class or contract expects.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource WrapperContractPropertySource => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Properties.Extensions.Model.Ownership.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaTargetQualifier WrapperFormulaTargetQualifier => WrapperTablePropertyDefinitionColumn;

        public Polynom.Wrapper.Properties.Extensions.Model.Search.ISearchConditionTargetQualifier WrapperSearchConditionTargetQualifier => WrapperTablePropertyDefinitionColumn;

        /// <summary>
        /// The wrapped storage type is converted to the contract enum by the ToObjectStorageType
        /// extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperTablePropertyDefinitionColumn.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperTablePropertyDefinitionColumn.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // A null wrapped object counts as not alive instead of throwing.
            return WrapperTablePropertyDefinitionColumn?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base members are signed first, then the wrapped object's own derived members.
            base.WrapperSignAllDerived();

            WrapperTablePropertyDefinitionColumn?.SignAllDerived();
        }

        public TablePropertyDefinitionColumn(
            PropertyInterfaces.ITablePropertyDefinitionColumn wrapperTablePropertyDefinitionColumn,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperTablePropertyDefinitionColumn, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // The same object was already passed to the base constructor, and the subscriptions
            // below need this typed reference.
            WrapperTablePropertyDefinitionColumn = wrapperTablePropertyDefinitionColumn;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(
                WrapperTablePropertyDefinitionColumn,
                new Polynom.Common.Subscriptions.SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Normal),
                Polynom.Common.Subscriptions.SubscriptionMode.Named);

            // Only subscribed when a default value property exists, so SubscribeTo never receives
            // null.
            if (WrapperTablePropertyDefinitionColumn.DefaultPropertyValueProperty != null)
            {
                MainPropertySubscriber.SubscribeTo(
                    WrapperTablePropertyDefinitionColumn.DefaultPropertyValueProperty,
                    new Polynom.Common.Subscriptions.SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Normal),
                    Polynom.Common.Subscriptions.SubscriptionMode.Named);
            }

            // If ObjectType has no member with this name, TryParse fails and the constructor
            // leaves Identifier unassigned.
            if (Enum.TryParse("TablePropertyDefinitionColumn", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTablePropertyDefinitionColumn.ObjectId);
            }
        }

        public IAsyncOperation SetIsUniqueInTableAsync()
        {
            // The registry builds the operation and is given this wrapper as its target. Calling
            // this method does not change the flag by itself.
            return Registry.AsyncOperationRegistry.CreateSetIsUniqueInTablePropertyAsyncOperation(this);
        }

        public IAsyncOperation ResetIsUniqueInTableAsync()
        {
            // Counterpart of SetIsUniqueInTableAsync; the registry builds the reset operation for
            // this column.
            return Registry.AsyncOperationRegistry.CreateResetIsUniqueInTablePropertyAsyncOperation(this);
        }
    }
}
