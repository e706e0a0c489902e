// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties
{
    public interface IBinaryPropertyDefinition : IPropertyDefinition { }
    public interface IBinaryPropertyValue : IRawPropertyValue { }

    public class BinaryPropertyDefinition : PropertyDefinition, IBinaryPropertyDefinition
    {
        public BinaryPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "BinaryPropertyDefinition", id, PropertyDefinitionType.Binary, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new BinaryPropertyValueProxy(Array.Empty<byte>(), Registry);
    }

    public class BinaryPropertyValue : PropertyValue<BinaryPropertyValueProxy>, IBinaryPropertyValue, Welletec.Polynom.Common.Values.Raw.IRawValue
    {
        public BinaryPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, BinaryPropertyValueProxy proxy) : base(registry, "BinaryPropertyValue", definition, proxy) { }

        public byte[] Value => Proxy.Value;
        public int Size => Value?.Length ?? 0;
    }
}
