// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties
{
    public interface IImagePropertyDefinition : IPropertyDefinition { }
    public interface IImagePropertyValue : IRawPropertyValue { }

    public class ImagePropertyDefinition : PropertyDefinition, IImagePropertyDefinition
    {
        public ImagePropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "ImagePropertyDefinition", id, PropertyDefinitionType.Image, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new ImagePropertyValueProxy(Array.Empty<byte>(), Registry);
    }

    public class ImagePropertyValue : PropertyValue<ImagePropertyValueProxy>, IImagePropertyValue, Welletec.Polynom.Common.Values.Raw.IRawValue
    {
        public ImagePropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, ImagePropertyValueProxy proxy) : base(registry, "ImagePropertyValue", definition, proxy) { }

        public byte[] Value => Proxy.Value;
        public int Size => Value?.Length ?? 0;
    }
}
