// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set
{
    public interface ISetPropertyDefinition : ISimpleRowPropertyDefinition
    {
        new IModelCollection<ISetPropertyDefinitionItem> Items { get; }
        new ISetPropertyDefinitionItem AddItem(string value);
    }

    public interface ISetPropertyDefinitionItem : ISimpleRowPropertyDefinitionItem { }

    public interface ISetPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IList<EnumItem> SetItems { get; }
        byte[] ToBytes();
    }

    public class SetPropertyDefinition : SimpleRowPropertyDefinition<SetPropertyDefinitionItem>, ISetPropertyDefinition
    {
        public SetPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "SetPropertyDefinition", id, PropertyDefinitionType.Set, name, code) { }

        IModelCollection<ISetPropertyDefinitionItem> ISetPropertyDefinition.Items => Items;
        ISetPropertyDefinitionItem ISetPropertyDefinition.AddItem(string value) => AddItem(value);
        protected override SetPropertyDefinitionItem NewItem(string value) => new SetPropertyDefinitionItem(this, value);
        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => new SetPropertyValueProxy(Array.Empty<EnumItem>(), Registry);
    }

    public class SetPropertyDefinitionItem : SimpleRowPropertyDefinitionItem, ISetPropertyDefinitionItem
    {
        public SetPropertyDefinitionItem(SetPropertyDefinition definition, string value) : base(definition.Registry, "SetPropertyDefinitionItem", definition, value) { }

        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((SetPropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((SetPropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class SetPropertyValue : PropertyValue<SetPropertyValueProxy>, ISetPropertyValue
    {
        public SetPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, SetPropertyValueProxy proxy) : base(registry, "SetPropertyValue", definition, proxy) { }

        public IList<EnumItem> SetItems => Proxy.SetItems.ToList();
    }
}
