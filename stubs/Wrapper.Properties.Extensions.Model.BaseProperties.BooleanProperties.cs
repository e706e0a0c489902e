// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties
{
    public interface IBooleanPropertyDefinition : IPropertyDefinition { }

    public interface IBooleanPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        bool Value { get; }
    }

    public class BooleanPropertyDefinition : PropertyDefinition, IBooleanPropertyDefinition
    {
        public BooleanPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "BooleanPropertyDefinition", id, PropertyDefinitionType.Boolean, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new BooleanPropertyValueProxy(false, Registry);
    }

    public class BooleanPropertyValue : PropertyValue<BooleanPropertyValueProxy>, IBooleanPropertyValue
    {
        public BooleanPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, BooleanPropertyValueProxy proxy) : base(registry, "BooleanPropertyValue", definition, proxy) { }

        public bool Value => Proxy.Value;
    }
}
