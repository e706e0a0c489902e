// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties
{
    public interface IColorPropertyDefinition : IPropertyDefinition { }

    public interface IColorPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        System.Drawing.Color Color { get; }
        byte[] ToBytes();
    }

    public class ColorPropertyDefinition : PropertyDefinition, IColorPropertyDefinition
    {
        public ColorPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "ColorPropertyDefinition", id, PropertyDefinitionType.Color, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new ColorPropertyValueProxy(System.Drawing.Color.Black, Registry);
    }

    public class ColorPropertyValue : PropertyValue<ColorPropertyValueProxy>, IColorPropertyValue
    {
        public ColorPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, ColorPropertyValueProxy proxy) : base(registry, "ColorPropertyValue", definition, proxy) { }

        public System.Drawing.Color Color => Proxy.Color;
    }
}
