// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties
{
    public interface IIntegerPropertyDefinition : IPropertyDefinition { }

    public interface IIntegerPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        int Value { get; }
    }

    public class IntegerPropertyDefinition : PropertyDefinition, IIntegerPropertyDefinition
    {
        public IntegerPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "IntegerPropertyDefinition", id, PropertyDefinitionType.Integer, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new IntegerPropertyValueProxy(0, Registry);
    }

    public class IntegerPropertyValue : PropertyValue<IntegerPropertyValueProxy>, IIntegerPropertyValue
    {
        public IntegerPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, IntegerPropertyValueProxy proxy) : base(registry, "IntegerPropertyValue", definition, proxy) { }

        public int Value => Proxy.Value;
    }
}
