/*
 * Translates option flags and type codes between two parallel enum families: the core-side types,
 * imported under the Core* aliases, and the same-named enums from the FullMdm enums namespace. The
 * flag enums are rebuilt one member at a time: the method starts from None, tests each member with
 * HasFlag and ORs in the same-named member of the other type. The single-valued enums are mapped
 * through switch statements that match by member name and throw ArgumentOutOfRangeException for
 * any value not listed. The methods keep no state and do not call each other, so they can be
 * called in any order; the class is partial, so it can hold more converters.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView;
using CorePropertyType = Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType;
using CorePropertyMixedComparisonType = Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionMixedComparisonType;
using CorePropDefClassificationTreeOptions =
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTreeOptions;
using CorePropertyCollectionOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.OwnerPropertiesOptions;
using PropDefClassificationTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.PropDefClassificationTreeOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
public static partial class EnumConverter
{
    /// <summary>
    /// Converts api tree options to the core flag type by testing named members one by one, so
    /// input bits that have no test here do not reach the result.
    /// </summary>
    public static CorePropDefClassificationTreeOptions
        FromPropDefClassificationTreeOptions(PropDefClassificationTreeOptions apiPropDefClassificationTreeOptions)
    {
        // The result starts empty and only ever gains bits through OR, so the order of the checks
        // below has no effect on the outcome.
        CorePropDefClassificationTreeOptions propDefClassificationTreeOptions = CorePropDefClassificationTreeOptions.None;
        // HasFlag is true only when every bit of the tested member is set in the input, and it
        // compares bit patterns, so both enums must keep matching meanings for same-named members.
        if (apiPropDefClassificationTreeOptions.HasFlag(PropDefClassificationTreeOptions.ShowTablePropertyDefinitionColumns))
        {
            propDefClassificationTreeOptions = propDefClassificationTreeOptions | CorePropDefClassificationTreeOptions.ShowTablePropertyDefinitionColumns;
        }
        if (apiPropDefClassificationTreeOptions.HasFlag(PropDefClassificationTreeOptions.None))
        {
            propDefClassificationTreeOptions = propDefClassificationTreeOptions | CorePropDefClassificationTreeOptions.None;
        }
        // The returned value holds only core members whose api counterparts passed a HasFlag test;
        // for example, input carrying ShowTablePropertyDefinitionColumns yields the core
        // ShowTablePropertyDefinitionColumns.
        return propDefClassificationTreeOptions;
    }

    /// <summary>
    /// Maps core owner-property flags to the api PropertyCollectionOptions by copying each named
    /// member that HasFlag finds, and it is the mirror of FromPropertyCollectionOptions below.
    /// Unlike the switch-based converters, it never throws: any input bit that no test covers is
    /// dropped without notice. A member added to either enum needs a new test here and in the
    /// mirror method, or it will be lost in that direction.
    /// </summary>
    public static PropertyCollectionOptions
       ToPropertyCollectionOptions(CorePropertyCollectionOptions coreElementPropertyCollectionOptions)
    {
        // Accumulator for the api flags; if none of the tests below succeed, this starting None is
        // what the method returns.
        PropertyCollectionOptions propertyCollectionOptions = PropertyCollectionOptions.None;
        // Each block repeats one pattern: test one core member and, if every one of its bits is
        // present, OR in the api member with the same name. For example, input IgnoreEvents |
        // Hidden passes only those two tests and returns the api IgnoreEvents | Hidden.
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.IgnorePropertyValues))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.IgnorePropertyValues;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.IgnoreEvents))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.IgnoreEvents;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.OwnProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.OwnProperties;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.WithValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.WithValue;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.WithoutValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.WithoutValue;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.DisplayedForSelection))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.DisplayedForSelection;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.SetBeforeApplying))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.SetBeforeApplying;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Unique))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Unique;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Mandatory))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Mandatory;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Hidden))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Hidden;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Indexable))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Indexable;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Special))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Special;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.DefaultIfEmpty))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.DefaultIfEmpty;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.LinkedProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.LinkedProperties;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.NonLinkedProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.NonLinkedProperties;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.DynamicWithValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.DynamicWithValue;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.DynamicWithoutValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.DynamicWithoutValue;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.DynamicProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.DynamicProperties;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.ConceptProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.ConceptProperties;
        }
        // If Default is a combination of other members, this test passes only when all of them are
        // present. In that case the OR sets bits that earlier tests have already copied, so the
        // result does not change.
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.Default))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.Default;
        }
        if (coreElementPropertyCollectionOptions.HasFlag(CorePropertyCollectionOptions.OnlyPropertySources))
        {
            propertyCollectionOptions = propertyCollectionOptions | PropertyCollectionOptions.OnlyPropertySources;
        }
        // Because OR is idempotent and order-free, a member whose bits overlap with another member
        // is still represented once in the result.
        return propertyCollectionOptions;
    }

    /// <summary>
    /// Extension-method mirror of ToPropertyCollectionOptions: it tests the api
    /// PropertyCollectionOptions against the same list of names in the same order and ORs in the
    /// core members. Callers can write options.FromPropertyCollectionOptions(). The two methods
    /// undo each other only for inputs built from members that both lists test.
    /// </summary>
    public static CorePropertyCollectionOptions 
        FromPropertyCollectionOptions(this PropertyCollectionOptions apiPropertyCollectionOptions)
    {
        // Accumulator for the core flags; it starts at None and is returned unchanged when no
        // listed api member is found in the input.
        CorePropertyCollectionOptions propertyCollectionOptions = CorePropertyCollectionOptions.None;
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.IgnorePropertyValues))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.IgnorePropertyValues;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.IgnoreEvents))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.IgnoreEvents;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.OwnProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.OwnProperties;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.WithValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.WithValue;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.WithoutValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.WithoutValue;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.DisplayedForSelection))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.DisplayedForSelection;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.SetBeforeApplying))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.SetBeforeApplying;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Unique))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Unique;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Mandatory))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Mandatory;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Hidden))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Hidden;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Indexable))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Indexable;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Special))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Special;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.DefaultIfEmpty))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.DefaultIfEmpty;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.LinkedProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.LinkedProperties;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.NonLinkedProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.NonLinkedProperties;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.DynamicWithValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.DynamicWithValue;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.DynamicWithoutValue))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.DynamicWithoutValue;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.DynamicProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.DynamicProperties;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.ConceptProperties))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.ConceptProperties;
        }
        // Same rule as in the opposite direction: a multi-bit Default is copied only when every
        // one of its bits is already set in the api value.
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.Default))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.Default;
        }
        if (apiPropertyCollectionOptions.HasFlag(PropertyCollectionOptions.OnlyPropertySources))
        {
            propertyCollectionOptions = propertyCollectionOptions | CorePropertyCollectionOptions.OnlyPropertySources;
        }
        // Api bits that match no listed member are not carried over; they are dropped without an
        // exception.
        return propertyCollectionOptions;
    }

    /// <summary>
    /// Maps the core mixed comparison type to the api enum by matching member names, not numeric
    /// values, so the two enums may number their members differently without breaking the
    /// conversion.
    /// </summary>
    public static PropertyMixedComparisonType
        ToPropertyMixedComparisonType(CorePropertyMixedComparisonType coreElementPropertyMixedComparisonType)
    {
        // Every named member is listed once; a value that is not one of these names, such as an
        // integer cast to the enum, falls through to the default case.
        switch (coreElementPropertyMixedComparisonType)
        {
            case CorePropertyMixedComparisonType.None:
                return PropertyMixedComparisonType.None;
            case CorePropertyMixedComparisonType.Binary:
                return PropertyMixedComparisonType.Binary;
            case CorePropertyMixedComparisonType.BooleanBased:
                return PropertyMixedComparisonType.BooleanBased;
            case CorePropertyMixedComparisonType.Color:
                return PropertyMixedComparisonType.Color;
            case CorePropertyMixedComparisonType.DateTime:
                return PropertyMixedComparisonType.DateTime;
            case CorePropertyMixedComparisonType.TextBased:
                return PropertyMixedComparisonType.TextBased;
            case CorePropertyMixedComparisonType.Image:
                return PropertyMixedComparisonType.Image;
            case CorePropertyMixedComparisonType.Numeric:
                return PropertyMixedComparisonType.Numeric;
            case CorePropertyMixedComparisonType.Optical:
                return PropertyMixedComparisonType.Optical;
            case CorePropertyMixedComparisonType.Guid:
                return PropertyMixedComparisonType.Guid;
            case CorePropertyMixedComparisonType.Table:
                return PropertyMixedComparisonType.Table;
            // The exception carries the parameter name and the offending value, so an unmapped
            // member, for example one newly added to the core enum, fails loudly here rather than
            // turning into a wrong api value.
            default:
                throw new ArgumentOutOfRangeException(nameof(coreElementPropertyMixedComparisonType),
                    coreElementPropertyMixedComparisonType, null);
        }
    }

    /// <summary>
    /// Extension-method inverse of ToPropertyMixedComparisonType, with the same eleven name-to-name
    /// cases. A round trip through both methods returns the starting value for each member listed
    /// in the switch.
    /// </summary>
    public static CorePropertyMixedComparisonType 
        FromPropertyMixedComparisonType(this PropertyMixedComparisonType apiPropertyMixedComparisonType)
    {
        switch (apiPropertyMixedComparisonType)
        {
            case PropertyMixedComparisonType.None:
                return CorePropertyMixedComparisonType.None;
            case PropertyMixedComparisonType.Binary:
                return CorePropertyMixedComparisonType.Binary;
            case PropertyMixedComparisonType.BooleanBased:
                return CorePropertyMixedComparisonType.BooleanBased;
            case PropertyMixedComparisonType.Color:
                return CorePropertyMixedComparisonType.Color;
            case PropertyMixedComparisonType.DateTime:
                return CorePropertyMixedComparisonType.DateTime;
            case PropertyMixedComparisonType.TextBased:
                return CorePropertyMixedComparisonType.TextBased;
            case PropertyMixedComparisonType.Image:
                return CorePropertyMixedComparisonType.Image;
            case PropertyMixedComparisonType.Numeric:
                return CorePropertyMixedComparisonType.Numeric;
            case PropertyMixedComparisonType.Optical:
                return CorePropertyMixedComparisonType.Optical;
            case PropertyMixedComparisonType.Guid:
                return CorePropertyMixedComparisonType.Guid;
            case PropertyMixedComparisonType.Table:
                return CorePropertyMixedComparisonType.Table;
            // Api values outside the listed names, including any combined or cast integers, cause
            // ArgumentOutOfRangeException rather than a fallback to None.
            default:
                throw new ArgumentOutOfRangeException(nameof(apiPropertyMixedComparisonType), apiPropertyMixedComparisonType, null);
        }
    }
    /// <summary>
    /// Converts a core property definition type to the api PropertyType by matching member names
    /// one to one, Null included. It is called with a plain argument, not as an extension method.
    /// </summary>
    public static PropertyType ToPropertyType(CorePropertyType coreElementPropertyType)
    {
        // The nineteen cases include every enum-valued variant (Enum, EnumBool, EnumDouble,
        // EnumInt, EnumString), and each one maps only to the api member with the same name.
        switch (coreElementPropertyType)
        {
            case CorePropertyType.Null:
                return PropertyType.Null;
            case CorePropertyType.Double:
                return PropertyType.Double;
            case CorePropertyType.String:
                return PropertyType.String;
            case CorePropertyType.Boolean:
                return PropertyType.Boolean;
            case CorePropertyType.Color:
                return PropertyType.Color;
            case CorePropertyType.Optic:
                return PropertyType.Optic;
            case CorePropertyType.DateTime:
                return PropertyType.DateTime;
            case CorePropertyType.Image:
                return PropertyType.Image;
            case CorePropertyType.Rtf:
                return PropertyType.Rtf;
            case CorePropertyType.Enum:
                return PropertyType.Enum;
            case CorePropertyType.Set:
                return PropertyType.Set;
            case CorePropertyType.Integer:
                return PropertyType.Integer;
            case CorePropertyType.Binary:
                return PropertyType.Binary;
            case CorePropertyType.Guid:
                return PropertyType.Guid;
            case CorePropertyType.EnumBool:
                return PropertyType.EnumBool;
            case CorePropertyType.EnumDouble:
                return PropertyType.EnumDouble;
            case CorePropertyType.EnumInt:
                return PropertyType.EnumInt;
            case CorePropertyType.EnumString:
                return PropertyType.EnumString;
            case CorePropertyType.Table:
                return PropertyType.Table;
            // Any core value without a case, for example a member added later to the core enum,
            // throws here with the value attached instead of returning a default type.
            default:
                throw new ArgumentOutOfRangeException(nameof(coreElementPropertyType), coreElementPropertyType, null);
        }
    }


}
