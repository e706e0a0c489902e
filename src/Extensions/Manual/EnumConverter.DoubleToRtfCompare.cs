/*
 * Translates comparison settings between two parallel families of enums, one pair for each value
 * kind: double, optic, RTF (string-based), GUID and enum-or-bool. Each kind has an operation enum
 * and an options flags enum. Operations are mapped case by case through a switch that pairs
 * members by name, and options are rebuilt flag by flag from the source value. The To methods take
 * the Comparison-named type and return the Compare-named type, and the From methods go the other
 * way. Operation mappers throw on any value they do not list, while option mappers drop unlisted
 * bits. The methods are static, share no state and can be called in any order.
 */
using System;

using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public static partial class EnumConverter
{
  /// <summary>
  /// Pairs the Compare-side double operation with the Comparison-side one by member name, so the
  /// two enums may use different numeric values without changing the result. All thirteen named
  /// cases, including the containment members and NullValue/AnyValue, map one to one; for example,
  /// DoubleCompareOperation.GreaterOrEqual returns DoubleComparisonOperation.GreaterOrEqual.
  /// </summary>
  public static DoubleComparisonOperation FromDoubleCompareOperation( DoubleCompareOperation apiDoubleCompareOperation )
  {
    switch( apiDoubleCompareOperation )
    {
      case DoubleCompareOperation.None:
        return DoubleComparisonOperation.None;
      case DoubleCompareOperation.Equal:
        return DoubleComparisonOperation.Equal;
      case DoubleCompareOperation.NotEqual:
        return DoubleComparisonOperation.NotEqual;
      case DoubleCompareOperation.Less:
        return DoubleComparisonOperation.Less;
      case DoubleCompareOperation.LessOrEqual:
        return DoubleComparisonOperation.LessOrEqual;
      case DoubleCompareOperation.Greater:
        return DoubleComparisonOperation.Greater;
      case DoubleCompareOperation.GreaterOrEqual:
        return DoubleComparisonOperation.GreaterOrEqual;
      case DoubleCompareOperation.Contains:
        return DoubleComparisonOperation.Contains;
      case DoubleCompareOperation.NotContains:
        return DoubleComparisonOperation.NotContains;
      case DoubleCompareOperation.IsContained:
        return DoubleComparisonOperation.IsContained;
      case DoubleCompareOperation.IsNotContained:
        return DoubleComparisonOperation.IsNotContained;
      case DoubleCompareOperation.NullValue:
        return DoubleComparisonOperation.NullValue;
      case DoubleCompareOperation.AnyValue:
        return DoubleComparisonOperation.AnyValue;
      // Any value not named above ends here, for example an arbitrary integer cast to the enum.
      // The exception carries the parameter name and the offending value, and the null message
      // lets the runtime supply its default text.
      default:
        throw new ArgumentOutOfRangeException( nameof( apiDoubleCompareOperation ), apiDoubleCompareOperation, null );
    }
  }

  /// <summary>
  /// Builds the result from None and ORs in one target flag for each matching source flag, so only
  /// Nearest and PartialEntry are carried over and any other input bit is dropped without error.
  /// For example, Nearest|PartialEntry yields Nearest|PartialEntry, and an input with neither flag
  /// yields None.
  /// </summary>
  public static DoubleCompareOptions ToDoubleCompareOptions( DoubleComparisonOptions coreElementDoubleCompareOptions )
  {
    // Starting from None means that an input with no recognised flags produces an empty set rather
    // than a copy of its raw bits.
    DoubleCompareOptions wrapperDoubleCompareOptions = DoubleCompareOptions.None;
    // HasFlag is true only when every bit of the tested flag is present in the input, so each
    // check is independent and the order of the checks does not affect the result.
    if( coreElementDoubleCompareOptions.HasFlag( DoubleComparisonOptions.Nearest ) )
      wrapperDoubleCompareOptions |= DoubleCompareOptions.Nearest;
    if( coreElementDoubleCompareOptions.HasFlag( DoubleComparisonOptions.PartialEntry ) )
      wrapperDoubleCompareOptions |= DoubleCompareOptions.PartialEntry;
    return wrapperDoubleCompareOptions;
  }

  public static DoubleComparisonOptions FromDoubleCompareOptions( DoubleCompareOptions apiDoubleCompareOptions )
  {
    DoubleComparisonOptions wrapperDoubleCompareOptions = DoubleComparisonOptions.None;
    if( apiDoubleCompareOptions.HasFlag( DoubleCompareOptions.Nearest ) )
      wrapperDoubleCompareOptions |= DoubleComparisonOptions.Nearest;
    if( apiDoubleCompareOptions.HasFlag( DoubleCompareOptions.PartialEntry ) )
      wrapperDoubleCompareOptions |= DoubleComparisonOptions.PartialEntry;
    return wrapperDoubleCompareOptions;
  }

  /// <summary>
  /// The optic operation set is limited to None, Equal, NotEqual, NullValue and AnyValue. These
  /// five pair by name with the Compare-side enum, and any other value throws.
  /// </summary>
  public static OpticCompareOperation ToOpticCompareOperation( OpticalComparisonOperation coreElementOpticCompareOperation )
  {
    switch( coreElementOpticCompareOperation )
    {
      case OpticalComparisonOperation.None:
        return OpticCompareOperation.None;
      case OpticalComparisonOperation.Equal:
        return OpticCompareOperation.Equal;
      case OpticalComparisonOperation.NotEqual:
        return OpticCompareOperation.NotEqual;
      case OpticalComparisonOperation.NullValue:
        return OpticCompareOperation.NullValue;
      case OpticalComparisonOperation.AnyValue:
        return OpticCompareOperation.AnyValue;
      default:
        // Throwing instead of falling back to None means the caller gets an error rather than a
        // silently substituted operation.
        throw new ArgumentOutOfRangeException( nameof( coreElementOpticCompareOperation ), coreElementOpticCompareOperation, null );
    }
  }

  /// <summary>
  /// Inverse of ToOpticCompareOperation: for each of the five listed members,
  /// FromOpticCompareOperation(ToOpticCompareOperation(x)) returns x.
  /// </summary>
  public static OpticalComparisonOperation FromOpticCompareOperation( OpticCompareOperation apiOpticCompareOperation )
  {
    switch( apiOpticCompareOperation )
    {
      case OpticCompareOperation.None:
        return OpticalComparisonOperation.None;
      case OpticCompareOperation.Equal:
        return OpticalComparisonOperation.Equal;
      case OpticCompareOperation.NotEqual:
        return OpticalComparisonOperation.NotEqual;
      case OpticCompareOperation.NullValue:
        return OpticalComparisonOperation.NullValue;
      case OpticCompareOperation.AnyValue:
        return OpticalComparisonOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( apiOpticCompareOperation ), apiOpticCompareOperation, null );
    }
  }

  /// <summary>
  /// Copies the six Ignore flags one at a time. For example, IgnoreSpecular|IgnoreEmission on input
  /// gives IgnoreSpecular|IgnoreEmission on output, and every other input bit is discarded.
  /// </summary>
  public static OpticCompareOptions ToOpticCompareOptions( OpticalComparisonOptions coreElementOpticCompareOptions )
  {
    OpticCompareOptions wrapperOpticCompareOptions = OpticCompareOptions.None;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreAmbient ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreAmbient;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreDiffuse ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreDiffuse;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreSpecular ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreSpecular;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreShininess ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreShininess;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreTransparency ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreTransparency;
    if( coreElementOpticCompareOptions.HasFlag( OpticalComparisonOptions.IgnoreEmission ) )
      wrapperOpticCompareOptions |= OpticCompareOptions.IgnoreEmission;
    return wrapperOpticCompareOptions;
  }

  /// <summary>
  /// Reverses ToOpticCompareOptions using the same six flags in the same order. A new Ignore flag
  /// has to be added to both methods to survive a round trip.
  /// </summary>
  public static OpticalComparisonOptions FromOpticCompareOptions( OpticCompareOptions apiOpticCompareOptions )
  {
    OpticalComparisonOptions wrapperOpticCompareOptions = OpticalComparisonOptions.None;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreAmbient ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreAmbient;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreDiffuse ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreDiffuse;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreSpecular ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreSpecular;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreShininess ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreShininess;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreTransparency ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreTransparency;
    if( apiOpticCompareOptions.HasFlag( OpticCompareOptions.IgnoreEmission ) )
      wrapperOpticCompareOptions |= OpticalComparisonOptions.IgnoreEmission;
    return wrapperOpticCompareOptions;
  }

  /// <summary>
  /// Maps the string-based core operation onto the RTF-side enum. Besides the equality and
  /// containment members, it also carries StartsWith, EndsWith, Match and Iso13399, for thirteen
  /// cases in all, each paired by name.
  /// </summary>
  public static RtfCompareOperation ToRtfCompareOperation( StringBasedComparisonOperation coreElementRtfCompareOperation )
  {
    switch( coreElementRtfCompareOperation )
    {
      case StringBasedComparisonOperation.None:
        return RtfCompareOperation.None;
      case StringBasedComparisonOperation.Equal:
        return RtfCompareOperation.Equal;
      case StringBasedComparisonOperation.NotEqual:
        return RtfCompareOperation.NotEqual;
      case StringBasedComparisonOperation.Contains:
        return RtfCompareOperation.Contains;
      case StringBasedComparisonOperation.NotContains:
        return RtfCompareOperation.NotContains;
      case StringBasedComparisonOperation.IsContained:
        return RtfCompareOperation.IsContained;
      case StringBasedComparisonOperation.IsNotContained:
        return RtfCompareOperation.IsNotContained;
      case StringBasedComparisonOperation.StartsWith:
        return RtfCompareOperation.StartsWith;
      case StringBasedComparisonOperation.EndsWith:
        return RtfCompareOperation.EndsWith;
      case StringBasedComparisonOperation.Match:
        return RtfCompareOperation.Match;
      case StringBasedComparisonOperation.Iso13399:
        return RtfCompareOperation.Iso13399;
      case StringBasedComparisonOperation.NullValue:
        return RtfCompareOperation.NullValue;
      case StringBasedComparisonOperation.AnyValue:
        return RtfCompareOperation.AnyValue;
      default:
        // An unlisted string-based operation is rejected here rather than being mapped to a nearby
        // RTF operation.
        throw new ArgumentOutOfRangeException( nameof( coreElementRtfCompareOperation ), coreElementRtfCompareOperation, null );
    }
  }

  /// <summary>
  /// Inverse of ToRtfCompareOperation over the same thirteen members. A member present in only one
  /// of the two switches makes the other direction throw for it.
  /// </summary>
  public static StringBasedComparisonOperation FromRtfCompareOperation( RtfCompareOperation apiRtfCompareOperation )
  {
    switch( apiRtfCompareOperation )
    {
      case RtfCompareOperation.None:
        return StringBasedComparisonOperation.None;
      case RtfCompareOperation.Equal:
        return StringBasedComparisonOperation.Equal;
      case RtfCompareOperation.NotEqual:
        return StringBasedComparisonOperation.NotEqual;
      case RtfCompareOperation.Contains:
        return StringBasedComparisonOperation.Contains;
      case RtfCompareOperation.NotContains:
        return StringBasedComparisonOperation.NotContains;
      case RtfCompareOperation.IsContained:
        return StringBasedComparisonOperation.IsContained;
      case RtfCompareOperation.IsNotContained:
        return StringBasedComparisonOperation.IsNotContained;
      case RtfCompareOperation.StartsWith:
        return StringBasedComparisonOperation.StartsWith;
      case RtfCompareOperation.EndsWith:
        return StringBasedComparisonOperation.EndsWith;
      case RtfCompareOperation.Match:
        return StringBasedComparisonOperation.Match;
      case RtfCompareOperation.Iso13399:
        return StringBasedComparisonOperation.Iso13399;
      case RtfCompareOperation.NullValue:
        return StringBasedComparisonOperation.NullValue;
      case RtfCompareOperation.AnyValue:
        return StringBasedComparisonOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( apiRtfCompareOperation ), apiRtfCompareOperation, null );
    }
  }

  /// <summary>
  /// Only CaseSensitive is transferred, so the result is either None or CaseSensitive, and any
  /// other input bit is ignored.
  /// </summary>
  public static RtfCompareOptions ToRtfCompareOptions( StringBasedComparisonOptions coreElementRtfCompareOptions )
  {
    RtfCompareOptions wrapperRtfCompareOptions = RtfCompareOptions.None;
    if( coreElementRtfCompareOptions.HasFlag( StringBasedComparisonOptions.CaseSensitive ) )
      wrapperRtfCompareOptions |= RtfCompareOptions.CaseSensitive;
    return wrapperRtfCompareOptions;
  }

  /// <summary>
  /// Reverses the single CaseSensitive flag mapping. An input without that flag, including None,
  /// returns None.
  /// </summary>
  public static StringBasedComparisonOptions FromRtfCompareOptions( RtfCompareOptions apiRtfCompareOptions )
  {
    StringBasedComparisonOptions wrapperRtfCompareOptions = StringBasedComparisonOptions.None;
    if( apiRtfCompareOptions.HasFlag( RtfCompareOptions.CaseSensitive ) )
      wrapperRtfCompareOptions |= StringBasedComparisonOptions.CaseSensitive;
    return wrapperRtfCompareOptions;
  }

  /// <summary>
  /// GUID operations use the same five-member set as the optic ones, each paired by name, and
  /// unlisted values throw.
  /// </summary>
  public static GuidCompareOperation ToGuidCompareOperation( GuidComparisonOperation coreElementGuidCompareOperation )
  {
    switch( coreElementGuidCompareOperation )
    {
      case GuidComparisonOperation.None:
        return GuidCompareOperation.None;
      case GuidComparisonOperation.Equal:
        return GuidCompareOperation.Equal;
      case GuidComparisonOperation.NotEqual:
        return GuidCompareOperation.NotEqual;
      case GuidComparisonOperation.NullValue:
        return GuidCompareOperation.NullValue;
      case GuidComparisonOperation.AnyValue:
        return GuidCompareOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( coreElementGuidCompareOperation ), coreElementGuidCompareOperation, null );
    }
  }

  /// <summary>
  /// Inverse of ToGuidCompareOperation over the same five members, with the same exception for
  /// anything else.
  /// </summary>
  public static GuidComparisonOperation FromGuidCompareOperation( GuidCompareOperation apiGuidCompareOperation )
  {
    switch( apiGuidCompareOperation )
    {
      case GuidCompareOperation.None:
        return GuidComparisonOperation.None;
      case GuidCompareOperation.Equal:
        return GuidComparisonOperation.Equal;
      case GuidCompareOperation.NotEqual:
        return GuidComparisonOperation.NotEqual;
      case GuidCompareOperation.NullValue:
        return GuidComparisonOperation.NullValue;
      case GuidCompareOperation.AnyValue:
        return GuidComparisonOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( apiGuidCompareOperation ), apiGuidCompareOperation, null );
    }
  }

  /// <summary>
  /// The argument is never read and every call returns None. Any bits set on the core side are
  /// therefore lost, and a round trip through both GUID option methods always ends at None.
  /// </summary>
  public static GuidCompareOptions ToGuidCompareOptions( GuidComparisonOptions coreElementGuidCompareOptions )
  {
    // Нет опций описанных в Wrapper, поэтому просто преобразуем в None! Если опции появятся - то придется реализовывать как и для другого enum'a
    return GuidCompareOptions.None;
  }

  /// <summary>
  /// Also ignores its argument and always returns GuidComparisonOptions.None, so a Compare-side
  /// value with bits set is not rejected but is emptied.
  /// </summary>
  public static GuidComparisonOptions FromGuidCompareOptions( GuidCompareOptions apiGuidCompareOptions )
  {
    // Нет опций описанных в Wrapper, поэтому просто преобразуем в None! Если опции появятся - то придется реализовывать как и для другого enum'a
    return GuidComparisonOptions.None;
  }

  /// <summary>
  /// Enum and bool operations share the five-member set None, Equal, NotEqual, NullValue and
  /// AnyValue, mapped by name, and any other value throws.
  /// </summary>
  public static EnumBoolCompareOperation ToEnumBoolCompareOperation( EnumBoolComparisonOperation coreElementEnumBoolCompareOperation )
  {
    switch( coreElementEnumBoolCompareOperation )
    {
      case EnumBoolComparisonOperation.None:
        return EnumBoolCompareOperation.None;
      case EnumBoolComparisonOperation.Equal:
        return EnumBoolCompareOperation.Equal;
      case EnumBoolComparisonOperation.NotEqual:
        return EnumBoolCompareOperation.NotEqual;
      case EnumBoolComparisonOperation.NullValue:
        return EnumBoolCompareOperation.NullValue;
      case EnumBoolComparisonOperation.AnyValue:
        return EnumBoolCompareOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( coreElementEnumBoolCompareOperation ), coreElementEnumBoolCompareOperation, null );
    }
  }

  /// <summary>
  /// Inverse of ToEnumBoolCompareOperation: for each of the five listed members, the two methods
  /// undo each other.
  /// </summary>
  public static EnumBoolComparisonOperation FromEnumBoolCompareOperation( EnumBoolCompareOperation apiEnumBoolCompareOperation )
  {
    switch( apiEnumBoolCompareOperation )
    {
      case EnumBoolCompareOperation.None:
        return EnumBoolComparisonOperation.None;
      case EnumBoolCompareOperation.Equal:
        return EnumBoolComparisonOperation.Equal;
      case EnumBoolCompareOperation.NotEqual:
        return EnumBoolComparisonOperation.NotEqual;
      case EnumBoolCompareOperation.NullValue:
        return EnumBoolComparisonOperation.NullValue;
      case EnumBoolCompareOperation.AnyValue:
        return EnumBoolComparisonOperation.AnyValue;
      default:
        throw new ArgumentOutOfRangeException( nameof( apiEnumBoolCompareOperation ), apiEnumBoolCompareOperation, null );
    }
  }

  /// <summary>
  /// Returns None whatever the argument, so options from the core side never reach the Compare-side
  /// value.
  /// </summary>
  public static EnumBoolCompareOptions ToEnumBoolCompareOptions( EnumBoolComparisonOptions coreElementEnumBoolCompareOptions )
  {
    // Нет опций описанных в Wrapper, поэтому просто преобразуем в None! Если опции появятся - то придется реализовывать как и для другого enum'a
    return EnumBoolCompareOptions.None;
  }

  /// <summary>
  /// Ignores its argument as well. Combined with ToEnumBoolCompareOptions, any round trip through
  /// the two option methods yields None.
  /// </summary>
  public static EnumBoolComparisonOptions FromEnumBoolCompareOptions( EnumBoolCompareOptions apiEnumBoolCompareOptions )
  {
    // Нет опций описанных в Wrapper, поэтому просто преобразуем в None! Если опции появятся - то придется реализовывать как и для другого enum'a
    return EnumBoolComparisonOptions.None;
  }
}
