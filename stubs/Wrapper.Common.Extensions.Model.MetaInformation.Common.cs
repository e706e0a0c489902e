// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common
{
    public enum BooleanBasedComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BooleanBasedComparisonOptions { None = 0 }
    [Flags] public enum DoubleComparisonOptions { Nearest = 1, None = 0, PartialEntry = 2 }
    public enum GuidComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum GuidComparisonOptions { None = 0 }
    public interface IFullMetaInformation { }
    public interface IPropertyDefinitionMetadata { }
    public interface IPropertyValueProxy { }
    public enum NumericBasedComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum NumericBasedComparisonOptions { Nearest = 1, None = 0 }
    public enum OpticalComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum OpticalComparisonOptions { IgnoreAmbient = 1, IgnoreDiffuse = 2, IgnoreEmission = 4, IgnoreShininess = 8, IgnoreSpecular = 16, IgnoreTransparency = 32, None = 0 }
    public enum PropertyDefinitionMixedComparisonType { Binary, Boolean, BooleanBased, Color, DateTime, Guid, Image, None, Numeric, Optical, Table, Text, TextBased }
    public enum PropertyDefinitionType { Binary, Boolean, Color, DateTime, Double, ENumSet, Enum, EnumBool, EnumDouble, EnumInt, EnumString, Guid, Image, Integer, Null, Optic, Rtf, Set, String, Table, Unknown }
    public class PropertyValueProxy { }
    public enum StringBasedComparisonOperation { AnyValue, Contains, EndsWith, Equal, IsContained, IsNotContained, Iso13399, Match, None, NotContains, NotEqual, NullValue, StartsWith }
    [Flags] public enum StringBasedComparisonOptions { CaseSensitive = 1, None = 0 }
    public enum TextBasedComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum TextBasedComparisonOptions { CaseSensitive = 1, None = 0, PartialEntry = 2 }
}
