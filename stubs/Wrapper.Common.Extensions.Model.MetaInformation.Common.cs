// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.

using System.Security.Cryptography;
using System.Text;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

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

    // Holds a property value apart from any owner; the hash and the signature are taken from the value's text.
    public abstract class PropertyValueProxy : IPropertyValueProxy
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
    public enum PropertyDefinitionMixedComparisonType { Binary, Boolean, BooleanBased, Color, DateTime, Guid, Image, None, Numeric, Optical, Table, Text, TextBased }
    public enum PropertyDefinitionType { Binary, Boolean, Color, DateTime, Double, ENumSet, Enum, EnumBool, EnumDouble, EnumInt, EnumString, Guid, Image, Integer, Null, Optic, Rtf, Set, String, Table, Unknown }
    public enum StringBasedComparisonOperation { AnyValue, Contains, EndsWith, Equal, IsContained, IsNotContained, Iso13399, Match, None, NotContains, NotEqual, NullValue, StartsWith }
    [Flags] public enum StringBasedComparisonOptions { CaseSensitive = 1, None = 0 }
    public enum TextBasedComparisonOperation { AnyValue, Contains, Equal, IsContained, IsNotContained, Iso13399, None, NotContains, NotEqual, NullValue }
    [Flags] public enum TextBasedComparisonOptions { CaseSensitive = 1, None = 0, PartialEntry = 2 }
}
