// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double
{
    public interface IEnumDoublePropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumDoubleItem> Items { get; }
        IEnumDoubleItem AddItem(double value, string description);
        bool Contains(double value);
        bool Contains(double value, string description);
    }

    public interface IEnumDoubleItem : IEnumWithDescriptionItem
    {
        double Value { get; set; }
        IEnumDoublePropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumDoublePropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumDoubleItem Value { get; }
    }
}
