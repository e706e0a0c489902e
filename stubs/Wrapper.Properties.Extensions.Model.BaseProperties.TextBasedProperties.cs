// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties
{
    public interface IStringPropertyDefinition : IPropertyDefinition { }

    public interface IStringPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        string Value { get; }
        byte[] ToBytes();
    }

    public interface IRtfPropertyDefinition : IPropertyDefinition { }

    public interface IRtfPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        string Value { get; }
        string PlainText { get; }
        byte[] ToBytes();
    }

    public class StringPropertyDefinition : PropertyDefinition, IStringPropertyDefinition
    {
        public StringPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "StringPropertyDefinition", id, PropertyDefinitionType.String, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new StringPropertyValueProxy(string.Empty, Registry);
    }

    public class RtfPropertyDefinition : PropertyDefinition, IRtfPropertyDefinition
    {
        public RtfPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "RtfPropertyDefinition", id, PropertyDefinitionType.Rtf, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new RtfPropertyValueProxy(string.Empty, string.Empty, Registry);
    }

    public class StringPropertyValue : PropertyValue<StringPropertyValueProxy>, IStringPropertyValue
    {
        public StringPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, StringPropertyValueProxy proxy) : base(registry, "StringPropertyValue", definition, proxy) { }

        public string Value => Proxy.Value;
    }

    public class RtfPropertyValue : PropertyValue<RtfPropertyValueProxy>, IRtfPropertyValue
    {
        public RtfPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, RtfPropertyValueProxy proxy) : base(registry, "RtfPropertyValue", definition, proxy) { }

        public string Value => Proxy.Value;
        public string PlainText => Proxy.PlainText;
    }
}
