/*
 * Links the API bool enumeration property value to its wrapped model value for storage type, write
 * access, equality, liveness and signing, each passing through to the wrapped object.
 */
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Common.Serializers;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.EnumWithDescription.Bool;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class EnumBoolPropertyValue
    : EnumWithDescriptionPropertyValue, IEquatable<EnumBoolPropertyValue>
{
    /// <summary>
    /// Set only in the constructor; every member below reads it.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue WrapperEnumBoolPropertyValue { get; }

    /// <summary>
    /// The model's storage type is translated into the wrapper's ObjectStorageType by
    /// EnumConverter.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperEnumBoolPropertyValue.StorageType);

    public override bool WrapperWriteAccess => WrapperEnumBoolPropertyValue.WriteAccess;

    public bool Equals(EnumBoolPropertyValue? other)
    {
        // Equality is the wrapped model value's own; when other is null, null is passed to that
        // Equals.
        return WrapperEnumBoolPropertyValue.Equals(other?.WrapperEnumBoolPropertyValue);
    }

    public override bool WrapperIsAlive()
    {
        // Yields false when the wrapped value is null.
        return WrapperEnumBoolPropertyValue?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base signs first, then the wrapped model value; a null wrapped value skips its call.
        base.WrapperSignAllDerived();
        WrapperEnumBoolPropertyValue?.SignAllDerived();
    }
}
