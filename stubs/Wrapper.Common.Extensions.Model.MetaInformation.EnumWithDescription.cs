// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription
{
    public enum EnumBoolComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum EnumBoolComparisonOptions { None = 0 }
    public enum EnumDoubleComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumDoubleComparisonOptions { Nearest = 1, None = 0 }
    public enum EnumIntComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumIntComparisonOptions { Nearest = 1, None = 0 }
    public class EnumPropertyValueBoolProxy { }
    public class EnumPropertyValueDoubleProxy { }
    public class EnumPropertyValueIntProxy { }
    public class EnumPropertyValueStringProxy { }
    public enum EnumStringComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumStringComparisonOptions { None = 0 }
}
