/*
 * Wraps a hierarchical table settings object from the properties layer as a full-MDM API object,
 * on top of TableSettings. The constructor stores the wrapped object, subscribes to it at high
 * priority through MainPropertySubscriber and sets Identifier from its ObjectId. IsOverridden and
 * Inherit read and write straight through to the wrapped object. StructureItem and InheritedFrom
 * are built through the factory and come back null when the result is not an
 * IStructureItemWithTableSettings. Liveness is taken from the owning structure item, not from the
 * settings object itself.
 */
#nullable enable
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using MdmProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IHierarchicalTableSettings;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="IHierarchicalTableSettings"/>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class HierarchicalTableSettings : TableSettings, IHierarchicalTableSettings
    {
        /// <summary>
        /// Used on each read of StructureItem and InheritedFrom to turn the wrapped structure items
        /// into API objects; nothing is cached, so every access builds through the factory again.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает экземпляр хранимого класса дополнительных настроек иерархического списка.
        /// </summary>
        public HierarchicalTableSettings(MdmProperties wrapperHierarchicalTableSettings, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperHierarchicalTableSettings, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperHierarchicalTableSettings = wrapperHierarchicalTableSettings;
            _factory = factory;

            // The subscription is made only after WrapperHierarchicalTableSettings is assigned,
            // because it passes that property to the subscriber.
            MainPropertySubscriber.SubscribeTo(WrapperHierarchicalTableSettings, new SubscriptionInfo(SubscriptionPriority.High));

            // nameof yields the member's own name, so parsing it maps back to
            // ObjectType.HierarchicalTableSettings; if parsing failed, this constructor would
            // leave Identifier unset.
            if (Enum.TryParse(nameof(ObjectType.HierarchicalTableSettings), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperHierarchicalTableSettings.ObjectId);
            }
        }

        #region Generated

        /// <inheritdoc cref="MetaInfo.IsOverridden"/>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsOverridden
        {
            get => WrapperHierarchicalTableSettings.IsOverridden;
            set => WrapperHierarchicalTableSettings.IsOverridden = value;
        }

        /// <inheritdoc cref="MetaInfo.Inherit"/>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool Inherit
        {
            get => WrapperHierarchicalTableSettings.Inherit;
            set => WrapperHierarchicalTableSettings.Inherit = value;
        }

        /// <inheritdoc cref="MetaInfo.StructureItem"/>
        [MetaMemberType(MemberTypes.Role)]
        public IStructureItemWithTableSettings? StructureItem => _factory.Create(WrapperHierarchicalTableSettings.StructureItem) as IStructureItemWithTableSettings;

        /// <inheritdoc cref="MetaInfo.InheritedFrom"/>
        [MetaMemberType(MemberTypes.Role)]
        public IStructureItemWithTableSettings? InheritedFrom => _factory.Create(WrapperHierarchicalTableSettings.InheritedFrom) as IStructureItemWithTableSettings;

        /// <inheritdoc/>
        public new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableSettingsBase WrapperTableSettings => WrapperHierarchicalTableSettings;

        /// <inheritdoc/>
        public override bool WrapperWriteAccess => ((IStoreable)WrapperHierarchicalTableSettings).WriteAccess;

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base part is signed first and the wrapped hierarchical settings second; the
            // null-conditional call skips the second step when there is no wrapped object.
            base.WrapperSignAllDerived();
            WrapperHierarchicalTableSettings?.SignAllDerived();
        }

        /// <inheritdoc/>
        public MdmProperties WrapperHierarchicalTableSettings { get; }

        /// <inheritdoc/>
        public override bool WrapperIsAlive() => (WrapperHierarchicalTableSettings?.StructureItem?.IsAlive).GetValueOrDefault();
        #endregion
    }
}
