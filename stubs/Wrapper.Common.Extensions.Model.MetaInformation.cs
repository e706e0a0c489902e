// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.

using System.Drawing;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Common.Values.Double;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation
{
    public enum BinaryComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BinaryComparisonOptions { None = 0 }
    public enum BooleanComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BooleanComparisonOptions { None = 0 }
    public enum ColorComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum ColorComparisonOptions { IgnoreAlpha = 1, IgnoreBlue = 2, IgnoreGreen = 4, IgnoreRed = 8, None = 0 }
    public enum DateTimeComparisonOperation { AnyValue, Equal, Greater, GreaterOrEqual, Less, LessOrEqual, None, NotEqual, NullValue }
    [Flags] public enum DateTimeComparisonOptions { IgnoreDays = 1, IgnoreMonths = 2, IgnoreYears = 4, None = 0 }
    public enum DoubleComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    public enum EnumComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum EnumComparisonOptions { CaseSensitive = 1, None = 0 }
    public enum ImageComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum ImageComparisonOptions { None = 0 }
    public enum IntegerComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum IntegerComparisonOptions { Nearest = 1, None = 0 }
    public enum SetComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, None, NotContains, NotEqual, NullValue }
    [Flags] public enum SetComparisonOptions { CaseSensitive = 1, None = 0, PartialEntry = 2 }
    [Flags] public enum DoubleComparisonOptions { Nearest = 1, None = 0, PartialEntry = 2 }
    public enum GuidComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum GuidComparisonOptions { None = 0 }
    public enum OpticalComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum OpticalComparisonOptions { IgnoreAmbient = 1, IgnoreDiffuse = 2, IgnoreEmission = 4, IgnoreShininess = 8, IgnoreSpecular = 16, IgnoreTransparency = 32, None = 0 }
    public interface IRunTimeClassifierReflection : IModelObject
    {
        Welletec.Polynom.Engine.Runtimemodel.Interfaces.IRunTimeClassifier RunTimeClassifier { get; }
    }

    public class BinaryPropertyValueProxy : PropertyValueProxy
    {
        public BinaryPropertyValueProxy(byte[] value, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value ?? Array.Empty<byte>();
        }

        public byte[] Value { get; }
        public int Size => Value.Length;
        protected override string ValueText => Convert.ToBase64String(Value);
    }

    public class BooleanPropertyValueProxy : PropertyValueProxy
    {
        public BooleanPropertyValueProxy(bool value, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value;
        }

        public bool Value { get; }
        protected override string ValueText => Value.ToString();
    }

    public class ColorPropertyValueProxy : PropertyValueProxy
    {
        public ColorPropertyValueProxy(Color color, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Color = color;
        }

        public Color Color { get; }
        protected override string ValueText => Color.ToArgb().ToString();
    }

    public class DateTimePropertyValueProxy : PropertyValueProxy
    {
        public DateTimePropertyValueProxy(DateTime value, bool useTime, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = useTime ? value : value.Date;
            UseTime = useTime;
        }

        public DateTime Value { get; }
        public bool UseTime { get; }
        protected override string ValueText => Value.ToString("O") + ":" + UseTime;
    }

    public class DoublePropertyValueProxy : PropertyValueProxy
    {
        public DoublePropertyValueProxy(double value, double minValue, double maxValue, double lowerTolerance, double upperTolerance,
            DoubleValueKind kind, CoreObjectIdentifier measureUnitId, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value;
            MinValue = minValue;
            MaxValue = maxValue;
            LowerTolerance = lowerTolerance;
            UpperTolerance = upperTolerance;
            Kind = kind;
            MeasureUnitId = measureUnitId;
        }

        public double Value { get; }
        public double MinValue { get; }
        public double MaxValue { get; }
        public double LowerTolerance { get; }
        public double UpperTolerance { get; }
        public DoubleValueKind Kind { get; }
        public CoreObjectIdentifier MeasureUnitId { get; }
        protected override string ValueText => string.Join(";", Kind, Value.ToString("R"), MinValue.ToString("R"), MaxValue.ToString("R"),
            LowerTolerance.ToString("R"), UpperTolerance.ToString("R"), MeasureUnitId);
    }

    public class EnumPropertyValueProxy : PropertyValueProxy
    {
        public EnumPropertyValueProxy(EnumItem item, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Item = item;
        }

        public EnumItem Item { get; }
        protected override string ValueText => Item?.ToString() ?? string.Empty;
    }

    public class GuidPropertyValueProxy : PropertyValueProxy
    {
        public GuidPropertyValueProxy(Guid value, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value;
        }

        public Guid Value { get; }
        protected override string ValueText => Value.ToString();
    }

    public class ImagePropertyValueProxy : PropertyValueProxy
    {
        public ImagePropertyValueProxy(byte[] value, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value ?? Array.Empty<byte>();
        }

        public byte[] Value { get; }
        public int Size => Value.Length;
        protected override string ValueText => Convert.ToBase64String(Value);
    }

    public class IntegerPropertyValueProxy : PropertyValueProxy
    {
        public IntegerPropertyValueProxy(int value, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value;
        }

        public int Value { get; }
        protected override string ValueText => Value.ToString();
    }

    public class OpticalPropertyValueProxy : PropertyValueProxy
    {
        public OpticalPropertyValueProxy(double ambient, double diffuse, double transparency, double specularity, double shininess, double emission,
            ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Ambient = ambient;
            Diffuse = diffuse;
            Transparency = transparency;
            Specularity = specularity;
            Shininess = shininess;
            Emission = emission;
        }

        public double Ambient { get; }
        public double Diffuse { get; }
        public double Transparency { get; }
        public double Specularity { get; }
        public double Shininess { get; }
        public double Emission { get; }
        protected override string ValueText => string.Join(";", Ambient.ToString("R"), Diffuse.ToString("R"), Transparency.ToString("R"),
            Specularity.ToString("R"), Shininess.ToString("R"), Emission.ToString("R"));
    }

    public class RtfPropertyValueProxy : PropertyValueProxy
    {
        public RtfPropertyValueProxy(string value, string plainText, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value;
            PlainText = plainText;
        }

        public string Value { get; }
        public string PlainText { get; }
        protected override string ValueText => Value ?? string.Empty;
    }

    public class SetPropertyValueProxy : PropertyValueProxy
    {
        public SetPropertyValueProxy(IEnumerable<EnumItem> setItems, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            SetItems = (setItems ?? Enumerable.Empty<EnumItem>()).ToList();
        }

        public IReadOnlyList<EnumItem> SetItems { get; }
        protected override string ValueText => string.Join(";", SetItems);
    }

    public class StringPropertyValueProxy : PropertyValueProxy
    {
        public StringPropertyValueProxy(string value, ICommonModelRegistry commonModelRegistry, IModelObject owner = null) : base(commonModelRegistry)
        {
            Value = value;
            Owner = owner;
        }

        public string Value { get; }
        public IModelObject Owner { get; }
        protected override string ValueText => Value ?? string.Empty;
    }

    public class TablePropertyValueProxy : PropertyValueProxy
    {
        public TablePropertyValueProxy(IAbstractValue[][] value, object[] columns, int[] rowIds, ICommonModelRegistry commonModelRegistry) : base(commonModelRegistry)
        {
            Value = value ?? Array.Empty<IAbstractValue[]>();
            Columns = columns ?? Array.Empty<object>();
        }

        public IAbstractValue[][] Value { get; }
        public object[] Columns { get; }
        protected override string ValueText => string.Join("|", Value.Select(row => string.Join(";", row.Select(cell => cell?.ToString()))));
    }
}
