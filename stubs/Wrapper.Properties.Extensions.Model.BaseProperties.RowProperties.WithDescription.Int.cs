// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int
{
    public interface IEnumIntPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumIntItem> Items { get; }
        IEnumIntItem AddItem(int value, string description);
        bool Contains(int value);
        bool Contains(int value, string description);
    }

    public interface IEnumIntItem : IEnumWithDescriptionItem
    {
        int Value { get; set; }
        IEnumIntPropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumIntPropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumIntItem Value { get; }
    }
}
