// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription
{
    public interface IEnumWithDescriptionPropertyDefinition : IRowPropertyDefinition
    {
        new IModelCollection<IEnumWithDescriptionItem> Items { get; }
        bool Contains(object value);
        bool Contains(object value, string description);
    }

    public interface IEnumWithDescriptionItem : IRowPropertyDefinitionItem
    {
        string Description { get; set; }
    }

    public interface IEnumWithDescriptionPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable { }

    // A row of values with a description each; a value is there once.
    public abstract class EnumWithDescriptionPropertyDefinition<TItem, TValue> : RowPropertyDefinition<TItem>, IEnumWithDescriptionPropertyDefinition
        where TItem : EnumWithDescriptionItem<TValue>
    {
        protected EnumWithDescriptionPropertyDefinition(PropertyDefinitionsPackageRegistry package, string kind, Guid id, PropertyDefinitionType type, string name, string code)
            : base(package, kind, id, type, name, code) { }

        IModelCollection<IEnumWithDescriptionItem> IEnumWithDescriptionPropertyDefinition.Items => Items;

        public bool Contains(TValue value) => Items.Any(i => Equals(i.Value, value));
        public bool Contains(TValue value, string description) => Items.Any(i => Equals(i.Value, value) && i.Description == description);
        public bool Contains(object value) => value is TValue typed && Contains(typed);
        public bool Contains(object value, string description) => value is TValue typed && Contains(typed, description);

        protected abstract TItem NewItem(TValue value, string description);

        public TItem AddItem(TValue value, string description)
        {
            if (Contains(value))
            {
                throw new WrappersException($"The item '{value}' is there already.");
            }
            return Add(NewItem(value, description));
        }
    }

    public abstract class EnumWithDescriptionItem<TValue> : RowPropertyDefinitionItem, IEnumWithDescriptionItem
    {
        private TValue _value;
        private string _description;

        protected EnumWithDescriptionItem(CommonModelRegistry registry, string kind, TValue value, string description) : base(registry, kind)
        {
            _value = value;
            _description = description;
        }

        public TValue Value
        {
            get => _value;
            set { _value = value; Changed(nameof(Value)); }
        }

        public string Description
        {
            get => _description;
            set { _description = value; Changed(nameof(Description)); }
        }
    }
}
