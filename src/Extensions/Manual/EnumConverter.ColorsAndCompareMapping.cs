/*
 * Translates enumeration values between two type families that share member names. User status,
 * color theme, color highlight, group display mode and apply-color settings are mapped member by
 * member in paired To/From extension methods. Comparison operations and options carried as plain
 * int codes are routed by a property kind to the per-kind converters of this static partial class.
 * Each int-based method casts the code to the enum for that kind, calls that kind's converter, and
 * casts the result back to int, so operations and options for every kind fit one int field. The
 * named-enum mappings throw ArgumentOutOfRangeException for any value they do not list, while the
 * int-based methods either pass the code through or throw for kinds they do not list, depending on
 * the overload.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Security;
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using ColorTheme = Welletec.Polynom.Wrapper.FullMdm.Enums.ColorTheme;
using ColorHighlight = Welletec.Polynom.Wrapper.FullMdm.Enums.ColorHighlight;
using GroupDisplayMode = Welletec.Polynom.Wrapper.FullMdm.Enums.GroupDisplayMode;
using ApplyColor = Welletec.Polynom.Wrapper.FullMdm.Enums.ApplyColor;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public static partial class EnumConverter
    {
        /// <summary>
        /// Maps by member name, and the three listed statuses are the only accepted inputs. Any
        /// other value, including an undefined integer cast to the enum, throws
        /// ArgumentOutOfRangeException carrying the parameter name and the offending value.
        /// </summary>
        public static Security.UserStatus FromUserStatus(this Enums.UserStatus apiUserStatus)
        {
            switch (apiUserStatus)
            {
                case Enums.UserStatus.Normal:
                    return Security.UserStatus.Normal;
                case Enums.UserStatus.Blocked:
                    return Security.UserStatus.Blocked;
                case Enums.UserStatus.Dismissed:
                    return Security.UserStatus.Dismissed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiUserStatus),
                        apiUserStatus, null);
            }
        }

        /// <summary>
        /// Converts an int operation code for a mixed-comparison property into the int form
        /// returned by the From* converters. The kind picks the enum the code is reinterpreted as.
        /// For example, with type Text a code of 2 becomes (TextBasedCompareOperation)2, goes
        /// through FromTextBasedCompareOperation, and the returned member is cast back to int. The
        /// cast to the enum never checks that the code is a defined member.
        /// </summary>
        public static int GetModelCompareOperation(this int coreOperation,
            PropertyDefinitionMixedComparisonType type) {
            // Nine kinds are handled. Any other kind value falls to the discard arm and the code
            // is returned untranslated, so a new kind stays untranslated until an arm is added
            // here and in the three sibling methods. Binary reads the code as the generic
            // CompareOperation and calls FromCompareOperation.
            return type switch
            {
                PropertyDefinitionMixedComparisonType.Binary => (int)FromCompareOperation((CompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Boolean => (int)FromBooleanBasedCompareOperation((BooleanBasedCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Color => (int)FromColorCompareOperation((ColorCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.DateTime => (int)FromDateTimeCompareOperation((DateTimeCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Text => (int)FromTextBasedCompareOperation((TextBasedCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Image => (int)FromImageCompareOperation((ImageCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Numeric => (int)FromNumericBasedCompareOperation((NumericBasedCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Optical => (int)FromOpticCompareOperation((OpticCompareOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Guid => (int)FromGuidCompareOperation((GuidCompareOperation)coreOperation),
                _ => coreOperation,
            };
        }

        /// <summary>
        /// Opposite direction of GetModelCompareOperation for the same nine kinds: the code is read
        /// as the kind's *ComparisonOperation enum and passed to the matching To* converter.
        /// Running both methods with the same kind restores the starting code only where the paired
        /// From and To converters are inverse for that value.
        /// </summary>
        public static int GetApiCompareOperation(this int coreOperation,
            PropertyDefinitionMixedComparisonType type) {
            // Binary here reads the code as BinaryComparisonOperation, not the CompareOperation
            // used by GetModelCompareOperation. Optical uses OpticalComparisonOperation against
            // OpticCompareOperation on the other side, so keep these pairings aligned when editing
            // either switch.
            return type switch
            {
                PropertyDefinitionMixedComparisonType.Binary => (int)ToCompareOperation((BinaryComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Boolean => (int)ToBooleanBasedCompareOperation((BooleanBasedComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Color => (int)ToColorCompareOperation((ColorComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.DateTime=> (int)ToDateTimeCompareOperation((DateTimeComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Text => (int)ToTextBasedCompareOperation((TextBasedComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Image => (int)ToImageCompareOperation((ImageComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Numeric => (int)ToNumericBasedCompareOperation((NumericBasedComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Optical => (int)ToOpticCompareOperation((OpticalComparisonOperation)coreOperation),
                PropertyDefinitionMixedComparisonType.Guid => (int)ToGuidCompareOperation((GuidComparisonOperation)coreOperation),
                _ => coreOperation,
            };
        }
        
        /// <summary>
        /// Same routing as GetModelCompareOperation, but for option values: the int is
        /// reinterpreted as the kind's *CompareOptions enum and converted by the matching
        /// From*CompareOptions method. The cast keeps every bit of the int, so a combined value
        /// reaches the converter as one enum value.
        /// </summary>
        public static int GetModelCompareOptions(this int coreOperation,
            PropertyDefinitionMixedComparisonType type) {
            // Binary uses FromBinaryCompareOptions here, unlike the operation mapping, which uses
            // the generic FromCompareOperation for that kind. Unlisted kinds pass the value
            // through unchanged.
            return type switch
            {
                PropertyDefinitionMixedComparisonType.Binary => (int)FromBinaryCompareOptions((BinaryCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Boolean => (int)FromBooleanBasedCompareOptions((BooleanBasedCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Color => (int)FromColorCompareOptions((ColorCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.DateTime => (int)FromDateTimeCompareOptions((DateTimeCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Text => (int)FromTextBasedCompareOptions((TextBasedCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Image => (int)FromImageCompareOptions((ImageCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Numeric => (int)FromNumericBasedCompareOptions((NumericBasedCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Optical => (int)FromOpticCompareOptions((OpticCompareOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Guid => (int)FromGuidCompareOptions((GuidCompareOptions)coreOperation),
                _ => coreOperation,
            };
        }

        /// <summary>
        /// Options counterpart of GetApiCompareOperation for mixed kinds. The coreOperation
        /// argument is read as the kind's *ComparisonOptions enum before the To*CompareOptions
        /// converter runs.
        /// </summary>
        public static int GetApiCompareOptions(this int coreOperation,
            PropertyDefinitionMixedComparisonType type) {
            // As in the other mixed-kind switches, the discard arm returns the input, so an
            // unlisted kind never throws in this method itself.
            return type switch
            {
                PropertyDefinitionMixedComparisonType.Binary => (int)ToBinaryCompareOptions((BinaryComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Boolean => (int)ToBooleanBasedCompareOptions((BooleanBasedComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Color => (int)ToColorCompareOptions((ColorComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.DateTime => (int)ToDateTimeCompareOptions((DateTimeComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Text => (int)ToTextBasedCompareOptions((TextBasedComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Image => (int)ToImageCompareOptions((ImageComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Numeric => (int)ToNumericBasedCompareOptions((NumericBasedComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Optical => (int)ToOpticCompareOptions((OpticalComparisonOptions)coreOperation),
                PropertyDefinitionMixedComparisonType.Guid => (int)ToGuidCompareOptions((GuidComparisonOptions)coreOperation),
                _ => coreOperation,
            };
        }
        
        /// <summary>
        /// Overload chosen when the second argument is a PropertyType rather than a
        /// PropertyDefinitionMixedComparisonType. It also covers Rtf, Set, Integer, Enum and the
        /// EnumBool, EnumDouble, EnumInt and EnumString kinds. For PropertyType.Integer and a code
        /// of 5, the code becomes (IntegerComparisonOperation)5, ToIntegerCompareOperation converts
        /// it, and the result is returned as int.
        /// </summary>
        public static int GetApiCompareOperation(this int operation, PropertyType propertyType)
        {
            switch (propertyType)
            {
                case PropertyType.Double:
                    return (int)ToDoubleCompareOperation((DoubleComparisonOperation)operation);
                    
                case PropertyType.String:
                    return (int)ToStringCompareOperation((StringBasedComparisonOperation)operation);
                    
                case PropertyType.Boolean:
                    return (int)ToBooleanCompareOperation((BooleanComparisonOperation)operation);
                    
                // Color, Optic, DateTime, Image, Binary and Guid call the same To* converters as
                // the mixed-kind overload above, so a change to one of those converters affects
                // both overloads.
                case PropertyType.Color:
                    return (int)ToColorCompareOperation((ColorComparisonOperation)operation);
                    
                case PropertyType.Optic:
                    return (int)ToOpticCompareOperation((OpticalComparisonOperation)operation);
                    
                case PropertyType.DateTime:
                    return (int)ToDateTimeCompareOperation((DateTimeComparisonOperation)operation);
                    
                case PropertyType.Image:
                    return (int)ToImageCompareOperation((ImageComparisonOperation)operation);
                    
                // String and Rtf both read the code as StringBasedComparisonOperation but call
                // different converters, so a change for one kind belongs in its own converter.
                case PropertyType.Rtf:
                    return (int)ToRtfCompareOperation((StringBasedComparisonOperation)operation);
                    
                case PropertyType.Enum:
                    return (int)ToEnumCompareOperation((EnumComparisonOperation)operation);
                    
                case PropertyType.Set:
                    return (int)ToSetCompareOperation((SetComparisonOperation)operation);
                    
                case PropertyType.Integer:
                    return (int)ToIntegerCompareOperation((IntegerComparisonOperation)operation);
                    
                case PropertyType.Binary:
                    return (int)ToBinaryCompareOperation((BinaryComparisonOperation)operation);
                    
                case PropertyType.Guid:
                    return (int)ToGuidCompareOperation((GuidComparisonOperation)operation);
                    
                case PropertyType.EnumBool:
                    return (int)ToEnumBoolCompareOperation((EnumBoolComparisonOperation)operation);
                    
                case PropertyType.EnumDouble:
                    return (int)ToEnumDoubleCompareOperation((EnumDoubleComparisonOperation)operation);
                    
                case PropertyType.EnumInt:
                    return (int)ToEnumIntCompareOperation((EnumIntComparisonOperation)operation);
                
                case PropertyType.EnumString:
                    return (int)ToEnumStringCompareOperation((EnumStringComparisonOperation)operation);
                
                // Null is the one listed kind with no converter: the code is returned as given.
                case PropertyType.Null:
                    return operation;
                
                // Unlike the mixed-kind overloads, an unlisted PropertyType throws here. The
                // exception carries no parameter name or value, so the failing kind has to be
                // found from the call site.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Options counterpart of the PropertyType overload of GetApiCompareOperation. It has the
        /// same kind list, the same String/Rtf split over StringBasedComparisonOptions, and the
        /// same Null pass-through, and it throws for anything else.
        /// </summary>
        public static int GetApiCompareOptions(this int coreOptions, PropertyType propertyType)
        {
            switch (propertyType)
            {
                case PropertyType.Double:
                    return (int)ToDoubleCompareOptions((DoubleComparisonOptions)coreOptions);
                    
                case PropertyType.String:
                    return (int)ToStringCompareOptions((StringBasedComparisonOptions)coreOptions);
                    
                case PropertyType.Boolean:
                    return (int)ToBooleanCompareOptions((BooleanComparisonOptions)coreOptions);
                    
                case PropertyType.Color:
                    return (int)ToColorCompareOptions((ColorComparisonOptions)coreOptions);
                    
                case PropertyType.Optic:
                    return (int)ToOpticCompareOptions((OpticalComparisonOptions)coreOptions);
                    
                case PropertyType.DateTime:
                    return (int)ToDateTimeCompareOptions((DateTimeComparisonOptions)coreOptions);
                    
                case PropertyType.Image:
                    return (int)ToImageCompareOptions((ImageComparisonOptions)coreOptions);
                    
                // Rtf options reuse the StringBasedComparisonOptions enum of the String case but
                // go through ToRtfCompareOptions.
                case PropertyType.Rtf:
                    return (int)ToRtfCompareOptions((StringBasedComparisonOptions)coreOptions);
                    
                case PropertyType.Enum:
                    return (int)ToEnumCompareOptions((EnumComparisonOptions)coreOptions);
                    
                case PropertyType.Set:
                    return (int)ToSetCompareOptions((SetComparisonOptions)coreOptions);
                    
                case PropertyType.Integer:
                    return (int)ToIntegerCompareOptions((IntegerComparisonOptions)coreOptions);
                    
                case PropertyType.Binary:
                    return (int)ToBinaryCompareOptions((BinaryComparisonOptions)coreOptions);
                    
                case PropertyType.Guid:
                    return (int)ToGuidCompareOptions((GuidComparisonOptions)coreOptions);
                    
                case PropertyType.EnumBool:
                    return (int)ToEnumBoolCompareOptions((EnumBoolComparisonOptions)coreOptions);
                    
                case PropertyType.EnumDouble:
                    return (int)ToEnumDoubleCompareOptions((EnumDoubleComparisonOptions)coreOptions);
                    
                case PropertyType.EnumInt:
                    return (int)ToEnumIntCompareOptions((EnumIntComparisonOptions)coreOptions);
                    
                case PropertyType.EnumString:
                    return (int)ToEnumStringCompareOptions((EnumStringComparisonOptions)coreOptions);
                    
                case PropertyType.Null:
                    return coreOptions;
                    
                // Keep this list in step with the operation overload. A kind present in one switch
                // but not the other would convert its operation yet throw on its options.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unqualified ColorTheme resolves to the FullMdm.Enums type through the using alias at the
        /// top, and the Security version is always written qualified. The same split applies to
        /// ColorHighlight, GroupDisplayMode and ApplyColor below.
        /// </summary>
        public static ColorTheme ToColorTheme(this Security.ColorTheme coreElementColorTheme)
        {
            switch (coreElementColorTheme)
            {
                case Security.ColorTheme.Light:
                    return ColorTheme.Light;
                case Security.ColorTheme.Gray:
                    return ColorTheme.Gray;
                case Security.ColorTheme.Dark:
                    return ColorTheme.Dark;
                // Any theme beyond Light, Gray and Dark throws with the parameter name and value,
                // so adding a theme to the Security enum needs a new case here and in
                // FromColorTheme.
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementColorTheme),
                        coreElementColorTheme, null);
            }
        }

        /// <summary>
        /// Inverse of ToColorTheme: for the three listed members, a round trip through both methods
        /// returns the starting value.
        /// </summary>
        public static Security.ColorTheme FromColorTheme(this ColorTheme apiColorTheme)
        {
            switch (apiColorTheme)
            {
                case ColorTheme.Light:
                    return Security.ColorTheme.Light;
                case ColorTheme.Gray:
                    return Security.ColorTheme.Gray;
                case ColorTheme.Dark:
                    return Security.ColorTheme.Dark;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiColorTheme),
                        apiColorTheme, null);
            }
        }

        /// <summary>
        /// Member-by-member mapping of the highlight color. Any value other than Blue, Green or
        /// Pink throws ArgumentOutOfRangeException.
        /// </summary>
        public static ColorHighlight ToColorHighlight(this Security.ColorHighlight coreElementColorHighlight)
        {
            switch (coreElementColorHighlight)
            {
                case Security.ColorHighlight.Blue:
                    return ColorHighlight.Blue;
                case Security.ColorHighlight.Green:
                    return ColorHighlight.Green;
                case Security.ColorHighlight.Pink:
                    return ColorHighlight.Pink;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementColorHighlight),
                        coreElementColorHighlight, null);
            }
        }

        /// <summary>
        /// Inverse of ToColorHighlight with the same three members, so the two methods must be
        /// extended together.
        /// </summary>
        public static Security.ColorHighlight FromColorHighlight(
            this ColorHighlight apiColorHighlight)
        {
            switch (apiColorHighlight)
            {
                case ColorHighlight.Blue:
                    return Security.ColorHighlight.Blue;
                case ColorHighlight.Green:
                    return Security.ColorHighlight.Green;
                case ColorHighlight.Pink:
                    return Security.ColorHighlight.Pink;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiColorHighlight),
                        apiColorHighlight, null);
            }
        }

        /// <summary>
        /// Maps List, Table and Tile by name. An undefined value cast to the enum reaches the
        /// default branch and throws rather than falling back to a layout.
        /// </summary>
        public static GroupDisplayMode ToGroupDisplayMode(this Security.GroupDisplayMode
            coreElementGroupDisplayMode)
        {
            switch (coreElementGroupDisplayMode)
            {
                case Security.GroupDisplayMode.List:
                    return GroupDisplayMode.List;
                case Security.GroupDisplayMode.Table:
                    return GroupDisplayMode.Table;
                case Security.GroupDisplayMode.Tile:
                    return GroupDisplayMode.Tile;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementGroupDisplayMode),
                        coreElementGroupDisplayMode, null);
            }
        }

        /// <summary>
        /// Inverse of ToGroupDisplayMode; its three cases must mirror the ones there for round
        /// trips to hold.
        /// </summary>
        public static Security.GroupDisplayMode FromGroupDisplayMode(
            this GroupDisplayMode apiGroupDisplayMode)
        {
            switch (apiGroupDisplayMode)
            {
                case GroupDisplayMode.List:
                    return Security.GroupDisplayMode.List;
                case GroupDisplayMode.Table:
                    return Security.GroupDisplayMode.Table;
                case GroupDisplayMode.Tile:
                    return Security.GroupDisplayMode.Tile;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiGroupDisplayMode),
                        apiGroupDisplayMode, null);
            }
        }

        /// <summary>
        /// Maps Always, Never and OnRequest by name. There is no fallback, so an unlisted value
        /// throws with the parameter name and value.
        /// </summary>
        public static ApplyColor ToApplyColor(this Security.ApplyColor coreElementApplyColor)
        {
            switch (coreElementApplyColor)
            {
                case Security.ApplyColor.Always:
                    return ApplyColor.Always;
                case Security.ApplyColor.Never:
                    return ApplyColor.Never;
                case Security.ApplyColor.OnRequest:
                    return ApplyColor.OnRequest;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementApplyColor),
                        coreElementApplyColor, null);
            }
        }

        /// <summary>
        /// Inverse of ToApplyColor and the last of the four To/From pairs in this file. A member
        /// added to only one of the two ApplyColor enums converts in one direction and throws in
        /// the other.
        /// </summary>
        public static Security.ApplyColor FromApplyColor(this ApplyColor apiApplyColor)
        {
            switch (apiApplyColor)
            {
                case ApplyColor.Always:
                    return Security.ApplyColor.Always;
                case ApplyColor.Never:
                    return Security.ApplyColor.Never;
                case ApplyColor.OnRequest:
                    return Security.ApplyColor.OnRequest;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiApplyColor),
                        apiApplyColor, null);
            }
        }
    }
}
