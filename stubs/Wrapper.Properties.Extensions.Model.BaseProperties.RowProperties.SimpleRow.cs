// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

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

    // A row of strings, each item once.
    public abstract class SimpleRowPropertyDefinition<TItem> : RowPropertyDefinition<TItem>, ISimpleRowPropertyDefinition where TItem : SimpleRowPropertyDefinitionItem
    {
        protected SimpleRowPropertyDefinition(PropertyDefinitionsPackageRegistry package, string kind, Guid id, PropertyDefinitionType type, string name, string code)
            : base(package, kind, id, type, name, code) { }

        IModelCollection<ISimpleRowPropertyDefinitionItem> ISimpleRowPropertyDefinition.Items => Items;

        public bool Contains(string value) => Items.Any(i => i.Value == value);

        protected abstract TItem NewItem(string value);

        public TItem AddItem(string value)
        {
            if (Contains(value))
            {
                throw new WrappersException($"The item '{value}' is there already.");
            }
            return Add(NewItem(value));
        }

        ISimpleRowPropertyDefinitionItem ISimpleRowPropertyDefinition.AddItem(string value) => AddItem(value);
    }

    public abstract class SimpleRowPropertyDefinitionItem : RowPropertyDefinitionItem, ISimpleRowPropertyDefinitionItem
    {
        private string _value;

        protected SimpleRowPropertyDefinitionItem(CommonModelRegistry registry, string kind, ISimpleRowPropertyDefinition definition, string value) : base(registry, kind)
        {
            PropertyDefinition = definition;
            _value = value;
        }

        public ISimpleRowPropertyDefinition PropertyDefinition { get; }

        public string Value
        {
            get => _value;
            set
            {
                if (value != _value && PropertyDefinition.Contains(value))
                {
                    throw new WrappersException($"The item '{value}' is there already.");
                }
                _value = value;
                Changed(nameof(Value));
            }
        }
    }
}
