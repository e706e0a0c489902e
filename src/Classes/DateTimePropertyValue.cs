/*
 * Exposes a date-time property value to the API layer, reading its value and use-time flag from
 * the wrapped model value. The constructor passes the wrapped value to the base, then subscribes
 * to it with last priority and sets the identifier for this type. Equality, byte conversion,
 * storage, liveness and derived signing are all delegated to the wrapped value. ToValueData asks
 * the registry factory for a wrapper of the wrapped value and returns it as value data.
 */
using System;
using Welletec.Polynom.StorageService;
using Welletec.Polynom.StorageService.Common;
using Welletec.Polynom.StorageService.Core;
using Welletec.Polynom.StorageService.Tools;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using ApiObject = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using IDateTimePropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.IDateTimePropertyValue;
using IPropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue;
using PropertyValue = Welletec.Polynom.Wrapper.FullMdm.Classes.PropertyValue;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Voc;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Заготовка обертки интерфейса "<see cref="IDateTimePropertyValue"/>".
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class DateTimePropertyValue : PropertyValue, Interfaces.IDateTimePropertyValue
    {
        public DateTimePropertyValue(IDateTimePropertyValue wrapperDateTimePropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperDateTimePropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperDateTimePropertyValue = wrapperDateTimePropertyValue;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperDateTimePropertyValue, new SubscriptionInfo(SubscriptionPriority.Last));
            // TryParse does not throw; if ObjectType has no such name, the identifier is not
            // assigned here.
            if (Enum.TryParse("DateTimePropertyValue", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperDateTimePropertyValue.ObjectId);
            }
        }
        
        /// <summary>
        /// Read-only: the date-time comes from the wrapped value, and this wrapper exposes no way
        /// to change it.
        /// </summary>
        public DateTime Value
        {
            get
            {
                return WrapperDateTimePropertyValue.Value;
            }
        }
        
        /// <summary>
        /// When false, the value stands for a date alone; the definition derives this flag from
        /// whether the time of day is zero when it reads a raw value.
        /// </summary>
        public bool UseTime
        {
            get
            {
                return WrapperDateTimePropertyValue.UseTime;
            }
        }
        
        #region Base
        public IDateTimePropertyValue WrapperDateTimePropertyValue { get; }
        /// <summary>
        /// Same object as WrapperDateTimePropertyValue, typed as the general property value
        /// interface.
        /// </summary>
        public IPropertyValue WrapperPropertyValue
        {
            get
            {
                return WrapperDateTimePropertyValue;
            }
        }
        #endregion//Base
        #region IStoreable implementation.
        /// <summary>
        /// Converted with ToObjectStorageType from the wrapped value's storage type on every read.
        /// </summary>
        public override ObjectStorageType WrapperStorageType
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDateTimePropertyValue).StorageType.ToObjectStorageType();
            }
        }

        public override bool WrapperWriteAccess
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDateTimePropertyValue).WriteAccess;
            }
        }
        #endregion
     
        /// <summary>
        /// Сравнить на равенство.
        /// </summary>
        ///
        /// <param name="other">
        /// Другой объект.
        /// </param>
        ///
        /// <returns>
        /// Истина, если объекты равны, иначе ложь.
        /// </returns>
        public bool Equals(DateTimePropertyValue other)
        {
            // Two wrappers are equal when their wrapped values compare equal; a null other passes
            // null to the wrapped value's Equals.
            return WrapperDateTimePropertyValue.Equals(other?.WrapperDateTimePropertyValue);
        }

        /// <summary>
        /// Преобразовать в массив байтов.
        /// </summary>
        public override byte[] ToBytes()
        {
            // The bytes come from the wrapped value through an explicit IAbstractValue cast, which
            // throws if that interface is not implemented.
            return ((Welletec.Polynom.Common.Values.IAbstractValue)WrapperDateTimePropertyValue).ToBytes();
        }

        #region IAbleToDie implementation.
        /// <summary>
        /// The explicit cast throws if IAbleToDie is not implemented; a null wrapped value yields
        /// false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperDateTimePropertyValue)?.IsAlive ?? false;
        }
        #endregion//IAbleToDie implementation

        #region IModelObject implementation 
        /// <summary>
        /// The base step runs before the wrapped value signs its derived members; a null wrapped
        /// value skips the second step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperDateTimePropertyValue)?.SignAllDerived();
        }
        #endregion//IModelObject implementation

        #region Field declarations 
        private readonly IFullMdmFactory _factory;
        #endregion//Field declarations

        /// <summary>
        /// Because of the as cast, this returns null instead of throwing when the factory gives
        /// back an object that is not a DateTimePropertyValue.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperDateTimePropertyValue) as DateTimePropertyValue;
    }
}
