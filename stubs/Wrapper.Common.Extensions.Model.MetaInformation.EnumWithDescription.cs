// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.

using Welletec.Polynom.Common.Values.EnumWithDescription.Bool;
using Welletec.Polynom.Common.Values.EnumWithDescription.Double;
using Welletec.Polynom.Common.Values.EnumWithDescription.Int;
using Welletec.Polynom.Common.Values.EnumWithDescription.String;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription
{
    public enum EnumBoolComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum EnumBoolComparisonOptions { None = 0 }
    public enum EnumDoubleComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumDoubleComparisonOptions { Nearest = 1, None = 0 }
    public enum EnumIntComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumIntComparisonOptions { Nearest = 1, None = 0 }
    public enum EnumStringComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumStringComparisonOptions { None = 0 }

    public class EnumPropertyValueBoolProxy : PropertyValueProxy
    {
        public EnumPropertyValueBoolProxy(IEnumBoolItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public IEnumBoolItem Item { get; }
        protected override string ValueText => Item == null ? string.Empty : Item.Value + ":" + Item.Description;
    }

    public class EnumPropertyValueDoubleProxy : PropertyValueProxy
    {
        public EnumPropertyValueDoubleProxy(IEnumDoubleItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public IEnumDoubleItem Item { get; }
        protected override string ValueText => Item == null ? string.Empty : Item.Value + ":" + Item.Description;
    }

    public class EnumPropertyValueIntProxy : PropertyValueProxy
    {
        public EnumPropertyValueIntProxy(IEnumIntItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public IEnumIntItem Item { get; }
        protected override string ValueText => Item == null ? string.Empty : Item.Value + ":" + Item.Description;
    }

    public class EnumPropertyValueStringProxy : PropertyValueProxy
    {
        public EnumPropertyValueStringProxy(IEnumStringItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public IEnumStringItem Item { get; }
        protected override string ValueText => Item == null ? string.Empty : Item.Value + ":" + Item.Description;
    }
}
