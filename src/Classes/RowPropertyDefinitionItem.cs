/*
 * Abstract API wrapper for one item of a row property definition, exposing its position and id
 * straight from the wrapped model item. The constructor subscribes to the item and builds its
 * identifier. Storage type, write access, liveness, signing and deletion are forwarded to the same
 * wrapped item.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using IRowPropertyDefinitionItemModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem;
    using IDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;
    using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;

    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    internal abstract class RowPropertyDefinitionItem : ApiObject, IRowPropertyDefinitionItem
    {
        private readonly IFullMdmFactory _factory;

        public RowPropertyDefinitionItem(IRowPropertyDefinitionItemModel wrapperRowPropertyDefinitionItem, 
                                      IFullMdmFactory factory, 
                                      IFullMdmRegistry registry,
                                      ISubscriptionsManager subscriptionsManager,
                                      IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
        {
            this.WrapperRowPropertyDefinitionItem = wrapperRowPropertyDefinitionItem;
            this._factory = factory;
            this.MainPropertySubscriber.SubscribeTo(this.WrapperRowPropertyDefinitionItem);

            // The identifier is set only when the literal parses to an ObjectType member.
            if (Enum.TryParse("RowPropertyDefinitionItem", out ObjectType objectType))
                this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperRowPropertyDefinitionItem.ObjectId);
        }

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public int Position
        {
            // Position is a plain pass-through in both directions. There is no equality check and
            // no event-log call, unlike the logged setters elsewhere in the wrapper, so every
            // assignment reaches the wrapped item.
            get => this.WrapperRowPropertyDefinitionItem.Position;
            set => this.WrapperRowPropertyDefinitionItem.Position = value;
        }

        public Guid Id => this.WrapperRowPropertyDefinitionItem.Id;

        public IRowPropertyDefinitionItemModel WrapperRowPropertyDefinitionItem { get; }

        public IDeleteable WrapperDeleteableApiObject => this.WrapperRowPropertyDefinitionItem;

        public IAbleToHaveId WrapperAbleToHaveId => this.WrapperRowPropertyDefinitionItem;

        public override ObjectStorageType WrapperStorageType => this.WrapperRowPropertyDefinitionItem.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => this.WrapperRowPropertyDefinitionItem.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // False when no wrapped item is held.
            return this.WrapperRowPropertyDefinitionItem?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            this.WrapperRowPropertyDefinitionItem?.SignAllDerived();
        }

        public virtual void Delete()
        {
            // Deletion goes straight to the wrapped item without any logger. Because the method is
            // virtual, subclasses can replace it.
            this.WrapperRowPropertyDefinitionItem.Delete();
        }
    }
}
