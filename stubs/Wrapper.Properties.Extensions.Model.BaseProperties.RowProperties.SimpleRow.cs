// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow
{
    public interface ISimpleRowPropertyDefinition : IRowPropertyDefinition
    {
        new IModelCollection<ISimpleRowPropertyDefinitionItem> Items { get; }
        ISimpleRowPropertyDefinitionItem AddItem(string value);
        bool Contains(string value);
    }

    public interface ISimpleRowPropertyDefinitionItem : IRowPropertyDefinitionItem
    {
        string Value { get; set; }
        ISimpleRowPropertyDefinition PropertyDefinition { get; }
    }
}
