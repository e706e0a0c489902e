/*
 * Abstract API wrapper for a row property definition from the properties model, layered on
 * PropertyDefinition. The same wrapped definition is passed to the base and also kept here. It
 * exposes the definition's items as a lazily built collection. Every Wrapper property returns that
 * one definition typed as each interface it implements. Storage type, write access, liveness and
 * derived-value signing are all read from or forwarded to the wrapped definition.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using IRowPropertyDefinitionModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition;
    using IRowPropertyDefinitionItemModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem;
    using IPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
    using IPropertyQualifier = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;
    using IDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;
    using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
    using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
    using IAbsoluteCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
    using IBaseGroupMember = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
    using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
    using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
    using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;

    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    internal abstract class RowPropertyDefinition : PropertyDefinition, IRowPropertyDefinition
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Holds nothing until Items is first read; after that the same member is reused.
        /// </summary>
        private ICollectionWrappingMember<IRowPropertyDefinitionItem> _itemsMember;

        /// <summary>
        /// The subscription below runs only after the base constructor has finished with the same
        /// wrapped definition.
        /// </summary>
        public RowPropertyDefinition(IRowPropertyDefinitionModel wrapperRowPropertyDefinition, 
                                      IFullMdmFactory factory, 
                                      IFullMdmRegistry registry,
                                      ISubscriptionsManager subscriptionsManager,
                                      IObjectIdMapper objectIdMapper)
        : base(wrapperRowPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            this.WrapperRowPropertyDefinition = wrapperRowPropertyDefinition;
            this._factory = factory;
            this.MainPropertySubscriber.SubscribeTo(this.WrapperRowPropertyDefinition);

            // A failed parse means this constructor assigns no Identifier.
            if (Enum.TryParse("RowPropertyDefinition", out ObjectType objectType))
                this.Identifier = new ApiObjectIdentifier(objectType, this.WrapperRowPropertyDefinition.ObjectId);
        }

        public IModelCollection<IRowPropertyDefinitionItem> Items
        {
            // The factory receives the model's item collection, this definition and the property
            // name, and its member object supplies the collection.
            get { return (this._itemsMember ??= this._factory.CreateCollectionMember<IRowPropertyDefinitionItemModel, IRowPropertyDefinitionItem>(this.WrapperRowPropertyDefinition.Items, this, nameof(Items))).Collection; }
        }

        public IRowPropertyDefinitionModel WrapperRowPropertyDefinition { get; }

        /// <summary>
        /// This and the following Wrapper properties return the same wrapped definition, each typed
        /// as one interface it implements.
        /// </summary>
        public IPropertyDefinition WrapperPropertyDefinition => this.WrapperRowPropertyDefinition;

        public IDeleteable WrapperDeleteableApiObject => this.WrapperRowPropertyDefinition;

        public ICodeableApiObject WrapperCodeableApiObject => this.WrapperRowPropertyDefinition;

        public IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => this.WrapperRowPropertyDefinition;

        public IBaseGroupMember WrapperBaseGroupMember => this.WrapperRowPropertyDefinition;

        public IPropertyQualifier WrapperPropertyQualifier => this.WrapperRowPropertyDefinition;

        public IAbleToHaveId WrapperAbleToHaveId => this.WrapperRowPropertyDefinition;

        public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => this.WrapperRowPropertyDefinition;

        public IAbleToHaveName WrapperAbleToHaveName => this.WrapperRowPropertyDefinition;

        public IAbleToHaveDescription WrapperAbleToHaveDescription => this.WrapperRowPropertyDefinition;

        /// <summary>
        /// Storage type is converted on each read through the ToObjectStorageType extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => this.WrapperRowPropertyDefinition.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => this.WrapperRowPropertyDefinition.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // Returns false instead of throwing when no wrapped definition is held.
            return this.WrapperRowPropertyDefinition?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the wrapped definition's own signing. The wrapped call is
            // skipped when it is null.
            base.WrapperSignAllDerived();
            this.WrapperRowPropertyDefinition?.SignAllDerived();
        }
    }
}
