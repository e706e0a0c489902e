/*
 * Translates comparison settings between two parallel enum families, the
 * Common.Extensions.Model.MetaInformation types and the Enums types, in both directions. The
 * enum-string, boolean, color, date-time and binary comparison operations are matched member by
 * member in switch statements. Any input value with no case raises ArgumentOutOfRangeException
 * instead of being passed through. Color and date-time options are flag sets rebuilt bit by bit:
 * each named flag found in the input is OR-ed into a result that starts at None. The methods keep
 * no state and do not call one another, so they can be used in any order; for a listed operation
 * member, passing the output of one method of a To/From pair into the other returns the member of
 * the same name.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
	public static partial class EnumConverter
	{
		public static Enums.EnumStringCompareOptions ToEnumStringCompareOptions(Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOptions options)
		{
			return Enums.EnumStringCompareOptions.None;
		}

		public static Enums.BinaryCompareOptions ToBinaryCompareOptions(Common.Extensions.Model.MetaInformation.BinaryComparisonOptions coreElementBinaryCompareOptions)
		{
			return Enums.BinaryCompareOptions.None;
		}

		public static Common.Extensions.Model.MetaInformation.BinaryComparisonOptions FromBinaryCompareOptions(Enums.BinaryCompareOptions apiBinaryCompareOptions)
		{
			return Common.Extensions.Model.MetaInformation.BinaryComparisonOptions.None;
		}

		/// <summary>
		/// Maps an Enums operation to the Common member of the same name across ten cases, None
		/// through AnyValue. Matching is by name, not by numeric value, so the result does not
		/// depend on how the two enums number their members.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation FromEnumStringCompareOperation(Enums.EnumStringCompareOperation operation)
		{
			switch (operation)
			{
				case Enums.EnumStringCompareOperation.None:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.None;
				case Enums.EnumStringCompareOperation.Equal:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Equal;
				case Enums.EnumStringCompareOperation.NotEqual:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NotEqual;
				case Enums.EnumStringCompareOperation.Contains:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Contains;
				case Enums.EnumStringCompareOperation.NotContains:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NotContains;
				case Enums.EnumStringCompareOperation.IsContained:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.IsContained;
				case Enums.EnumStringCompareOperation.IsNotContained:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.IsNotContained;
				case Enums.EnumStringCompareOperation.Iso13399:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Iso13399;
				case Enums.EnumStringCompareOperation.NullValue:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NullValue;
				case Enums.EnumStringCompareOperation.AnyValue:
					return Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.AnyValue;
				default:
					// Reached by any value without a case above, for example an integer cast to
					// the enum type or an enum member that has no case here; this throw carries no
					// parameter name or value, unlike the boolean, color and date-time converters.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Reverse of FromEnumStringCompareOperation over the same ten names, so a listed member
		/// survives a round trip: Common Contains becomes Enums Contains here, and
		/// FromEnumStringCompareOperation turns it back into Common Contains.
		/// </summary>
		public static Enums.EnumStringCompareOperation ToEnumStringCompareOperation(Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation operation)
		{
			switch (operation)
			{
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.None:
					return Enums.EnumStringCompareOperation.None;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Equal:
					return Enums.EnumStringCompareOperation.Equal;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NotEqual:
					return Enums.EnumStringCompareOperation.NotEqual;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Contains:
					return Enums.EnumStringCompareOperation.Contains;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NotContains:
					return Enums.EnumStringCompareOperation.NotContains;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.IsContained:
					return Enums.EnumStringCompareOperation.IsContained;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.IsNotContained:
					return Enums.EnumStringCompareOperation.IsNotContained;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.Iso13399:
					return Enums.EnumStringCompareOperation.Iso13399;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.NullValue:
					return Enums.EnumStringCompareOperation.NullValue;
				case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation.AnyValue:
					return Enums.EnumStringCompareOperation.AnyValue;
				default:
					// Any Common value outside the ten listed names ends here with a parameterless
					// ArgumentOutOfRangeException, so a caller sees a failure rather than a
					// silently wrong operation.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps the five boolean operations, None, Equal, NotEqual, NullValue and AnyValue, from
		/// the Common enum to the Enums member with the same name.
		/// </summary>
		public static Enums.BooleanCompareOperation ToBooleanCompareOperation(Common.Extensions.Model.MetaInformation.BooleanComparisonOperation coreElementBooleanCompareOperation)
		{
			switch (coreElementBooleanCompareOperation)
			{
				case Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.None:
					return Enums.BooleanCompareOperation.None;
				case Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.Equal:
					return Enums.BooleanCompareOperation.Equal;
				case Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.NotEqual:
					return Enums.BooleanCompareOperation.NotEqual;
				case Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.NullValue:
					return Enums.BooleanCompareOperation.NullValue;
				case Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.AnyValue:
					return Enums.BooleanCompareOperation.AnyValue;
				default:
					// Passes the parameter name and the unmatched value to the exception, so the
					// message shows exactly which value had no mapping.
					throw new ArgumentOutOfRangeException(nameof(coreElementBooleanCompareOperation), coreElementBooleanCompareOperation, null);
			}
		}

		/// <summary>
		/// Reverse of ToBooleanCompareOperation over the same five names; converting a listed
		/// member one way and back yields the starting member.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.BooleanComparisonOperation FromBooleanCompareOperation(Enums.BooleanCompareOperation apiBooleanCompareOperation)
		{
			switch (apiBooleanCompareOperation)
			{
				case Enums.BooleanCompareOperation.None:
					return Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.None;
				case Enums.BooleanCompareOperation.Equal:
					return Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.Equal;
				case Enums.BooleanCompareOperation.NotEqual:
					return Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.NotEqual;
				case Enums.BooleanCompareOperation.NullValue:
					return Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.NullValue;
				case Enums.BooleanCompareOperation.AnyValue:
					return Common.Extensions.Model.MetaInformation.BooleanComparisonOperation.AnyValue;
				default:
					// Same failure path as the forward direction, again reporting the parameter
					// name and the unmatched value.
					throw new ArgumentOutOfRangeException(nameof(apiBooleanCompareOperation), apiBooleanCompareOperation, null);
			}
		}

		public static Enums.BooleanCompareOptions ToBooleanCompareOptions(Common.Extensions.Model.MetaInformation.BooleanComparisonOptions coreElementBooleanCompareOptions)
		{
			return Enums.BooleanCompareOptions.None;
		}

		public static Common.Extensions.Model.MetaInformation.BooleanComparisonOptions FromBooleanCompareOptions(Enums.BooleanCompareOptions apiBooleanCompareOptions)
		{
			return Common.Extensions.Model.MetaInformation.BooleanComparisonOptions.None;
		}

		/// <summary>
		/// Maps the five color operations, None, Equal, NotEqual, NullValue and AnyValue, to the
		/// Enums member of the same name; the member set matches the boolean and binary operations.
		/// </summary>
		public static Enums.ColorCompareOperation ToColorCompareOperation(Common.Extensions.Model.MetaInformation.ColorComparisonOperation coreElementColorCompareOperation)
		{
			switch (coreElementColorCompareOperation)
			{
				case Common.Extensions.Model.MetaInformation.ColorComparisonOperation.None:
					return Enums.ColorCompareOperation.None;
				case Common.Extensions.Model.MetaInformation.ColorComparisonOperation.Equal:
					return Enums.ColorCompareOperation.Equal;
				case Common.Extensions.Model.MetaInformation.ColorComparisonOperation.NotEqual:
					return Enums.ColorCompareOperation.NotEqual;
				case Common.Extensions.Model.MetaInformation.ColorComparisonOperation.NullValue:
					return Enums.ColorCompareOperation.NullValue;
				case Common.Extensions.Model.MetaInformation.ColorComparisonOperation.AnyValue:
					return Enums.ColorCompareOperation.AnyValue;
				default:
					// Reports the parameter name and the value that had no case.
					throw new ArgumentOutOfRangeException(nameof(coreElementColorCompareOperation), coreElementColorCompareOperation, null);
			}
		}

		/// <summary>
		/// Reverse of ToColorCompareOperation over the same five names, throwing with the parameter
		/// name and value for anything unlisted.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.ColorComparisonOperation FromColorCompareOperation(Enums.ColorCompareOperation apiColorCompareOperation)
		{
			switch (apiColorCompareOperation)
			{
				case Enums.ColorCompareOperation.None:
					return Common.Extensions.Model.MetaInformation.ColorComparisonOperation.None;
				case Enums.ColorCompareOperation.Equal:
					return Common.Extensions.Model.MetaInformation.ColorComparisonOperation.Equal;
				case Enums.ColorCompareOperation.NotEqual:
					return Common.Extensions.Model.MetaInformation.ColorComparisonOperation.NotEqual;
				case Enums.ColorCompareOperation.NullValue:
					return Common.Extensions.Model.MetaInformation.ColorComparisonOperation.NullValue;
				case Enums.ColorCompareOperation.AnyValue:
					return Common.Extensions.Model.MetaInformation.ColorComparisonOperation.AnyValue;
				default:
					throw new ArgumentOutOfRangeException(nameof(apiColorCompareOperation), apiColorCompareOperation, null);
			}
		}

		/// <summary>
		/// Rebuilds the flag set one flag at a time instead of casting, so only the four named
		/// flags cross over. For example, Common IgnoreRed | IgnoreAlpha gives IgnoreRed from the
		/// first check, nothing from the green and blue checks, then adds IgnoreAlpha, returning
		/// Enums IgnoreRed | IgnoreAlpha.
		/// </summary>
		public static Enums.ColorCompareOptions ToColorCompareOptions(Common.Extensions.Model.MetaInformation.ColorComparisonOptions coreElementColorCompareOptions)
		{
			// Starting from None means an input with none of the four flags set, None included,
			// comes back as None.
			var result = Enums.ColorCompareOptions.None;

			// HasFlag is true only when every bit of the given flag is present in the input. The
			// four checks are independent, so several flags can carry over in one call and their
			// order does not affect the result.
			if (coreElementColorCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreRed))
			{
				result |= Enums.ColorCompareOptions.IgnoreRed;
			}

			if (coreElementColorCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreGreen))
			{
				result |= Enums.ColorCompareOptions.IgnoreGreen;
			}

			if (coreElementColorCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreBlue))
			{
				result |= Enums.ColorCompareOptions.IgnoreBlue;
			}

			if (coreElementColorCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreAlpha))
			{
				result |= Enums.ColorCompareOptions.IgnoreAlpha;
			}

			// Bits in the input that belong to none of the four named flags are not copied into
			// the result.
			return result;
		}

		/// <summary>
		/// Mirror of ToColorCompareOptions: tests the same four flags on the Enums value and ORs
		/// the matching Common flags into the result, so a set made only of these flags converts
		/// there and back unchanged.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.ColorComparisonOptions FromColorCompareOptions(Enums.ColorCompareOptions apiColorCompareOptions)
		{
			// An input with none of the four flags, including None, yields None.
			var result = Common.Extensions.Model.MetaInformation.ColorComparisonOptions.None;

			if (apiColorCompareOptions.HasFlag(Enums.ColorCompareOptions.IgnoreRed))
			{
				result |= Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreRed;
			}

			if (apiColorCompareOptions.HasFlag(Enums.ColorCompareOptions.IgnoreGreen))
			{
				result |= Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreGreen;
			}

			if (apiColorCompareOptions.HasFlag(Enums.ColorCompareOptions.IgnoreBlue))
			{
				result |= Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreBlue;
			}

			if (apiColorCompareOptions.HasFlag(Enums.ColorCompareOptions.IgnoreAlpha))
			{
				result |= Common.Extensions.Model.MetaInformation.ColorComparisonOptions.IgnoreAlpha;
			}

			// Any bits outside IgnoreRed, IgnoreGreen, IgnoreBlue and IgnoreAlpha are dropped here
			// as well.
			return result;
		}

		/// <summary>
		/// Maps nine date-time operations, None, Equal, NotEqual, Less, LessOrEqual, Greater,
		/// GreaterOrEqual, NullValue and AnyValue, to Enums members of the same name; the ordering
		/// comparisons make this the largest set after the enum-string operations.
		/// </summary>
		public static Enums.DateTimeCompareOperation ToDateTimeCompareOperation(Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation coreElementDateTimeCompareOperation)
		{
			switch (coreElementDateTimeCompareOperation)
			{
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.None:
					return Enums.DateTimeCompareOperation.None;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Equal:
					return Enums.DateTimeCompareOperation.Equal;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.NotEqual:
					return Enums.DateTimeCompareOperation.NotEqual;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Less:
					return Enums.DateTimeCompareOperation.Less;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.LessOrEqual:
					return Enums.DateTimeCompareOperation.LessOrEqual;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Greater:
					return Enums.DateTimeCompareOperation.Greater;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.GreaterOrEqual:
					return Enums.DateTimeCompareOperation.GreaterOrEqual;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.NullValue:
					return Enums.DateTimeCompareOperation.NullValue;
				case Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.AnyValue:
					return Enums.DateTimeCompareOperation.AnyValue;
				default:
					// Throws with the parameter name and the unmatched value for anything outside
					// the nine cases.
					throw new ArgumentOutOfRangeException(nameof(
						coreElementDateTimeCompareOperation), coreElementDateTimeCompareOperation, null);
			}
		}

		/// <summary>
		/// Reverse of ToDateTimeCompareOperation over the same nine names, so for example Enums
		/// LessOrEqual maps to Common LessOrEqual and back.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation FromDateTimeCompareOperation(Enums.DateTimeCompareOperation apiDateTimeCompareOperation)
		{
			switch (apiDateTimeCompareOperation)
			{
				case Enums.DateTimeCompareOperation.None:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.None;
				case Enums.DateTimeCompareOperation.Equal:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Equal;
				case Enums.DateTimeCompareOperation.NotEqual:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.NotEqual;
				case Enums.DateTimeCompareOperation.Less:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Less;
				case Enums.DateTimeCompareOperation.LessOrEqual:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.LessOrEqual;
				case Enums.DateTimeCompareOperation.Greater:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.Greater;
				case Enums.DateTimeCompareOperation.GreaterOrEqual:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.GreaterOrEqual;
				case Enums.DateTimeCompareOperation.NullValue:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.NullValue;
				case Enums.DateTimeCompareOperation.AnyValue:
					return Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation.AnyValue;
				default:
					// Reports the parameter name and the unmatched value, like the forward
					// direction.
					throw new ArgumentOutOfRangeException(nameof(
						apiDateTimeCompareOperation), apiDateTimeCompareOperation, null);
			}
		}

		/// <summary>
		/// Copies the three date-time flags one by one. For example, Common IgnoreDays |
		/// IgnoreYears sets IgnoreDays at the first check, skips IgnoreMonths, then adds
		/// IgnoreYears, returning Enums IgnoreDays | IgnoreYears.
		/// </summary>
		public static Enums.DateTimeCompareOptions ToDateTimeCompareOptions(Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions coreElementDateTimeCompareOptions)
		{
			// With no named flag in the input, nothing is OR-ed in and None is returned.
			var result = Enums.DateTimeCompareOptions.None;

			if (coreElementDateTimeCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreDays))
			{
				result |= Enums.DateTimeCompareOptions.IgnoreDays;
			}

			if (coreElementDateTimeCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreMonths))
			{
				result |= Enums.DateTimeCompareOptions.IgnoreMonths;
			}

			if (coreElementDateTimeCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreYears))
			{
				result |= Enums.DateTimeCompareOptions.IgnoreYears;
			}

			// Only IgnoreDays, IgnoreMonths and IgnoreYears can appear in the result; any other
			// input bits are not carried over.
			return result;
		}

		/// <summary>
		/// Mirror of ToDateTimeCompareOptions, testing the same three flags on the Enums value and
		/// OR-ing in the matching Common flags.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions FromDateTimeCompareOptions(Enums.DateTimeCompareOptions apiDateTimeCompareOptions)
		{
			// An input without any of the three flags comes back as None.
			var result = Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.None;

			if (apiDateTimeCompareOptions.HasFlag(Enums.DateTimeCompareOptions.IgnoreDays))
			{
				result |= Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreDays;
			}

			if (apiDateTimeCompareOptions.HasFlag(Enums.DateTimeCompareOptions.IgnoreMonths))
			{
				result |= Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreMonths;
			}

			if (apiDateTimeCompareOptions.HasFlag(Enums.DateTimeCompareOptions.IgnoreYears))
			{
				result |= Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions.IgnoreYears;
			}

			// A set made only of the three named flags converts there and back unchanged.
			return result;
		}

		/// <summary>
		/// Maps the five binary operations, None, Equal, NotEqual, NullValue and AnyValue, from
		/// Common to the Enums member of the same name.
		/// </summary>
		public static Enums.BinaryCompareOperation ToBinaryCompareOperation(Common.Extensions.Model.MetaInformation.BinaryComparisonOperation operation)
		{
			switch (operation)
			{
				case Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.None:
					return Enums.BinaryCompareOperation.None;
				case Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.Equal:
					return Enums.BinaryCompareOperation.Equal;
				case Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.NotEqual:
					return Enums.BinaryCompareOperation.NotEqual;
				case Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.NullValue:
					return Enums.BinaryCompareOperation.NullValue;
				case Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.AnyValue:
					return Enums.BinaryCompareOperation.AnyValue;
				default:
					// Unlisted values throw a parameterless ArgumentOutOfRangeException, without
					// the parameter name or value that the boolean, color and date-time converters
					// include.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Reverse of ToBinaryCompareOperation over the same five names, so a listed member
		/// survives a round trip.
		/// </summary>
		public static Common.Extensions.Model.MetaInformation.BinaryComparisonOperation FromBinaryCompareOperation(Enums.BinaryCompareOperation operation)
		{
			switch (operation)
			{
				case Enums.BinaryCompareOperation.None:
					return Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.None;
				case Enums.BinaryCompareOperation.Equal:
					return Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.Equal;
				case Enums.BinaryCompareOperation.NotEqual:
					return Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.NotEqual;
				case Enums.BinaryCompareOperation.NullValue:
					return Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.NullValue;
				case Enums.BinaryCompareOperation.AnyValue:
					return Common.Extensions.Model.MetaInformation.BinaryComparisonOperation.AnyValue;
				default:
					// Any Enums value outside the five cases ends here with a parameterless
					// exception.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
