/*
 * Forms the abstract base for API property values over an owner-model property value. Derived
 * classes supply ToValueData and ToBytes. Equality and ordering come in several kinds. Equality
 * with another property value goes to the wrapped objects. Equality with value data compares Hash
 * and Signature. Sameness compares proxies, and ordering is delegated to the derived value data.
 * One constructor finds the identifier by type name; the other takes it ready-made. Both subscribe
 * MainPropertySubscriber to the wrapped value. Type maps the definition's type enum value for
 * value onto the API enum.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyValuesExtensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SecondaryConversions;
using Ownership = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract partial class PropertyValue : ApiObject, IPropertyValue
    {
        private readonly IFullMdmFactory _factory;

        public abstract IPropertyValueData ToValueData();

        public abstract byte[] ToBytes();
        
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperPropertyValue.StorageType);
        public override bool WrapperWriteAccess => WrapperPropertyValue.WriteAccess;
        
        /// <summary>
        /// Passes the other object's wrapped value, or null when other is null, to the wrapped
        /// value's own Equals.
        /// </summary>
        public bool Equals(IPropertyValue other) => WrapperPropertyValue.Equals(other?.WrapperPropertyValue);

        /// <summary>
        /// Compared and ordered like its value data: equal by hash and signature, the same by the
        /// values the proxies hold.
        /// </summary>
        public bool Equals(IPropertyValueData other) => other != null && Hash == other.Hash && Signature == other.Signature;

        /// <summary>
        /// The static object.Equals is true when both proxies are null; otherwise it calls the
        /// first proxy's Equals. A null other therefore matches only a null proxy.
        /// </summary>
        public bool SameAs(IPropertyValueData other) => Equals(Proxy, other?.Proxy);

        /// <summary>
        /// ToValueData is called anew on every comparison, and the result is whatever the derived
        /// value data's CompareTo returns.
        /// </summary>
        public int CompareTo(IPropertyValueData other) => ToValueData().CompareTo(other);

        /// <summary>
        /// An argument that is not IPropertyValueData becomes null through 'as'; the outcome then
        /// rests on the value data's CompareTo(null).
        /// </summary>
        public int CompareTo(object obj) => CompareTo(obj as IPropertyValueData);

        public override bool WrapperIsAlive()
        {
            // This is false when the wrapped value is null or no longer alive.
            return WrapperPropertyValue?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            // The base signing runs first, then the wrapped value is signed.
            WrapperPropertyValue?.SignAllDerived();
        }
        
        public PropertyValue(Ownership.IPropertyValue wrapperPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperPropertyValue = wrapperPropertyValue;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperPropertyValue, new SubscriptionInfo(SubscriptionPriority.Api), SubscriptionMode.Default);
            // Identifier is set only if ObjectType contains this exact name.
            if (Enum.TryParse("PropertyValue", out ObjectType objType))
                Identifier = new ApiObjectIdentifier(objType, wrapperPropertyValue.ObjectId);
        }
        /// <summary>
        /// The given identifier goes straight to the base, so no enum lookup happens here.
        /// </summary>
        public PropertyValue(Ownership.IPropertyValue wrapperPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, ApiObjectIdentifier identifier)
            : base(subscriptionsManager, objectIdMapper, registry, identifier)
        {
            WrapperPropertyValue = wrapperPropertyValue;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperPropertyValue, new SubscriptionInfo(SubscriptionPriority.Api), SubscriptionMode.Default);
        }
        #region Properties

        public Ownership.IPropertyValue WrapperPropertyValue { get; }

        public Guid Id => WrapperPropertyValue.Id;

        /// <summary>
        /// Reads the wrapped definition's type on each access and converts it with the switch
        /// below.
        /// </summary>
        public PropertyType Type => ToFullMdmPropertyType(WrapperPropertyValue.Definition.Type);

        /// <summary>
        /// Each listed definition type maps to the API member of the same name, for example Enum to
        /// PropertyType.Enum. Any other value throws ArgumentOutOfRangeException, which names the
        /// parameter and carries the value.
        /// </summary>
        private static PropertyType ToFullMdmPropertyType(PropertyDefinitionType definitionType) =>
            definitionType switch
            {
                PropertyDefinitionType.Binary => PropertyType.Binary,
                PropertyDefinitionType.Boolean => PropertyType.Boolean,
                PropertyDefinitionType.Color => PropertyType.Color,
                PropertyDefinitionType.DateTime => PropertyType.DateTime,
                PropertyDefinitionType.Enum => PropertyType.Enum,
                PropertyDefinitionType.Set => PropertyType.Set,
                PropertyDefinitionType.Image => PropertyType.Image,
                PropertyDefinitionType.Double => PropertyType.Double,
                PropertyDefinitionType.Integer => PropertyType.Integer,
                PropertyDefinitionType.Optic => PropertyType.Optic,
                PropertyDefinitionType.Rtf => PropertyType.Rtf,
                PropertyDefinitionType.String => PropertyType.String,
                PropertyDefinitionType.Guid => PropertyType.Guid,
                PropertyDefinitionType.EnumBool => PropertyType.EnumBool,
                PropertyDefinitionType.EnumDouble => PropertyType.EnumDouble,
                PropertyDefinitionType.EnumInt => PropertyType.EnumInt,
                PropertyDefinitionType.EnumString => PropertyType.EnumString,
                PropertyDefinitionType.Table => PropertyType.Table,
                PropertyDefinitionType.Null => PropertyType.Null,
                _ => throw new ArgumentOutOfRangeException(nameof(definitionType), definitionType, null)
            };

        #endregion Properties

        /// <summary>
        /// This is false here; derived classes may override it.
        /// </summary>
        public virtual bool IsNull => false;

        public IPropertyDefinition Definition => (IPropertyDefinition)_factory.Create(WrapperPropertyValue.Definition);
        /// <summary>
        /// This is not virtual, so it is false for every derived class.
        /// </summary>
        public bool NeedUseProxy => false;

        public int Hash => WrapperPropertyValue.Hash;
        /// <summary>
        /// The signature is recomputed by GetSignature on each read, and Equals with value data
        /// relies on it together with Hash.
        /// </summary>
        public Guid Signature => WrapperPropertyValue.GetSignature();

        /// <summary>
        /// Each read builds a proxy through ToProxy, and SameAs compares these.
        /// </summary>
        public PropertyValueProxy Proxy => WrapperPropertyValue.ToProxy();
    }
}
