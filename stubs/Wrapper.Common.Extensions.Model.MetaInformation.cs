// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation
{
    public enum BinaryComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BinaryComparisonOptions { None = 0 }
    public class BinaryPropertyValueProxy { }
    public enum BooleanComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BooleanComparisonOptions { None = 0 }
    public class BooleanPropertyValueProxy { }
    public enum ColorComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum ColorComparisonOptions { IgnoreAlpha = 1, IgnoreBlue = 2, IgnoreGreen = 4, IgnoreRed = 8, None = 0 }
    public class ColorPropertyValueProxy { }
    public enum DateTimeComparisonOperation { AnyValue, Equal, Greater, GreaterOrEqual, Less, LessOrEqual, None, NotEqual, NullValue }
    [Flags] public enum DateTimeComparisonOptions { IgnoreDays = 1, IgnoreMonths = 2, IgnoreYears = 4, None = 0 }
    public class DateTimePropertyValueProxy { }
    public enum DoubleComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    public class DoublePropertyValueProxy { }
    public enum EnumComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumComparisonOptions { CaseSensitive = 1, None = 0 }
    public class EnumPropertyValueProxy { }
    public class GuidPropertyValueProxy { }
    public interface IRunTimeClassifierReflection { }
    public enum ImageComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum ImageComparisonOptions { None = 0 }
    public class ImagePropertyValueProxy { }
    public enum IntegerComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum IntegerComparisonOptions { Nearest = 1, None = 0 }
    public class IntegerPropertyValueProxy { }
    public class OpticalPropertyValueProxy { }
    public class RtfPropertyValueProxy { }
    public enum SetComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, None, NotContains, NotEqual, NullValue }
    [Flags] public enum SetComparisonOptions { CaseSensitive = 1, None = 0, PartialEntry = 2 }
    public class SetPropertyValueProxy { }
    public class StringPropertyValueProxy { }
    public class TablePropertyValueProxy { }
}
