using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.String;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Values.String;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using IEnumWithDescriptionPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumWithDescriptionPropertyDefinition;
using IEnumWithDescriptionItem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEnumWithDescriptionItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Описывает свойство, значения которого представляют перечислимый тип по выбору пользователя
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class EnumWithDescriptionPropertyDefinition : RowPropertyDefinition, IEnumWithDescriptionPropertyDefinition
    {
        /// <summary>
        /// Текущая фабрика
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Created on first access to Items and then reused, so every caller shares one collection
        /// member and its subscription.
        /// </summary>
        private ICollectionWrappingMember<IEnumWithDescriptionItem> _itemsMember;

        /// <summary>
        /// Проверить наличие элемента
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>
        /// True/False 
        /// </returns>
        public abstract bool Contains(object value);

        /// <summary>
        /// Проверить наличие элемента с заданным описанием
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="description">Описание</param>
        /// <returns>
        /// True/False
        /// </returns>
        public abstract bool Contains(object value, string description);

        /// <summary>
        /// Добавить элемент
        /// </summary>
        public abstract IEnumWithDescriptionItem AddItem(object value, string description = null);

        /// <summary>
        /// Удалить элемент
        /// </summary>
        public abstract bool RemoveItem(object value);

        /// <summary>
        /// Создает структуру данных значения по элементу
        /// </summary>
        public abstract IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem value);

        /// <summary>
        /// Присваивает значение свойству по элементу
        /// </summary>
        public Interfaces.IEnumWithDescriptionPropertyValue AssignEnumWithDescriptionPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, IEnumWithDescriptionItem value) => AssignEnumWithDescriptionPropertyValue(owner, contract, CreateEnumWithDescriptionPropertyValueData(value));

        /// <summary>
        /// Присваивает значение свойству по элементу; IWideOperation не даёт способа отложить присваивание, поэтому оно выполняется сразу
        /// </summary>
        public void AssignEnumWithDescriptionPropertyValue(IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, IEnumWithDescriptionItem value) => AssignEnumWithDescriptionPropertyValue(owner, contract, value);

        /// <summary>
        /// Присваивает значение свойству по структуре данных
        /// </summary>
        public Interfaces.IEnumWithDescriptionPropertyValue AssignEnumWithDescriptionPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, IEnumWithDescriptionPropertyValueData data) => (Interfaces.IEnumWithDescriptionPropertyValue)AssignPropertyValue(owner, contract, data);

        /// <summary>
        /// Создает 
        /// </summary>        
        public EnumWithDescriptionPropertyDefinition(
            Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition wrapperEnumWithDescriptionPropertyDefinition,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperEnumWithDescriptionPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Set before the base-dependent steps below, which read the wrapper through this
            // property rather than through the constructor argument.
            WrapperEnumWithDescriptionPropertyDefinition = wrapperEnumWithDescriptionPropertyDefinition;
            _factory = factory;

            // Keeps this definition in step with its wrapped definition, so that name, code or
            // description changes made elsewhere are raised on the API object.
            MainPropertySubscriber.SubscribeTo(WrapperEnumWithDescriptionPropertyDefinition);
            // The ObjectType member must carry exactly this class name; if parsing fails, the
            // constructor still succeeds but Identifier stays unassigned.
            if (Enum.TryParse(nameof(EnumWithDescriptionPropertyDefinition), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEnumWithDescriptionPropertyDefinition.ObjectId);
        }

        #region not generated api
        /// <summary>
        /// The collection member is built lazily with ??=, so the factory call runs once per
        /// definition. Items of the wrapped collection are exposed as API items, and the member is
        /// tied to this owner under the name "Items". That name is what change notifications for
        /// the collection carry, so renaming the property changes it too.
        /// </summary>
        public IModelCollection<IEnumWithDescriptionItem> Items => (_itemsMember ??= _factory.CreateCollectionMember<
                                     Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem,
                                     IEnumWithDescriptionItem>(
                                     WrapperEnumWithDescriptionPropertyDefinition.Items,
                                     this,
                                     nameof(Items))).Collection;

        #endregion
        #region properties and fields

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition
            WrapperEnumWithDescriptionPropertyDefinition { get; }

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition
            WrapperRowPropertyDefinition => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition
            WrapperPropertyDefinition => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.IDeleteable
            WrapperDeleteableApiObject => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject
            WrapperCodeableApiObject => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject
            WrapperAbsoluteCodeableApiObject => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember
            WrapperBaseGroupMember => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier
            WrapperPropertyQualifier => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId
            WrapperAbleToHaveId => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName
            WrapperAbleToHaveChangeableName => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName
            WrapperAbleToHaveName => WrapperEnumWithDescriptionPropertyDefinition;

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription
            WrapperAbleToHaveDescription => WrapperEnumWithDescriptionPropertyDefinition;

        #endregion
        #region not implemented

        /// <summary>
        /// Возвращает тип хранения, которое соответствует определённому объекту.
        /// </summary>        
        public override ObjectStorageType WrapperStorageType => WrapperEnumWithDescriptionPropertyDefinition.StorageType.ToObjectStorageType();

        /// <summary>
        /// Возвращает истину, если доступно изменение объекта <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable" />.
        /// </summary>        
        public override bool WrapperWriteAccess => WrapperEnumWithDescriptionPropertyDefinition.WriteAccess;

        /// <summary>
        /// Возвращает истину, если живой объект <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie" />.
        /// </summary>        
        public override bool WrapperIsAlive()
        {
            // A wrapped definition that is not IAbleToDie counts as not alive, so callers treat it
            // as gone instead of getting an exception.
            return (WrapperEnumWithDescriptionPropertyDefinition as Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
        }

        /// <summary>
        /// Подписывает на все дочерние объекты.
        /// </summary>        
        public override void WrapperSignAllDerived()
        {
            // Order matters: the base subscriptions come first, then the wrapped definition signs
            // its own derived objects when it is an IModelObject.
            base.WrapperSignAllDerived();
            (WrapperEnumWithDescriptionPropertyDefinition as Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }

        #endregion
    }
}
