// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.

using Welletec.Polynom.Common.Values.EnumWithDescription;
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

    // A proxy of one item of a row with descriptions; its text is the item's value and description.
    public abstract class EnumWithDescriptionProxy<TItem> : PropertyValueProxy where TItem : class, IEnumWithDescriptionItem
    {
        protected EnumWithDescriptionProxy(TItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public TItem Item { get; }
        protected abstract object ItemValue { get; }
        protected override string ValueText => Item == null ? string.Empty : ItemValue + ":" + Item.Description;
    }

    public class EnumPropertyValueBoolProxy : EnumWithDescriptionProxy<IEnumBoolItem>
    {
        public EnumPropertyValueBoolProxy(IEnumBoolItem item, ICommonModelRegistry commonModelRegistry) : base(item, commonModelRegistry) { }

        protected override object ItemValue => Item.Value;
    }

    public class EnumPropertyValueDoubleProxy : EnumWithDescriptionProxy<IEnumDoubleItem>
    {
        public EnumPropertyValueDoubleProxy(IEnumDoubleItem item, ICommonModelRegistry commonModelRegistry) : base(item, commonModelRegistry) { }

        protected override object ItemValue => Item.Value;
    }

    public class EnumPropertyValueIntProxy : EnumWithDescriptionProxy<IEnumIntItem>
    {
        public EnumPropertyValueIntProxy(IEnumIntItem item, ICommonModelRegistry commonModelRegistry) : base(item, commonModelRegistry) { }

        protected override object ItemValue => Item.Value;
    }

    public class EnumPropertyValueStringProxy : EnumWithDescriptionProxy<IEnumStringItem>
    {
        public EnumPropertyValueStringProxy(IEnumStringItem item, ICommonModelRegistry commonModelRegistry) : base(item, commonModelRegistry) { }

        protected override object ItemValue => Item.Value;
    }
}
