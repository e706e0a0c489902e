using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Описывает элемент перечислимого типа
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EnumWithDescriptionItem : RowPropertyDefinitionItem, IEnumWithDescriptionItem
    {
        /// <summary>
        /// Текущая фабрика
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает 
        /// </summary>        
        public EnumWithDescriptionItem(
            Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem wrapperEnumWithDescriptionItem,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperEnumWithDescriptionItem, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // The wrapper is stored before subscribing, because the subscription and the
            // identifier below both read it through this property.
            WrapperEnumWithDescriptionItem = wrapperEnumWithDescriptionItem;
            _factory = factory;

            // Subscribing here makes changes on the wrapped item reach subscribers of this API
            // object; without it edits made below the adapter would go unnoticed.
            MainPropertySubscriber.SubscribeTo(WrapperEnumWithDescriptionItem);
            // The object type is found by parsing this class's name, so renaming the class without
            // a matching ObjectType member silently leaves Identifier unset instead of failing.
            if (Enum.TryParse(nameof(EnumWithDescriptionItem), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumWithDescriptionItem.ObjectId);
        }

        #region properties and fields

        /// <summary>
        /// Описание
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Description
        {
            // No copy is held; reads and writes go straight to the wrapped item, so the value is
            // always the current one.
            get { return WrapperEnumWithDescriptionItem.Description; }
            set { WrapperEnumWithDescriptionItem.Description = value; }
        }

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem
            WrapperEnumWithDescriptionItem { get; }

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem
            WrapperRowPropertyDefinitionItem => WrapperEnumWithDescriptionItem;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.IDeleteable
            WrapperDeleteableApiObject => WrapperEnumWithDescriptionItem;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId
            WrapperAbleToHaveId => WrapperEnumWithDescriptionItem;

        #endregion
        #region not implemented

        /// <summary>
        /// Возвращает тип хранения, которое соответствует определённому объекту.
        /// </summary>        
        public override ObjectStorageType WrapperStorageType => WrapperEnumWithDescriptionItem.StorageType.ToObjectStorageType();

        /// <summary>
        /// Возвращает истину, если доступно изменение объекта <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable" />.
        /// </summary>        
        public override bool WrapperWriteAccess => WrapperEnumWithDescriptionItem.WriteAccess;

        /// <summary>
        /// Возвращает истину, если живой объект <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie" />.
        /// </summary>        
        public override bool WrapperIsAlive()
        {
            // An item that does not implement IAbleToDie is reported as dead rather than throwing.
            return (WrapperEnumWithDescriptionItem as Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
        }

        /// <summary>
        /// Подписывает на все дочерние объекты.
        /// </summary>        
        public override void WrapperSignAllDerived()
        {
            // The base class subscribes its own derived objects first; the wrapped item is then
            // asked to do the same, and this step is skipped when it is not an IModelObject.
            base.WrapperSignAllDerived();
            (WrapperEnumWithDescriptionItem as Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }

        #endregion
    }
}
