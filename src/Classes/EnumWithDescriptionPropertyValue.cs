/*
 * Exposes an underlying enum-with-description property value through the FullMdm interfaces. The
 * constructor keeps the wrapped value, subscribes the main property subscriber to it and, when
 * possible, builds an identifier from it. Reads of the item, bytes, storage type, write access and
 * liveness all go straight to the wrapped object, often through casts to other value interfaces.
 * IsNull is always false for this type, and value data is produced by asking the registry factory
 * for an object built from the wrapped value.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Values.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using IEnumWithDescriptionPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumWithDescriptionPropertyValue;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Описывает значение свойства, которое представляет перечислимый тип по выбору пользователя
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class EnumWithDescriptionPropertyValue : PropertyValue, IEnumWithDescriptionPropertyValue
    {
        /// <summary>
        /// Текущая фабрика
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает 
        /// </summary>        
        public EnumWithDescriptionPropertyValue(
            Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue wrapperEnumWithDescriptionPropertyValue,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperEnumWithDescriptionPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // This must be assigned first, because the subscription and the identifier below both
            // read it.
            WrapperEnumWithDescriptionPropertyValue = wrapperEnumWithDescriptionPropertyValue;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperEnumWithDescriptionPropertyValue);
            // The class name is parsed as an ObjectType member; if there is no such member,
            // Identifier is not assigned here.
            if (Enum.TryParse(nameof(EnumWithDescriptionPropertyValue), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumWithDescriptionPropertyValue.ObjectId);
        }

        #region properties and fields

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue
            WrapperEnumWithDescriptionPropertyValue { get; }

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue
            WrapperPropertyValue => WrapperEnumWithDescriptionPropertyValue;

        /// <summary>
        /// Элемент значения, прочитанный из лежащего в основе значения.
        /// </summary>
        public Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Item => ((Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue)WrapperEnumWithDescriptionPropertyValue).Item;

        /// <summary>
        /// The explicit implementation returns the same Item, so this object can also be read as
        /// value data.
        /// </summary>
        Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem IEnumWithDescriptionPropertyValueData.Value => Item;

        #endregion
        #region not implemented

        /// <summary>
        /// Возвращает тип хранения, которое соответствует определённому объекту.
        /// </summary>        
        public override ObjectStorageType WrapperStorageType => WrapperEnumWithDescriptionPropertyValue.StorageType.ToObjectStorageType();

        /// <summary>
        /// Возвращает истину, если доступно изменение объекта <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable" />.
        /// </summary>        
        public override bool WrapperWriteAccess => WrapperEnumWithDescriptionPropertyValue.WriteAccess;

        /// <summary>
        /// Возвращает истину, если живой объект <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie" />.
        /// </summary>        
        public override bool WrapperIsAlive()
        {
            // When the wrapped object does not implement IAbleToDie, the cast yields null and the
            // value is reported as not alive.
            return (WrapperEnumWithDescriptionPropertyValue as Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
        }

        /// <summary>
        /// Подписывает на все дочерние объекты.
        /// </summary>        
        public override void WrapperSignAllDerived()
        {
            // The base signing runs first, then the wrapped object's own; a wrapped object that is
            // not an IModelObject is skipped.
            base.WrapperSignAllDerived();
            (WrapperEnumWithDescriptionPropertyValue as Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }

        /// <summary>
        /// Значение сохранено
        /// </summary>
        public override bool IsNull => false;

        #endregion

        /// <summary>
        /// Bytes come from the wrapped value cast to IAbstractValue, and a wrapped object of
        /// another type makes the cast throw.
        /// </summary>
        public override byte[] ToBytes() => ((Welletec.Polynom.Common.Values.IAbstractValue)WrapperEnumWithDescriptionPropertyValue).ToBytes();

        /// <summary>
        /// The 'as' cast yields null if the factory returns anything other than an
        /// EnumWithDescriptionPropertyValue.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperEnumWithDescriptionPropertyValue) as EnumWithDescriptionPropertyValue;
    }
}
