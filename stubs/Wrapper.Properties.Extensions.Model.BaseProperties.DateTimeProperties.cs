// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties
{
    public interface IDateTimePropertyDefinition : IPropertyDefinition { }

    public interface IDateTimePropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        DateTime Value { get; }
        bool UseTime { get; }
    }

    public class DateTimePropertyDefinition : PropertyDefinition, IDateTimePropertyDefinition
    {
        public DateTimePropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "DateTimePropertyDefinition", id, PropertyDefinitionType.DateTime, name, code) { }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new DateTimePropertyValueProxy(DateTime.Today, false, Registry);
    }

    public class DateTimePropertyValue : PropertyValue<DateTimePropertyValueProxy>, IDateTimePropertyValue
    {
        public DateTimePropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, DateTimePropertyValueProxy proxy) : base(registry, "DateTimePropertyValue", definition, proxy) { }

        public DateTime Value => Proxy.Value;
        public bool UseTime => Proxy.UseTime;
    }
}
