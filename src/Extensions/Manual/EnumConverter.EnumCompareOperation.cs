/*
 * Converts comparison operations and comparison options between the MetaInformation model enums
 * and this namespace's Enums types. To methods go from the model types, and From methods go back.
 * Operation values are matched by name in switch expressions, so any value without an arm throws
 * instead of being cast across. Option flag sets are rebuilt one known flag at a time, so bits
 * without a check are dropped. All methods are static, keep no shared state and can be called in
 * any order; each listed operation member survives a To then From round trip unchanged.
 */
using System;

using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public static partial class EnumConverter
{
	/// <summary>
	/// Maps an enum-comparison operation from the model type to the Enums type, matching members by
	/// name rather than casting the underlying integer, so the two enums' numeric values need not
	/// line up.
	/// </summary>
	public static EnumCompareOperation ToEnumCompareOperation(
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumComparisonOperation
			coreElementEnumCompareOperation)
	{
		// Ten named members are handled, Iso13399 among them, which the set mapping below lacks. A
		// value with no arm, such as an integer cast to the enum that names no member, reaches the
		// discard arm and throws ArgumentOutOfRangeException carrying the parameter name and the
		// offending value.
		return coreElementEnumCompareOperation switch
		{
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.None => EnumCompareOperation.None,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Equal => EnumCompareOperation.Equal,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.NotEqual => EnumCompareOperation.NotEqual,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Contains => EnumCompareOperation.Contains,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.NotContains =>
				EnumCompareOperation.NotContains,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.IsContained =>
				EnumCompareOperation.IsContained,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.IsNotContained =>
				EnumCompareOperation
					.IsNotContained,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.NullValue =>
				EnumCompareOperation.NullValue,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.AnyValue => EnumCompareOperation.AnyValue,
			Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Iso13399 => EnumCompareOperation.Iso13399,
			_ => throw new ArgumentOutOfRangeException(nameof(coreElementEnumCompareOperation),
				coreElementEnumCompareOperation, null)
		};
	}

	/// <summary>
	/// Inverse of ToEnumCompareOperation, with the same ten members mapped back name for name, so
	/// From(To(x)) returns x for each handled member.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumComparisonOperation FromEnumCompareOperation(
			EnumCompareOperation apiEnumCompareOperation)
	{
		// A new member added to either enum must get an arm here and in the forward switch, or
		// that value will throw at run time.
		return apiEnumCompareOperation switch
		{
			EnumCompareOperation.None => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.None,
			EnumCompareOperation.Equal => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Equal,
			EnumCompareOperation.NotEqual => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.NotEqual,
			EnumCompareOperation.Contains => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Contains,
			EnumCompareOperation.NotContains =>
				Common.Extensions.Model.MetaInformation.EnumComparisonOperation.NotContains,
			EnumCompareOperation.IsContained =>
				Common.Extensions.Model.MetaInformation.EnumComparisonOperation.IsContained,
			EnumCompareOperation.IsNotContained =>
				Common.Extensions.Model.MetaInformation.EnumComparisonOperation.IsNotContained,
			EnumCompareOperation.NullValue => Common.Extensions.Model.MetaInformation.EnumComparisonOperation
				.NullValue,
			EnumCompareOperation.AnyValue => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.AnyValue,
			EnumCompareOperation.Iso13399 => Common.Extensions.Model.MetaInformation.EnumComparisonOperation.Iso13399,
			_ => throw new ArgumentOutOfRangeException(nameof(apiEnumCompareOperation),
				apiEnumCompareOperation, null)
		};
	}


	/// <summary>
	/// Builds the Enums-side flag set from the model-side flags by testing each known model flag
	/// and OR-ing in its counterpart. Because the result starts at None, any input bit without a
	/// check is discarded rather than carried over.
	/// </summary>
	public static
		EnumCompareOptions
		ToEnumCompareOptions(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumComparisonOptions
				coreElementEnumCompareOptions)
	{
		// Initialize flags.
		var flags = EnumCompareOptions.None;

		// Check flags.
		if (coreElementEnumCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation
			.EnumComparisonOptions.CaseSensitive))
		{
			// For example, an input of CaseSensitive gives CaseSensitive, and an input of None
			// skips this branch and returns None.
			flags |= EnumCompareOptions.CaseSensitive;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Mirror of ToEnumCompareOptions that rebuilds the model-side flags from the Enums-side flags,
	/// so a round trip keeps CaseSensitive and drops any other bit.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumComparisonOptions
		FromEnumCompareOptions(
			EnumCompareOptions apiEnumCompareOptions)
	{
		// Initialize flags.
		var flags = Common.Extensions.Model.MetaInformation.EnumComparisonOptions.None;

		// Check flags.
		if (apiEnumCompareOptions.HasFlag(EnumCompareOptions.CaseSensitive))
		{
			// HasFlag is true only when every bit of CaseSensitive is set in the input, so
			// combined inputs still match here.
			flags |= Common.Extensions.Model.MetaInformation.EnumComparisonOptions.CaseSensitive;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Maps a set-comparison operation from the model type to the Enums type by name. The set has
	/// nine members, the enum-comparison list without Iso13399.
	/// </summary>
	public static
		SetCompareOperation ToSetCompareOperation(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SetComparisonOperation
				coreElementSetCompareOperation)
	{
		// An unlisted value falls to the discard arm and throws ArgumentOutOfRangeException with
		// the parameter name and the actual value; no default operation is substituted.
		return coreElementSetCompareOperation switch
		{
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.None => SetCompareOperation.None,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.Equal => SetCompareOperation.Equal,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.NotEqual => SetCompareOperation.NotEqual,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.Contains => SetCompareOperation.Contains,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.NotContains =>
				SetCompareOperation.NotContains,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.IsContained =>
				SetCompareOperation.IsContained,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.IsNotContained =>
				SetCompareOperation
					.IsNotContained,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.NullValue =>
				SetCompareOperation.NullValue,
			Common.Extensions.Model.MetaInformation.SetComparisonOperation.AnyValue => SetCompareOperation.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(coreElementSetCompareOperation),
				coreElementSetCompareOperation, null)
		};
	}

	/// <summary>
	/// Inverse of ToSetCompareOperation, covering the same nine members, so each handled value
	/// round-trips exactly.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SetComparisonOperation
		FromSetCompareOperation(
			SetCompareOperation apiSetCompareOperation)
	{
		// Each arm must stay paired with its forward arm; an arm added on one side only would make
		// that value convert one way but throw the other.
		return apiSetCompareOperation switch
		{
			SetCompareOperation.None => Common.Extensions.Model.MetaInformation.SetComparisonOperation.None,
			SetCompareOperation.Equal => Common.Extensions.Model.MetaInformation.SetComparisonOperation.Equal,
			SetCompareOperation.NotEqual => Common.Extensions.Model.MetaInformation.SetComparisonOperation.NotEqual,
			SetCompareOperation.Contains => Common.Extensions.Model.MetaInformation.SetComparisonOperation.Contains,
			SetCompareOperation.NotContains =>
				Common.Extensions.Model.MetaInformation.SetComparisonOperation.NotContains,
			SetCompareOperation.IsContained =>
				Common.Extensions.Model.MetaInformation.SetComparisonOperation.IsContained,
			SetCompareOperation.IsNotContained =>
				Common.Extensions.Model.MetaInformation.SetComparisonOperation.IsNotContained,
			SetCompareOperation.NullValue => Common.Extensions.Model.MetaInformation.SetComparisonOperation.NullValue,
			SetCompareOperation.AnyValue => Common.Extensions.Model.MetaInformation.SetComparisonOperation.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(apiSetCompareOperation),
				apiSetCompareOperation, null)
		};
	}


	/// <summary>
	/// Converts set-comparison option flags from the model type by testing CaseSensitive and
	/// PartialEntry independently and OR-ing each hit into a result that starts at None.
	/// </summary>
	public static
		SetCompareOptions
		ToSetCompareOptions(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SetComparisonOptions
				coreElementSetCompareOptions)
	{
		// Initialize flags.
		var flags = SetCompareOptions.None;

		// Check flags.
		if (coreElementSetCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation
			.SetComparisonOptions.CaseSensitive))
		{
			// This check and the next are separate ifs rather than else-if, so both flags can be
			// set together.
			flags |= SetCompareOptions.CaseSensitive;
		}

		// Worked case: an input of CaseSensitive | PartialEntry passes both checks and returns
		// both flags, while an input of PartialEntry alone skips the first branch and returns
		// PartialEntry only.
		if (coreElementSetCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation
			.SetComparisonOptions.PartialEntry))
		{
			// Bits in the input other than these two are never examined, so they do not appear in
			// the result.
			flags |= SetCompareOptions.PartialEntry;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Reverse of ToSetCompareOptions, with the same two independent flag tests, returning the
	/// model-side flag set.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SetComparisonOptions
		FromSetCompareOptions(
			SetCompareOptions apiSetCompareOptions)
	{
		// Initialize flags.
		var flags = Common.Extensions.Model.MetaInformation.SetComparisonOptions.None;

		// Check flags.
		if (apiSetCompareOptions.HasFlag(SetCompareOptions.CaseSensitive))
		{
			// OR-assignment accumulates, so the PartialEntry test below adds to this result rather
			// than replacing it.
			flags |= Common.Extensions.Model.MetaInformation.SetComparisonOptions.CaseSensitive;
		}

		// Checked after CaseSensitive; the order does not change the result, since bitwise OR is
		// order-independent.
		if (apiSetCompareOptions.HasFlag(SetCompareOptions.PartialEntry))
		{
			// An input of None passes neither test and returns None from the model type.
			flags |= Common.Extensions.Model.MetaInformation.SetComparisonOptions.PartialEntry;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Maps an image-comparison operation by name. Only five members are handled: None, Equal,
	/// NotEqual, NullValue and AnyValue.
	/// </summary>
	public static
		ImageCompareOperation ToImageCompareOperation(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ImageComparisonOperation
				coreElementImageCompareOperation)
	{
		// Containment and ordering operations have no arm here, so an image value outside the five
		// listed throws ArgumentOutOfRangeException.
		return coreElementImageCompareOperation switch
		{
			Common.Extensions.Model.MetaInformation.ImageComparisonOperation.None => ImageCompareOperation.None,
			Common.Extensions.Model.MetaInformation.ImageComparisonOperation.Equal => ImageCompareOperation.Equal,
			Common.Extensions.Model.MetaInformation.ImageComparisonOperation.NotEqual => ImageCompareOperation
				.NotEqual,
			Common.Extensions.Model.MetaInformation.ImageComparisonOperation.NullValue => ImageCompareOperation
				.NullValue,
			Common.Extensions.Model.MetaInformation.ImageComparisonOperation.AnyValue => ImageCompareOperation.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(coreElementImageCompareOperation),
				coreElementImageCompareOperation, null)
		};
	}

	/// <summary>
	/// Inverse of ToImageCompareOperation over the same five members.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ImageComparisonOperation
		FromImageCompareOperation(ImageCompareOperation apiImageCompareOperation)
	{
		// The discard arm throws with the parameter name and value for any unlisted input, as in
		// the forward mapping.
		return apiImageCompareOperation switch
		{
			ImageCompareOperation.None => Common.Extensions.Model.MetaInformation.ImageComparisonOperation.None,
			ImageCompareOperation.Equal => Common.Extensions.Model.MetaInformation.ImageComparisonOperation.Equal,
			ImageCompareOperation.NotEqual => Common.Extensions.Model.MetaInformation.ImageComparisonOperation
				.NotEqual,
			ImageCompareOperation.NullValue => Common.Extensions.Model.MetaInformation.ImageComparisonOperation
				.NullValue,
			ImageCompareOperation.AnyValue => Common.Extensions.Model.MetaInformation.ImageComparisonOperation
				.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(apiImageCompareOperation),
				apiImageCompareOperation, null)
		};
	}


	public static
		ImageCompareOptions
		ToImageCompareOptions(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ImageComparisonOptions
				coreElementImageCompareOptions)
	{
		// Initialize flags.
		var flags = ImageCompareOptions.None;

		// Return result.
		return flags;
	}

	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.ImageComparisonOptions
		FromImageCompareOptions(
			ImageCompareOptions apiImageCompareOptions)
	{
		// Initialize flags.
		var flags = Common.Extensions.Model.MetaInformation.ImageComparisonOptions.None;

		// Return result.
		return flags;
	}

	/// <summary>
	/// Maps an integer-comparison operation by name. Besides the equality, containment, null and
	/// any cases, it covers the four ordering operations Less, LessOrEqual, Greater and
	/// GreaterOrEqual, thirteen members in all.
	/// </summary>
	public static
		IntegerCompareOperation ToIntegerCompareOperation(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				coreElementIntegerCompareOperation)
	{
		// For example, model LessOrEqual becomes Enums LessOrEqual, while a numeric value naming
		// no member reaches the discard arm and throws ArgumentOutOfRangeException.
		return coreElementIntegerCompareOperation switch
		{
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.None => IntegerCompareOperation.None,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Equal => IntegerCompareOperation.Equal,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.NotEqual =>
				IntegerCompareOperation
					.NotEqual,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Less => IntegerCompareOperation.Less,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.LessOrEqual =>
				IntegerCompareOperation
					.LessOrEqual,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Greater =>
				IntegerCompareOperation.Greater,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.GreaterOrEqual =>
				IntegerCompareOperation
					.GreaterOrEqual,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Contains =>
				IntegerCompareOperation.Contains,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.NotContains =>
				IntegerCompareOperation
					.NotContains,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.IsContained =>
				IntegerCompareOperation.IsContained,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.IsNotContained =>
				IntegerCompareOperation
					.IsNotContained,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.NullValue =>
				IntegerCompareOperation.NullValue,
			Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.AnyValue => IntegerCompareOperation
				.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(coreElementIntegerCompareOperation),
				coreElementIntegerCompareOperation, null)
		};
	}

	/// <summary>
	/// Inverse of ToIntegerCompareOperation, mapping the same thirteen members back by name, so
	/// each handled value round-trips unchanged.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
		FromIntegerCompareOperation(
			IntegerCompareOperation apiIntegerCompareOperation)
	{
		// Arm order does not affect the result because every pattern is a distinct constant; only
		// the discard arm must stay last.
		return apiIntegerCompareOperation switch
		{
			IntegerCompareOperation.None => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.None,
			IntegerCompareOperation.Equal => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Equal,
			IntegerCompareOperation.NotEqual => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.NotEqual,
			IntegerCompareOperation.Less => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.Less,
			IntegerCompareOperation.LessOrEqual => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.LessOrEqual,
			IntegerCompareOperation.Greater => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.Greater,
			IntegerCompareOperation.GreaterOrEqual => Common.Extensions.Model.MetaInformation
				.IntegerComparisonOperation.GreaterOrEqual,
			IntegerCompareOperation.Contains => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.Contains,
			IntegerCompareOperation.NotContains => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.NotContains,
			IntegerCompareOperation.IsContained => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.IsContained,
			IntegerCompareOperation.IsNotContained => Common.Extensions.Model.MetaInformation
				.IntegerComparisonOperation.IsNotContained,
			IntegerCompareOperation.NullValue => Common.Extensions.Model.MetaInformation.IntegerComparisonOperation
				.NullValue,
			IntegerCompareOperation.AnyValue =>
				Common.Extensions.Model.MetaInformation.IntegerComparisonOperation.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(apiIntegerCompareOperation),
				apiIntegerCompareOperation, null)
		};
	}


	/// <summary>
	/// Converts integer-comparison option flags from the model type; Nearest is the only flag
	/// tested, so any other input bits are dropped and the result is either None or Nearest.
	/// </summary>
	public static
		IntegerCompareOptions
		ToIntegerCompareOptions(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IntegerComparisonOptions
				coreElementIntegerCompareOptions)
	{
		// Initialize flags.
		var flags = IntegerCompareOptions.None;

		// Check flags.
		if (coreElementIntegerCompareOptions.HasFlag(Common.Extensions.Model.MetaInformation
			.IntegerComparisonOptions.Nearest))
		{
			// Reached only when every bit of the model Nearest flag is present in the input.
			flags |= IntegerCompareOptions.Nearest;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Reverse of ToIntegerCompareOptions, carrying Nearest back to the model type and returning
	/// None when it is absent.
	/// </summary>
	public static
		Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IntegerComparisonOptions
		FromIntegerCompareOptions(
			IntegerCompareOptions apiIntegerCompareOptions)
	{
		// Initialize flags.
		var flags = Common.Extensions.Model.MetaInformation.IntegerComparisonOptions.None;

		// Check flags.
		if (apiIntegerCompareOptions.HasFlag(IntegerCompareOptions.Nearest))
		{
			// For example, an Enums input of Nearest returns model Nearest, and an input of None
			// returns model None.
			flags |= Common.Extensions.Model.MetaInformation.IntegerComparisonOptions.Nearest;
		}


		// Return result.
		return flags;
	}

	/// <summary>
	/// Maps a double-comparison operation from the model type to the Enums type by name, covering
	/// the same thirteen members as the integer mapping, ordering operations included.
	/// </summary>
	public static
		DoubleCompareOperation ToDoubleCompareOperation(
			Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.DoubleComparisonOperation
				coreElementDoubleCompareOperation)
	{
		// Any value without an arm, including an integer cast to the enum that names no member,
		// throws ArgumentOutOfRangeException with the parameter name and value instead of
		// producing a default.
		return coreElementDoubleCompareOperation switch
		{
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.None => DoubleCompareOperation.None,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.Equal => DoubleCompareOperation.Equal,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.NotEqual => DoubleCompareOperation
				.NotEqual,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.Less => DoubleCompareOperation.Less,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.LessOrEqual => DoubleCompareOperation
				.LessOrEqual,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.Greater => DoubleCompareOperation
				.Greater,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.GreaterOrEqual =>
				DoubleCompareOperation
					.GreaterOrEqual,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.Contains => DoubleCompareOperation
				.Contains,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.NotContains =>
				DoubleCompareOperation
					.NotContains,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.IsContained =>
				DoubleCompareOperation.IsContained,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.IsNotContained =>
				DoubleCompareOperation
					.IsNotContained,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.NullValue =>
				DoubleCompareOperation.NullValue,
			Common.Extensions.Model.MetaInformation.DoubleComparisonOperation.AnyValue => DoubleCompareOperation
				.AnyValue,
			_ => throw new ArgumentOutOfRangeException(nameof(coreElementDoubleCompareOperation),
				coreElementDoubleCompareOperation, null)
		};
	}

}
