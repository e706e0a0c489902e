/*
 * Abstract base for property values that hold a byte array, wrapping a raw property value from the
 * properties model. Value, ToBytes, equality, liveness, storage type and write access delegate to
 * the wrapped object. Size comes from the wrapped object only when it also implements IRawValue,
 * and IsEmpty and IsNull are derived from Size and Value. The constructor follows the same steps
 * as the other wrappers: store, subscribe, then set the identifier from the class name.
 */
using System;
using Welletec.Polynom.Common.Dates;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.Raw;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Event;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.AccessControl;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Visibility;
using Welletec.Polynom.Wrapper.Security;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.RecycleBin;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class RawPropertyValue : PropertyValue, IRawPropertyValue, IEquatable<RawPropertyValue>
    {
        private readonly IFullMdmFactory _factory;
        #region constructors

        #endregion

        public RawPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.IRawPropertyValue wrapperRawPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperRawPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
          WrapperRawPropertyValue = wrapperRawPropertyValue;
          _factory = factory;
          MainPropertySubscriber.SubscribeTo(WrapperRawPropertyValue);
          // Identifier is set only when ObjectType has a member named "RawPropertyValue";
          // otherwise the value from the base constructor stays.
          if (Enum.TryParse(nameof(RawPropertyValue), out ObjectType objectType))
          {
          Identifier = new ApiObjectIdentifier(objectType, WrapperRawPropertyValue.ObjectId);
          }
        }

        #region instance Properties
        public byte[] Value => WrapperRawPropertyValue.Value;

        [MetaMemberType(MemberTypes.Attribute)]
        public int Size
        {
            get
            {
                // WrapperPropertyValue is the same object as WrapperRawPropertyValue, so this only
                // tests whether that object also implements IRawValue. If it does not, the result
                // is 0 whatever Value holds.
                if (WrapperPropertyValue is IRawValue rawValue)
                {
                    return rawValue.Size;
                }

                return 0;
            }
        }

        /// <summary>
        /// Depends only on Size, so it is true whenever Size is 0. That includes a null Value and a
        /// wrapped object that does not implement IRawValue.
        /// </summary>
        public bool IsEmpty => Size == 0;

        /// <summary>
        /// Tests the array reference, not Size, so a non-null zero-length array gives IsNull false
        /// but IsEmpty true.
        /// </summary>
        public override bool IsNull => Value == null;

        #endregion

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.IRawPropertyValue WrapperRawPropertyValue { get; }
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperRawPropertyValue;
        public override ObjectStorageType WrapperStorageType => WrapperRawPropertyValue.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperRawPropertyValue.WriteAccess;

        #region instance Methods

        /// <summary>
        /// Equality is decided by the wrapped object's Equals. A null other is passed on to it as
        /// null.
        /// </summary>
        public bool Equals(RawPropertyValue other)
        {
            return WrapperRawPropertyValue.Equals(other?.WrapperRawPropertyValue);
        }

        public override byte[] ToBytes()
        {
            return WrapperRawPropertyValue.ToBytes();
        }

        /// <summary>
        /// Nothing is held here to release: the bytes belong to the wrapped value.
        /// </summary>
        public void Dispose()
        {
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapped object counts as not alive instead of throwing.
            return WrapperRawPropertyValue?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class signs first, then the wrapped raw value.
            base.WrapperSignAllDerived();
            WrapperRawPropertyValue?.SignAllDerived();
        }


        #endregion
    }
}
