// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool
{
    public interface IEnumBoolPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumBoolItem> Items { get; }
        IEnumBoolItem AddItem(bool value, string description);
        bool Contains(bool value);
        bool Contains(bool value, string description);
    }

    public interface IEnumBoolItem : IEnumWithDescriptionItem
    {
        bool Value { get; set; }
        IEnumBoolPropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumBoolPropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumBoolItem Value { get; }
    }
}
