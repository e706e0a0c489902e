// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties
{
    public interface IOpticPropertyDefinition : IPropertyDefinition { }

    public interface IOpticPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        double Ambient { get; }
        double Diffuse { get; }
        double Emission { get; }
        double Shininess { get; }
        double Specularity { get; }
        double Transparency { get; }
        byte[] ToBytes();
    }

    public class OpticPropertyDefinition : PropertyDefinition, IOpticPropertyDefinition
    {
        public OpticPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "OpticPropertyDefinition", id, PropertyDefinitionType.Optic, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new OpticalPropertyValueProxy(0, 0, 0, 0, 0, 0, Registry);
    }

    public class OpticPropertyValue : PropertyValue<OpticalPropertyValueProxy>, IOpticPropertyValue
    {
        public OpticPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, OpticalPropertyValueProxy proxy) : base(registry, "OpticPropertyValue", definition, proxy) { }

        public double Ambient => Proxy.Ambient;
        public double Diffuse => Proxy.Diffuse;
        public double Emission => Proxy.Emission;
        public double Shininess => Proxy.Shininess;
        public double Specularity => Proxy.Specularity;
        public double Transparency => Proxy.Transparency;
    }
}
