/*
 * Converts values between pairs of parallel enums in both directions: comparison operations and
 * options for double and int values, compatibility direction, concept tree view options and double
 * value kinds. Each To method takes the enum given by its coreElement parameter and returns the
 * unqualified counterpart resolved through the usings, and each From method does the reverse.
 * Single-choice enums go through switch expressions that pair members by name and throw
 * ArgumentOutOfRangeException for anything else. Flag enums are rebuilt from None by testing each
 * known flag with HasFlag and OR-ing in the matching flag. All methods are static, share no state
 * and can be called in any order.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public static partial class EnumConverter
{
    /// <summary>
    /// Pairs each of the thirteen operation members with the member of the same name, so the two
    /// enums' underlying numbers need not line up; for example Less maps to Less and AnyValue to
    /// AnyValue.
    /// </summary>
    public static EnumDoubleCompareOperation ToEnumDoubleCompareOperation(
        EnumDoubleComparisonOperation coreElementEnumDoubleCompareOperation)
    {
        // The discard arm catches any value outside the listed members, such as an integer cast to
        // the enum, and throws with the parameter name and the offending value; passing null as
        // the message leaves the exception's default text in place.
        return coreElementEnumDoubleCompareOperation switch
        {
            EnumDoubleComparisonOperation.None => EnumDoubleCompareOperation.None,
            EnumDoubleComparisonOperation.Equal => EnumDoubleCompareOperation.Equal,
            EnumDoubleComparisonOperation.NotEqual => EnumDoubleCompareOperation.NotEqual,
            EnumDoubleComparisonOperation.Less => EnumDoubleCompareOperation.Less,
            EnumDoubleComparisonOperation.LessOrEqual => EnumDoubleCompareOperation.LessOrEqual,
            EnumDoubleComparisonOperation.Greater => EnumDoubleCompareOperation.Greater,
            EnumDoubleComparisonOperation.GreaterOrEqual => EnumDoubleCompareOperation.GreaterOrEqual,
            EnumDoubleComparisonOperation.Contains => EnumDoubleCompareOperation.Contains,
            EnumDoubleComparisonOperation.NotContains => EnumDoubleCompareOperation.NotContains,
            EnumDoubleComparisonOperation.IsContained => EnumDoubleCompareOperation.IsContained,
            EnumDoubleComparisonOperation.IsNotContained => EnumDoubleCompareOperation.IsNotContained,
            EnumDoubleComparisonOperation.NullValue => EnumDoubleCompareOperation.NullValue,
            EnumDoubleComparisonOperation.AnyValue => EnumDoubleCompareOperation.AnyValue,
            _ => throw new ArgumentOutOfRangeException(nameof(coreElementEnumDoubleCompareOperation),
                coreElementEnumDoubleCompareOperation, null)
        };
    }

    /// <summary>
    /// Inverse of ToEnumDoubleCompareOperation over the same thirteen members, so converting a
    /// listed member there and back returns the value it started with.
    /// </summary>
    public static EnumDoubleComparisonOperation FromEnumDoubleCompareOperation(
        EnumDoubleCompareOperation apiEnumDoubleCompareOperation)
    {
        // As in the other direction, an unlisted value throws ArgumentOutOfRangeException rather
        // than falling back to None.
        return apiEnumDoubleCompareOperation switch
        {
            EnumDoubleCompareOperation.None => EnumDoubleComparisonOperation.None,
            EnumDoubleCompareOperation.Equal => EnumDoubleComparisonOperation.Equal,
            EnumDoubleCompareOperation.NotEqual => EnumDoubleComparisonOperation.NotEqual,
            EnumDoubleCompareOperation.Less => EnumDoubleComparisonOperation.Less,
            EnumDoubleCompareOperation.LessOrEqual => EnumDoubleComparisonOperation.LessOrEqual,
            EnumDoubleCompareOperation.Greater => EnumDoubleComparisonOperation.Greater,
            EnumDoubleCompareOperation.GreaterOrEqual => EnumDoubleComparisonOperation.GreaterOrEqual,
            EnumDoubleCompareOperation.Contains => EnumDoubleComparisonOperation.Contains,
            EnumDoubleCompareOperation.NotContains => EnumDoubleComparisonOperation.NotContains,
            EnumDoubleCompareOperation.IsContained => EnumDoubleComparisonOperation.IsContained,
            EnumDoubleCompareOperation.IsNotContained => EnumDoubleComparisonOperation.IsNotContained,
            EnumDoubleCompareOperation.NullValue => EnumDoubleComparisonOperation.NullValue,
            EnumDoubleCompareOperation.AnyValue => EnumDoubleComparisonOperation.AnyValue,
            _ => throw new ArgumentOutOfRangeException(nameof(apiEnumDoubleCompareOperation),
                apiEnumDoubleCompareOperation, null)
        };
    }

    /// <summary>
    /// Nearest is the only flag carried over, and any other bits set in the input are dropped
    /// without an exception; for example an input with Nearest set yields Nearest, and one without
    /// it yields None.
    /// </summary>
    public static EnumDoubleCompareOptions ToEnumDoubleCompareOptions(
        EnumDoubleComparisonOptions coreElementEnumDoubleCompareOptions)
    {
        // Starting from None means the result holds only the flags that the checks below copy in.
        var enumDoubleCompareOptions = EnumDoubleCompareOptions.None;
        // HasFlag is true only when every bit of Nearest is set in the input, so the matching
        // target flag is added by name, not by copying the raw bits.
        if (coreElementEnumDoubleCompareOptions.HasFlag(EnumDoubleComparisonOptions.Nearest))
            enumDoubleCompareOptions |= EnumDoubleCompareOptions.Nearest;

        return enumDoubleCompareOptions;
    }

    /// <summary>
    /// Mirror of ToEnumDoubleCompareOptions, with Nearest again the only flag that survives the
    /// conversion.
    /// </summary>
    public static EnumDoubleComparisonOptions FromEnumDoubleCompareOptions(
        EnumDoubleCompareOptions apiEnumDoubleCompareOptions)
    {
        var enumDoubleCompareOptions = EnumDoubleComparisonOptions.None;
        // Maps Nearest by name, so the two option enums may give it different underlying values.
        if (apiEnumDoubleCompareOptions.HasFlag(EnumDoubleCompareOptions.Nearest))
            enumDoubleCompareOptions |= EnumDoubleComparisonOptions.Nearest;

        return enumDoubleCompareOptions;
    }

    /// <summary>
    /// Uses the same name-by-name pairing as the double version, covering the same thirteen
    /// operations for the int comparison enums.
    /// </summary>
    public static EnumIntCompareOperation ToEnumIntCompareOperation(
        EnumIntComparisonOperation coreElementEnumIntCompareOperation)
    {
        // Values outside the thirteen listed members throw ArgumentOutOfRangeException, naming the
        // parameter and the value.
        return coreElementEnumIntCompareOperation switch
        {
            EnumIntComparisonOperation.None => EnumIntCompareOperation.None,
            EnumIntComparisonOperation.Equal => EnumIntCompareOperation.Equal,
            EnumIntComparisonOperation.NotEqual => EnumIntCompareOperation.NotEqual,
            EnumIntComparisonOperation.Less => EnumIntCompareOperation.Less,
            EnumIntComparisonOperation.LessOrEqual => EnumIntCompareOperation.LessOrEqual,
            EnumIntComparisonOperation.Greater => EnumIntCompareOperation.Greater,
            EnumIntComparisonOperation.GreaterOrEqual => EnumIntCompareOperation.GreaterOrEqual,
            EnumIntComparisonOperation.Contains => EnumIntCompareOperation.Contains,
            EnumIntComparisonOperation.NotContains => EnumIntCompareOperation.NotContains,
            EnumIntComparisonOperation.IsContained => EnumIntCompareOperation.IsContained,
            EnumIntComparisonOperation.IsNotContained => EnumIntCompareOperation.IsNotContained,
            EnumIntComparisonOperation.NullValue => EnumIntCompareOperation.NullValue,
            EnumIntComparisonOperation.AnyValue => EnumIntCompareOperation.AnyValue,
            _ => throw new ArgumentOutOfRangeException(nameof(coreElementEnumIntCompareOperation),
                coreElementEnumIntCompareOperation, null)
        };
    }


    /// <summary>
    /// Inverse of ToEnumIntCompareOperation, so each listed member survives a round trip unchanged.
    /// </summary>
    public static EnumIntComparisonOperation FromEnumIntCompareOperation(
        EnumIntCompareOperation apiEnumIntCompareOperation)
    {
        return apiEnumIntCompareOperation switch
        {
            EnumIntCompareOperation.None => EnumIntComparisonOperation.None,
            EnumIntCompareOperation.Equal => EnumIntComparisonOperation.Equal,
            EnumIntCompareOperation.NotEqual => EnumIntComparisonOperation.NotEqual,
            EnumIntCompareOperation.Less => EnumIntComparisonOperation.Less,
            EnumIntCompareOperation.LessOrEqual => EnumIntComparisonOperation.LessOrEqual,
            EnumIntCompareOperation.Greater => EnumIntComparisonOperation.Greater,
            EnumIntCompareOperation.GreaterOrEqual => EnumIntComparisonOperation.GreaterOrEqual,
            EnumIntCompareOperation.Contains => EnumIntComparisonOperation.Contains,
            EnumIntCompareOperation.NotContains => EnumIntComparisonOperation.NotContains,
            EnumIntCompareOperation.IsContained => EnumIntComparisonOperation.IsContained,
            EnumIntCompareOperation.IsNotContained => EnumIntComparisonOperation.IsNotContained,
            EnumIntCompareOperation.NullValue => EnumIntComparisonOperation.NullValue,
            EnumIntCompareOperation.AnyValue => EnumIntComparisonOperation.AnyValue,
            _ => throw new ArgumentOutOfRangeException(nameof(apiEnumIntCompareOperation),
                apiEnumIntCompareOperation, null)
        };
    }

    /// <summary>
    /// Copies only Nearest and drops any other input bits; an input with Nearest set gives Nearest,
    /// and any other input gives None.
    /// </summary>
    public static EnumIntCompareOptions ToEnumIntCompareOptions(
        EnumIntComparisonOptions coreElementEnumIntCompareOptions)
    {
        var enumIntCompareOptions = EnumIntCompareOptions.None;
        // The target flag is set only when all bits of the source Nearest flag are present.
        if (coreElementEnumIntCompareOptions.HasFlag(EnumIntComparisonOptions.Nearest))
            enumIntCompareOptions |= EnumIntCompareOptions.Nearest;

        return enumIntCompareOptions;
    }


    /// <summary>
    /// Mirror of ToEnumIntCompareOptions; Nearest is the single flag carried over.
    /// </summary>
    public static EnumIntComparisonOptions FromEnumIntCompareOptions(
        EnumIntCompareOptions apiEnumIntCompareOptions)
    {
        var enumIntCompareOptions = EnumIntComparisonOptions.None;
        if (apiEnumIntCompareOptions.HasFlag(EnumIntCompareOptions.Nearest))
            enumIntCompareOptions |= EnumIntComparisonOptions.Nearest;

        return enumIntCompareOptions;
    }

    /// <summary>
    /// Handles the three directions None, Forward and Backward; the source type is qualified with
    /// Properties, and the unqualified return type resolves through the usings.
    /// </summary>
    public static CompatibilityDirection ToCompatibilityDirection(
        Properties.CompatibilityDirection coreElementCompatibilityDirection)
    {
        // Any value other than the three named directions throws ArgumentOutOfRangeException
        // instead of defaulting to None.
        return coreElementCompatibilityDirection switch
        {
            Properties.CompatibilityDirection.None => CompatibilityDirection.None,
            Properties.CompatibilityDirection.Forward => CompatibilityDirection.Forward,
            Properties.CompatibilityDirection.Backward => CompatibilityDirection.Backward,
            _ => throw new ArgumentOutOfRangeException(nameof(coreElementCompatibilityDirection),
                coreElementCompatibilityDirection, null)
        };
    }

    /// <summary>
    /// Inverse of ToCompatibilityDirection; Forward comes back as Forward and Backward as Backward.
    /// </summary>
    public static Properties.CompatibilityDirection FromCompatibilityDirection(
        CompatibilityDirection apiCompatibilityDirection)
    {
        return apiCompatibilityDirection switch
        {
            CompatibilityDirection.None => Properties.CompatibilityDirection.None,
            CompatibilityDirection.Forward => Properties.CompatibilityDirection.Forward,
            CompatibilityDirection.Backward => Properties.CompatibilityDirection.Backward,
            _ => throw new ArgumentOutOfRangeException(nameof(apiCompatibilityDirection),
                apiCompatibilityDirection, null)
        };
    }

    /// <summary>
    /// ShowNameAndDescription is the only non-None flag tested here, so other bits in the input do
    /// not reach the result.
    /// </summary>
    public static ConceptClassificationTreeOptions ToConceptClassificationTreeOptions(
        Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTreeOptions
            coreElementConceptClassificationTreeOptions)
    {
        // The result begins at None and gains only the flags copied in below.
        var classificationTreeOptions = ConceptClassificationTreeOptions.None;
        // When the input has every bit of ShowNameAndDescription set, the same-named flag is added
        // to the result.
        if (coreElementConceptClassificationTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView
                    .ConceptClassificationTreeOptions.ShowNameAndDescription))
            classificationTreeOptions |= ConceptClassificationTreeOptions.ShowNameAndDescription;
        if (coreElementConceptClassificationTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTreeOptions.None))
            classificationTreeOptions |= ConceptClassificationTreeOptions.None;

        return classificationTreeOptions;
    }

    /// <summary>
    /// Converts the wrapper's tree options back into the Properties type, starting from that type's
    /// None.
    /// </summary>
    public static Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTreeOptions
        FromConceptClassificationTreeOptions(
            ConceptClassificationTreeOptions apiConceptClassificationTreeOptions)
    {
        var classificationTreeOptions = Properties.Extensions.Model.Concepts.TreeView
            .ConceptClassificationTreeOptions.None;
        // ShowNameAndDescription on the input sets the same-named flag in the Properties type.
        if (apiConceptClassificationTreeOptions.HasFlag(ConceptClassificationTreeOptions
                .ShowNameAndDescription))
            classificationTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptClassificationTreeOptions.ShowNameAndDescription;
        if (apiConceptClassificationTreeOptions.HasFlag(ConceptClassificationTreeOptions
                .ShowNameAndDescription))
            classificationTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptClassificationTreeOptions.None;

        return classificationTreeOptions;
    }

    /// <summary>
    /// Copies three independent flags by name; for example an input with
    /// ShowInheritedConceptPropertySources and AsListView set yields those two flags, with
    /// ShowNestedContractPropertySources left clear.
    /// </summary>
    public static ConceptPropertySourcesTreeOptions ToConceptPropertySourcesTreeOptions(
        Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions
            coreElementConceptPropertySourcesTreeOptions)
    {
        // Beginning at None keeps any flag that is not tested below out of the result.
        var conceptPropertySourcesTreeOptions = ConceptPropertySourcesTreeOptions.None;
        // Each check below is separate, so any combination of the three flags passes through, and
        // their order does not change the result.
        if (coreElementConceptPropertySourcesTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions
                    .ShowInheritedConceptPropertySources))
            conceptPropertySourcesTreeOptions |=
                ConceptPropertySourcesTreeOptions.ShowInheritedConceptPropertySources;
        // The nested contract sources flag is checked on its own, apart from the inherited one.
        if (coreElementConceptPropertySourcesTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions
                    .ShowNestedContractPropertySources))
            conceptPropertySourcesTreeOptions |=
                ConceptPropertySourcesTreeOptions.ShowNestedContractPropertySources;
        // AsListView is copied independently of the two source flags.
        if (coreElementConceptPropertySourcesTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions.AsListView))
            conceptPropertySourcesTreeOptions |= ConceptPropertySourcesTreeOptions.AsListView;
        if (coreElementConceptPropertySourcesTreeOptions.HasFlag(
                Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions.None))
            conceptPropertySourcesTreeOptions |= ConceptPropertySourcesTreeOptions.None;

        return conceptPropertySourcesTreeOptions;
    }

    /// <summary>
    /// Reverse of ToConceptPropertySourcesTreeOptions, returning the Properties type whose name
    /// ends in TreeViewOptions rather than TreeOptions.
    /// </summary>
    public static
        Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourcesTreeViewOptions
        FromConceptPropertySourcesTreeOptions(
            ConceptPropertySourcesTreeOptions apiConceptPropertySourcesTreeOptions)
    {
        var conceptPropertySourcesTreeOptions = Properties.Extensions.Model.Concepts.TreeView
            .ConceptPropertySourcesTreeViewOptions.None;
        // Each of the three flags is tested separately, so a combination such as inherited plus
        // nested sources carries over intact.
        if (apiConceptPropertySourcesTreeOptions.HasFlag(ConceptPropertySourcesTreeOptions
                .ShowInheritedConceptPropertySources))
            conceptPropertySourcesTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptPropertySourcesTreeViewOptions.ShowInheritedConceptPropertySources;
        if (apiConceptPropertySourcesTreeOptions.HasFlag(ConceptPropertySourcesTreeOptions
                .ShowNestedContractPropertySources))
            conceptPropertySourcesTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptPropertySourcesTreeViewOptions.ShowNestedContractPropertySources;
        // AsListView is mapped on its own and does not depend on the other two flags.
        if (apiConceptPropertySourcesTreeOptions.HasFlag(ConceptPropertySourcesTreeOptions.AsListView))
            conceptPropertySourcesTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptPropertySourcesTreeViewOptions.AsListView;
        if (apiConceptPropertySourcesTreeOptions.HasFlag(ConceptPropertySourcesTreeOptions.None))
            conceptPropertySourcesTreeOptions |= Properties.Extensions.Model.Concepts.TreeView
                .ConceptPropertySourcesTreeViewOptions.None;

        return conceptPropertySourcesTreeOptions;
    }

    /// <summary>
    /// Maps the four value kinds Simple, Range, Tolerance and NumberInRange by name onto the
    /// same-named property modes.
    /// </summary>
    public static DoublePropertyMode ToDoublePropertyMode(Polynom.Common.Values.Double.DoubleValueKind
        coreElementDoublePropertyMode)
    {
        // The switch lists no None member, so only the four named kinds convert and every other
        // value throws ArgumentOutOfRangeException.
        return coreElementDoublePropertyMode switch
        {
            Polynom.Common.Values.Double.DoubleValueKind.Simple => DoublePropertyMode.Simple,
            Polynom.Common.Values.Double.DoubleValueKind.Range => DoublePropertyMode.Range,
            Polynom.Common.Values.Double.DoubleValueKind.Tolerance => DoublePropertyMode.Tolerance,
            Polynom.Common.Values.Double.DoubleValueKind.NumberInRange => DoublePropertyMode.NumberInRange,
            _ => throw new ArgumentOutOfRangeException(nameof(coreElementDoublePropertyMode),
                coreElementDoublePropertyMode, null)
        };
    }

    public static Polynom.Common.Values.Double.DoubleValueKind FromDoublePropertyMode(
        DoublePropertyMode apiDoublePropertyMode)
    {
        // An unlisted mode throws ArgumentOutOfRangeException carrying the parameter name and the
        // value.
        return apiDoublePropertyMode switch
        {
            DoublePropertyMode.Simple => Polynom.Common.Values.Double.DoubleValueKind.Simple,
            DoublePropertyMode.Range => Polynom.Common.Values.Double.DoubleValueKind.Range,
            DoublePropertyMode.Tolerance => Polynom.Common.Values.Double.DoubleValueKind.Tolerance,
            DoublePropertyMode.NumberInRange => Polynom.Common.Values.Double.DoubleValueKind.NumberInRange,
            _ => throw new ArgumentOutOfRangeException(
                nameof(apiDoublePropertyMode), apiDoublePropertyMode, null)
        };
    }
}
