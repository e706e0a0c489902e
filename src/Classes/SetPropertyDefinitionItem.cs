/*
 * Wraps a single item of a set-type property definition and exposes it through
 * ISetPropertyDefinitionItem and the row item interfaces it extends. The constructor stores the
 * wrapped item, subscribes the main property subscriber to it at value priority, and sets
 * Identifier only when ObjectType parses this class's name. After that, storage type, write
 * access, liveness and signing of derived values are all read from or passed to the wrapped item
 * on each call. The object is created by the factory that SetPropertyDefinition.AddItem uses.
 */
#pragma warning disable IDE0005
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SetPropertyDefinitionItem : SimpleRowPropertyDefinitionItem, ISetPropertyDefinitionItem
    {
        /// <summary>
        /// Stored from the same factory argument that is handed to the base constructor.
        /// </summary>
        private readonly IFullMdmFactory _factory;
    
        public SetPropertyDefinitionItem(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem wrapperSetPropertyDefinitionItem,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) : base(wrapperSetPropertyDefinitionItem, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperSetPropertyDefinitionItem = wrapperSetPropertyDefinitionItem;
            _factory = factory;
            // The subscription happens before the identifier is set, whether or not the parse
            // below succeeds.
            MainPropertySubscriber.SubscribeTo(WrapperSetPropertyDefinitionItem, new SubscriptionInfo(SubscriptionPriority.Value));

            // The parse is case-sensitive, so Identifier is set only if ObjectType holds a member
            // spelled exactly like this class. Otherwise the value from the base constructor
            // stays.
            if (Enum.TryParse(nameof(SetPropertyDefinitionItem), out ObjectType objType))
            {
                // Pairs the parsed type with the wrapped item's own ObjectId.
                Identifier = new ApiObjectIdentifier(objType, WrapperSetPropertyDefinitionItem.ObjectId);
            }
        }

        #region Extensions Members
        /// <inheritdoc cref="SetPropertyDefinitionItem"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem WrapperSetPropertyDefinitionItem { get; }
    
        #region Implementation of ISimpleRowPropertyDefinitionItem

        /// <inheritdoc cref="ISimpleRowPropertyDefinitionItem"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinitionItem WrapperSimpleRowPropertyDefinitionItem => WrapperSetPropertyDefinitionItem;
    
        #endregion

        #region Implementation of IRowPropertyDefinitionItem

        /// <inheritdoc cref="IRowPropertyDefinitionItem"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperSetPropertyDefinitionItem;
    
        #endregion

        #region Implementation of IDeleteableApiObject

        /// <inheritdoc cref="IDeleteableApiObject"/>
        public IDeleteable WrapperDeleteableApiObject => WrapperSetPropertyDefinitionItem;
    
        #endregion

        #region Implementation of IAbleToHaveId

        /// <inheritdoc cref="IAbleToHaveId"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperSetPropertyDefinitionItem;
    
        #endregion
    
        #endregion
        #region Overrides of ApiObject

        /// <inheritdoc/>
        public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperSetPropertyDefinitionItem).StorageType.ToObjectStorageType();
    

        /// <summary>
        /// Read from the wrapped item on each access and never cached.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSetPropertyDefinitionItem.WriteAccess;


        /// <inheritdoc/>
        public override bool WrapperIsAlive()
        {
            // When the wrapped item does not implement IAbleToDie, the null from the cast makes
            // the result false, so the item counts as not alive.
            return (WrapperSetPropertyDefinitionItem as IAbleToDie)?.IsAlive ?? false;
        }

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base step runs first. The wrapped item then signs its derived values only when
            // it is an IModelObject.
            base.WrapperSignAllDerived();
            (WrapperSetPropertyDefinitionItem as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }
    
        #endregion
    }
}
