// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.

using System.Security.Cryptography;
using System.Text;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common
{
    public interface IFullMetaInformation : IModelObject
    {
        ISet<PropertyDefinitionType> GetAvailableForMixedComparingTypes(PropertyDefinitionMixedComparisonType comparisonType);
        IPropertyDefinitionMetadata GetPropertyDefinitionMetadata(PropertyDefinitionType propertyDefinitionType);
    }

    public interface IPropertyValueProxy
    {
        int Hash { get; }
        Guid GetSignature();
    }

    // Holds a property value apart from any owner (a cell of a table value, too); the hash and the signature are taken from the value's text.
    public abstract class PropertyValueProxy : IPropertyValueProxy, Welletec.Polynom.Common.Values.IAbstractValue
    {
        protected PropertyValueProxy(ICommonModelRegistry commonModelRegistry)
        {
            CommonModelRegistry = commonModelRegistry;
        }

        protected ICommonModelRegistry CommonModelRegistry { get; }

        protected abstract string ValueText { get; }

        public int Hash => BitConverter.ToInt32(SignatureBytes(), 0);

        public Guid GetSignature() => new Guid(SignatureBytes());

        private byte[] SignatureBytes() => MD5.HashData(Encoding.UTF8.GetBytes(GetType().Name + ":" + ValueText));

        public override bool Equals(object obj) => obj is PropertyValueProxy other && other.GetType() == GetType() && other.ValueText == ValueText;

        public override int GetHashCode() => Hash;

        public override string ToString() => ValueText;

        public byte[] ToBytes() => Encoding.UTF8.GetBytes(ValueText);
    }

    public enum BooleanBasedComparisonOperation { AnyValue, Equal, None, NotEqual, NullValue }
    [Flags] public enum BooleanBasedComparisonOptions { None = 0 }
    public interface IPropertyDefinitionMetadata
    {
        PropertyDefinitionType PropertyDefinitionType { get; }
        IReadOnlyList<ComparisonOperationMetadata> ComparisonOperations { get; }
        bool IsComparable { get; }
        string DisplayName { get; }
    }
    public enum NumericBasedComparisonOperation { AnyValue, Contains, Equal, Greater, GreaterOrEqual, IsContained, IsNotContained, Less, LessOrEqual, None, NotContains, NotEqual, NullValue }
    [Flags] public enum NumericBasedComparisonOptions { Nearest = 1, None = 0 }
    public enum PropertyDefinitionMixedComparisonType { Binary, Boolean, BooleanBased = Boolean, Color, DateTime, Guid, Image, None, Numeric, Optical, Table, Text, TextBased = Text }
    public enum PropertyDefinitionType { Binary, Boolean, Color, DateTime, Double, Enum, EnumBool, EnumDouble, EnumInt, EnumString, Guid, Image, Integer, Null, Optic, Rtf, Set, String, Table, Unknown, ENumSet = Set }
    public enum StringBasedComparisonOperation { AnyValue, Contains, EndsWith, Equal, IsContained, IsNotContained, Iso13399, Match, None, NotContains, NotEqual, NullValue, StartsWith }
    [Flags] public enum StringBasedComparisonOptions { CaseSensitive = 1, None = 0 }
    public enum TextBasedComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum TextBasedComparisonOptions { CaseSensitive = 1, None = 0, PartialEntry = 2 }

    // What a property type offers for comparison, read from the type's operation and option enums. Operations keep the
    // numbers that the conditions use (None 0, Equal 1, NotEqual 2, NullValue 0x100, AnyValue 0x101; the rest follow from 3).
    public class PropertyDefinitionMetadata : IPropertyDefinitionMetadata
    {
        private static readonly string[] OperationOrder =
        {
            "None", "Equal", "NotEqual", "Greater", "GreaterOrEqual", "Less", "LessOrEqual", "Contains", "NotContains", "IsContained", "IsNotContained",
            "StartsWith", "EndsWith", "Match", "Iso13399"
        };

        public PropertyDefinitionMetadata(PropertyDefinitionType propertyDefinitionType)
        {
            PropertyDefinitionType = propertyDefinitionType;
            var (operations, options) = Enums(propertyDefinitionType);
            var optionItems = options == null ? new List<ComparisonOptionMetadata>() : Enum.GetValues(options).Cast<Enum>()
                .Where(o => Convert.ToInt32(o) != 0).Select(o => new ComparisonOptionMetadata(Convert.ToInt32(o), o.ToString())).ToList();
            ComparisonOperations = operations == null ? new List<ComparisonOperationMetadata>() : Enum.GetNames(operations)
                .Where(name => name != "None").Select(name => new ComparisonOperationMetadata(OperationValue(name), name, optionItems)).ToList();
        }

        public PropertyDefinitionType PropertyDefinitionType { get; }
        public IReadOnlyList<ComparisonOperationMetadata> ComparisonOperations { get; }
        public bool IsComparable => ComparisonOperations.Any(o => o.Name is "Greater" or "Less");
        public string DisplayName => PropertyDefinitionType.ToString();

        private static int OperationValue(string name) => name switch
        {
            "NullValue" => 0x100,
            "AnyValue" => 0x101,
            _ => Array.IndexOf(OperationOrder, name)
        };

        private static (Type Operations, Type Options) Enums(PropertyDefinitionType type) => type switch
        {
            PropertyDefinitionType.String => (typeof(StringBasedComparisonOperation), typeof(StringBasedComparisonOptions)),
            PropertyDefinitionType.Rtf => (typeof(TextBasedComparisonOperation), typeof(TextBasedComparisonOptions)),
            PropertyDefinitionType.Integer => (typeof(IntegerComparisonOperation), typeof(IntegerComparisonOptions)),
            PropertyDefinitionType.Double => (typeof(DoubleComparisonOperation), typeof(DoubleComparisonOptions)),
            PropertyDefinitionType.Boolean => (typeof(BooleanComparisonOperation), typeof(BooleanComparisonOptions)),
            PropertyDefinitionType.DateTime => (typeof(DateTimeComparisonOperation), typeof(DateTimeComparisonOptions)),
            PropertyDefinitionType.Guid => (typeof(GuidComparisonOperation), typeof(GuidComparisonOptions)),
            PropertyDefinitionType.Binary => (typeof(BinaryComparisonOperation), typeof(BinaryComparisonOptions)),
            PropertyDefinitionType.Image => (typeof(ImageComparisonOperation), typeof(ImageComparisonOptions)),
            PropertyDefinitionType.Color => (typeof(ColorComparisonOperation), typeof(ColorComparisonOptions)),
            PropertyDefinitionType.Optic => (typeof(OpticalComparisonOperation), typeof(OpticalComparisonOptions)),
            PropertyDefinitionType.Enum => (typeof(EnumComparisonOperation), typeof(EnumComparisonOptions)),
            PropertyDefinitionType.Set => (typeof(SetComparisonOperation), typeof(SetComparisonOptions)),
            PropertyDefinitionType.EnumInt => (typeof(EnumIntComparisonOperation), typeof(EnumIntComparisonOptions)),
            PropertyDefinitionType.EnumDouble => (typeof(EnumDoubleComparisonOperation), typeof(EnumDoubleComparisonOptions)),
            PropertyDefinitionType.EnumBool => (typeof(EnumBoolComparisonOperation), typeof(EnumBoolComparisonOptions)),
            PropertyDefinitionType.EnumString => (typeof(EnumStringComparisonOperation), typeof(EnumStringComparisonOptions)),
            _ => (null, null)
        };
    }

    // What the engine knows of its property types: the types each kind of comparison compares, and each type's metadata.
    public class FullMetaInformation : ModelObject, IFullMetaInformation
    {
        public FullMetaInformation(CommonModelRegistry registry) : base(registry, "FullMetaInformation")
        {
            StorageType = Engine.Core.Entity.CoreObjectStorageType.Permanent;
        }

        public ISet<PropertyDefinitionType> GetAvailableForMixedComparingTypes(PropertyDefinitionMixedComparisonType comparisonType) =>
            Enum.GetValues<PropertyDefinitionType>().Where(type => type != PropertyDefinitionType.Unknown && ComparingConditionDefinition.ComparisonTypeOf(type) == comparisonType).ToHashSet();

        public IPropertyDefinitionMetadata GetPropertyDefinitionMetadata(PropertyDefinitionType propertyDefinitionType) => new PropertyDefinitionMetadata(propertyDefinitionType);
    }
}
