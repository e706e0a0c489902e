// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties
{
    public interface IGuidPropertyDefinition : IPropertyDefinition { }

    public interface IGuidPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        Guid Value { get; }
        byte[] ToBytes();
    }

    public class GuidPropertyDefinition : PropertyDefinition, IGuidPropertyDefinition
    {
        public GuidPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "GuidPropertyDefinition", id, PropertyDefinitionType.Guid, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new GuidPropertyValueProxy(Guid.Empty, Registry);
    }

    public class GuidPropertyValue : PropertyValue<GuidPropertyValueProxy>, IGuidPropertyValue
    {
        public GuidPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, GuidPropertyValueProxy proxy) : base(registry, "GuidPropertyValue", definition, proxy) { }

        public Guid Value => Proxy.Value;
    }
}
