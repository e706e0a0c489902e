/*
 * Translates comparison operations and comparison option flags between the Polynom.Wrapper.Common
 * meta-information model and the FullMdm API enums, in both directions, for text, numeric, boolean
 * and string comparisons, plus enum-string options. Each To method takes a common-model value and
 * returns the API value, and each From method does the reverse, so a pair can be chained for a
 * round trip. Operation converters map member by member through a switch and throw on any value
 * without a case. Option converters rebuild a flag set starting from None and copy only the flags
 * they test, so every other bit is dropped. The methods are stateless and share no fields.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public static partial class EnumConverter
    {
        /// <summary>
        /// Converts a common-model text comparison operation to the API enum by member name. The
        /// mapping follows names rather than numeric values, so the two enums need not share
        /// underlying values. Example: the common value Contains returns the API value Contains.
        /// </summary>
        public static TextBasedCompareOperation ToTextBasedCompareOperation(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation coreElementTextBasedCompareOperation)
        {
            // Each of the ten named members has its own case. A value outside them, such as an
            // integer cast to the enum, reaches the default branch.
            switch (coreElementTextBasedCompareOperation)
            {
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.None:
                    return TextBasedCompareOperation.None;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Equal:
                    return TextBasedCompareOperation.Equal;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NotEqual:
                    return TextBasedCompareOperation.NotEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Contains:
                    return TextBasedCompareOperation.Contains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NotContains:
                    return TextBasedCompareOperation.NotContains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.IsContained:
                    return TextBasedCompareOperation.IsContained;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.IsNotContained:
                    return TextBasedCompareOperation.IsNotContained;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Iso13399:
                    return TextBasedCompareOperation.Iso13399;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NullValue:
                    return TextBasedCompareOperation.NullValue;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.AnyValue:
                    return TextBasedCompareOperation.AnyValue;
                // Unknown input fails loudly instead of falling back to None. A common-enum member
                // without a case here therefore raises an ArgumentOutOfRangeException that carries
                // the parameter name and the offending value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementTextBasedCompareOperation), coreElementTextBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Inverse of ToTextBasedCompareOperation over the same ten members, so converting any
        /// named member one way and back yields the member it started from.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation FromTextBasedCompareOperation(TextBasedCompareOperation apiTextBasedCompareOperation)
        {
            // The switch checks names on the API side. A member present in the API enum but not
            // handled here falls to the default branch and throws, so any new member needs a case
            // in both directions.
            switch (apiTextBasedCompareOperation)
            {
                case TextBasedCompareOperation.None:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.None;
                case TextBasedCompareOperation.Equal:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Equal;
                case TextBasedCompareOperation.NotEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NotEqual;
                case TextBasedCompareOperation.Contains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Contains;
                case TextBasedCompareOperation.NotContains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NotContains;
                case TextBasedCompareOperation.IsContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.IsContained;
                case TextBasedCompareOperation.IsNotContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.IsNotContained;
                case TextBasedCompareOperation.Iso13399:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.Iso13399;
                case TextBasedCompareOperation.NullValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.NullValue;
                case TextBasedCompareOperation.AnyValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOperation.AnyValue;
                // As in the forward direction, an API value without a case is rejected with
                // ArgumentOutOfRangeException rather than mapped to a default.
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiTextBasedCompareOperation), apiTextBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Copies the text comparison flags from the common model to the API flags enum. Only
        /// CaseSensitive and PartialEntry are carried over, and each is tested independently, so a
        /// combination of both survives.
        /// </summary>
        public static TextBasedCompareOptions ToTextBasedCompareOptions(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions coreElementTextBasedCompareOptions)
        {
            // Starts from None and ORs in each recognised flag, so the result never holds bits
            // beyond those two. An input with neither flag set comes back as None.
            var result = TextBasedCompareOptions.None;

            // HasFlag is true only when every bit of CaseSensitive is set in the input, and extra
            // bits in the input do not prevent the match. Example: CaseSensitive|PartialEntry
            // passes this test and the next one, giving CaseSensitive|PartialEntry in the API
            // enum.
            if (coreElementTextBasedCompareOptions.HasFlag(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions.CaseSensitive))
            {
                result |= TextBasedCompareOptions.CaseSensitive;
            }

            // PartialEntry is tested independently of CaseSensitive, so either flag can be present
            // without the other. Example: an input of just PartialEntry skips the block above and
            // yields PartialEntry alone.
            if (coreElementTextBasedCompareOptions.HasFlag(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions.PartialEntry))
            {
                result |= TextBasedCompareOptions.PartialEntry;
            }

            // Unlike the operation converters, this method drops unrecognised bits silently
            // instead of throwing.
            return result;
        }

        /// <summary>
        /// Reverse of ToTextBasedCompareOptions with the same two flags. A value built from
        /// CaseSensitive and PartialEntry round-trips unchanged, while any other bits are lost.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions FromTextBasedCompareOptions(TextBasedCompareOptions apiTextBasedCompareOptions)
        {
            // Building from None means the returned value holds only CaseSensitive, PartialEntry
            // or both, never any other bit from the API value.
            var result = Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions.None;

            if (apiTextBasedCompareOptions.HasFlag(TextBasedCompareOptions.CaseSensitive))
            {
                result |= Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions.CaseSensitive;
            }

            if (apiTextBasedCompareOptions.HasFlag(TextBasedCompareOptions.PartialEntry))
            {
                result |= Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.TextBasedComparisonOptions.PartialEntry;
            }

            return result;
        }

        /// <summary>
        /// Numeric operations add the ordering members Less, LessOrEqual, Greater and
        /// GreaterOrEqual and have no Iso13399 member, so this switch covers thirteen members. As
        /// with text, matching is by name and any other value throws.
        /// </summary>
        public static NumericBasedCompareOperation ToNumericBasedCompareOperation(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation coreElementNumericBasedCompareOperation)
        {
            // Each case returns the API member of the same name, and the order of cases carries no
            // meaning.
            switch (coreElementNumericBasedCompareOperation)
            {
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.None:
                    return NumericBasedCompareOperation.None;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Equal:
                    return NumericBasedCompareOperation.Equal;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NotEqual:
                    return NumericBasedCompareOperation.NotEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Less:
                    return NumericBasedCompareOperation.Less;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.LessOrEqual:
                    return NumericBasedCompareOperation.LessOrEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Greater:
                    return NumericBasedCompareOperation.Greater;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.GreaterOrEqual:
                    return NumericBasedCompareOperation.GreaterOrEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Contains:
                    return NumericBasedCompareOperation.Contains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NotContains:
                    return NumericBasedCompareOperation.NotContains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.IsContained:
                    return NumericBasedCompareOperation.IsContained;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.IsNotContained:
                    return NumericBasedCompareOperation.IsNotContained;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NullValue:
                    return NumericBasedCompareOperation.NullValue;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.AnyValue:
                    return NumericBasedCompareOperation.AnyValue;
                // Throws ArgumentOutOfRangeException with the parameter name and value for
                // anything not listed above.
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementNumericBasedCompareOperation), coreElementNumericBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Inverse of ToNumericBasedCompareOperation over the same thirteen members, so a named
        /// member converted one way and back is unchanged.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation FromNumericBasedCompareOperation(NumericBasedCompareOperation apiNumericBasedCompareOperation)
        {
            switch (apiNumericBasedCompareOperation)
            {
                case NumericBasedCompareOperation.None:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.None;
                case NumericBasedCompareOperation.Equal:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Equal;
                case NumericBasedCompareOperation.NotEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NotEqual;
                case NumericBasedCompareOperation.Less:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Less;
                case NumericBasedCompareOperation.LessOrEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.LessOrEqual;
                case NumericBasedCompareOperation.Greater:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Greater;
                case NumericBasedCompareOperation.GreaterOrEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.GreaterOrEqual;
                case NumericBasedCompareOperation.Contains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.Contains;
                case NumericBasedCompareOperation.NotContains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NotContains;
                case NumericBasedCompareOperation.IsContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.IsContained;
                case NumericBasedCompareOperation.IsNotContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.IsNotContained;
                case NumericBasedCompareOperation.NullValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.NullValue;
                case NumericBasedCompareOperation.AnyValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiNumericBasedCompareOperation), apiNumericBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Numeric options carry a single flag, Nearest. The result is None unless the input has
        /// every bit of Nearest set.
        /// </summary>
        public static NumericBasedCompareOptions ToNumericBasedCompareOptions(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOptions coreElementNumericBasedCompareOptions)
        {
            var result = NumericBasedCompareOptions.None;

            // Example: an input of Nearest yields Nearest, and an input with no bits set yields
            // None. Any other bits in the input never reach the result.
            if (coreElementNumericBasedCompareOptions.HasFlag(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOptions.Nearest))
            {
                result |= NumericBasedCompareOptions.Nearest;
            }

            return result;
        }

        /// <summary>
        /// Reverse of ToNumericBasedCompareOptions: only Nearest is copied back, so any other bit
        /// in the API value is discarded.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOptions FromNumericBasedCompareOptions(NumericBasedCompareOptions apiNumericBasedCompareOptions)
        {
            var result = Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOptions.None;

            if (apiNumericBasedCompareOptions.HasFlag(NumericBasedCompareOptions.Nearest))
            {
                result |= Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.NumericBasedComparisonOptions.Nearest;
            }

            return result;
        }

        /// <summary>
        /// Boolean operations have only five members: None, Equal, NotEqual, NullValue and
        /// AnyValue. Each maps to the member of the same name, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static BooleanBasedCompareOperation ToBooleanBasedCompareOperation(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation coreElementBooleanBasedCompareOperation)
        {
            // Cases match by member name, so the underlying numeric values of the two boolean
            // enums may differ without affecting the result.
            switch (coreElementBooleanBasedCompareOperation)
            {
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.None:
                    return BooleanBasedCompareOperation.None;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.Equal:
                    return BooleanBasedCompareOperation.Equal;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.NotEqual:
                    return BooleanBasedCompareOperation.NotEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.NullValue:
                    return BooleanBasedCompareOperation.NullValue;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.AnyValue:
                    return BooleanBasedCompareOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementBooleanBasedCompareOperation), coreElementBooleanBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Inverse of ToBooleanBasedCompareOperation over the same five members, throwing for any
        /// API value without a case.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation FromBooleanBasedCompareOperation(BooleanBasedCompareOperation apiBooleanBasedCompareOperation)
        {
            switch (apiBooleanBasedCompareOperation)
            {
                case BooleanBasedCompareOperation.None:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.None;
                case BooleanBasedCompareOperation.Equal:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.Equal;
                case BooleanBasedCompareOperation.NotEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.NotEqual;
                case BooleanBasedCompareOperation.NullValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.NullValue;
                case BooleanBasedCompareOperation.AnyValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiBooleanBasedCompareOperation), apiBooleanBasedCompareOperation, null);
            }
        }

        /// <summary>
        /// Returns the API None value for every input. The parameter is never read, so whatever
        /// bits the common value holds are not carried across.
        /// </summary>
        public static BooleanBasedCompareOptions ToBooleanBasedCompareOptions(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOptions coreElementBooleanBasedCompareOptions)
        {
            // No flags are tested before the return, so this is None in all cases.
            var result = BooleanBasedCompareOptions.None;

            return result;
        }

        /// <summary>
        /// Like ToBooleanBasedCompareOptions, this returns the common-model None for any input, so
        /// a round trip of boolean options always ends at None.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOptions FromBooleanBasedCompareOptions(BooleanBasedCompareOptions apiBooleanBasedCompareOptions)
        {
            var result = Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.BooleanBasedComparisonOptions.None;

            return result;
        }

        /// <summary>
        /// Maps StringBasedComparisonOperation to StringCompareOperation; the API name drops
        /// "Based", which matters when searching for callers. It covers every text-comparison
        /// member plus StartsWith, EndsWith and Match, thirteen in all.
        /// </summary>
        public static StringCompareOperation ToStringCompareOperation(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation coreElementStringCompareOperation)
        {
            // Ten cases mirror the text mapping, and all cases return the API member with the same
            // name.
            switch (coreElementStringCompareOperation)
            {
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.None:
                    return StringCompareOperation.None;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Equal:
                    return StringCompareOperation.Equal;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NotEqual:
                    return StringCompareOperation.NotEqual;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Contains:
                    return StringCompareOperation.Contains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NotContains:
                    return StringCompareOperation.NotContains;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.IsContained:
                    return StringCompareOperation.IsContained;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.IsNotContained:
                    return StringCompareOperation.IsNotContained;
                // StartsWith, EndsWith and Match are what set the string mapping apart from the
                // text mapping above, whose enums have no such members.
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.StartsWith:
                    return StringCompareOperation.StartsWith;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.EndsWith:
                    return StringCompareOperation.EndsWith;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Match:
                    return StringCompareOperation.Match;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Iso13399:
                    return StringCompareOperation.Iso13399;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NullValue:
                    return StringCompareOperation.NullValue;
                case Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.AnyValue:
                    return StringCompareOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementStringCompareOperation), coreElementStringCompareOperation, null);
            }
        }

        /// <summary>
        /// Inverse of ToStringCompareOperation over the same thirteen members. Any value without a
        /// case throws ArgumentOutOfRangeException with the parameter name and value.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation FromStringCompareOperation(StringCompareOperation apiStringCompareOperation)
        {
            switch (apiStringCompareOperation)
            {
                case StringCompareOperation.None:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.None;
                case StringCompareOperation.Equal:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Equal;
                case StringCompareOperation.NotEqual:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NotEqual;
                case StringCompareOperation.Contains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Contains;
                case StringCompareOperation.NotContains:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NotContains;
                case StringCompareOperation.IsContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.IsContained;
                case StringCompareOperation.IsNotContained:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.IsNotContained;
                case StringCompareOperation.StartsWith:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.StartsWith;
                case StringCompareOperation.EndsWith:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.EndsWith;
                case StringCompareOperation.Match:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Match;
                case StringCompareOperation.Iso13399:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.Iso13399;
                case StringCompareOperation.NullValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.NullValue;
                case StringCompareOperation.AnyValue:
                    return Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiStringCompareOperation), apiStringCompareOperation, null);
            }
        }

        /// <summary>
        /// String options copy only CaseSensitive and, unlike the text options, have no
        /// PartialEntry. An input containing other bits comes back with just CaseSensitive or as
        /// None.
        /// </summary>
        public static StringCompareOptions ToStringCompareOptions(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions coreElementStringCompareOptions)
        {
            // Only one flag is tested below, so this None is the result whenever CaseSensitive is
            // absent from the input.
            var result = StringCompareOptions.None;

            // Because HasFlag is used, the flag is copied whenever all its bits are present,
            // regardless of any other bits in the input.
            if (coreElementStringCompareOptions.HasFlag(Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions.CaseSensitive))
            {
                result |= StringCompareOptions.CaseSensitive;
            }

            return result;
        }

        /// <summary>
        /// Reverse of ToStringCompareOptions: the result is CaseSensitive when the API value has
        /// that flag and None otherwise.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions FromStringCompareOptions(StringCompareOptions apiStringCompareOptions)
        {
            var result = Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions.None;

            // Uses the same HasFlag test as the forward direction, which keeps the pair symmetric
            // for CaseSensitive.
            if (apiStringCompareOptions.HasFlag(StringCompareOptions.CaseSensitive))
            {
                result |= Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions.CaseSensitive;
            }

            return result;
        }

        /// <summary>
        /// Converts API enum-string options to the common-model EnumStringComparisonOptions. The
        /// parameter is never read, and every input yields None.
        /// </summary>
        public static Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOptions FromEnumStringCompareOptions(EnumStringCompareOptions options)
        {
            // Nothing is ORed in after this assignment, so none of the flags set on options appear
            // in the returned value.
            var result = Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOptions.None;

            return result;
        }
    }
}
