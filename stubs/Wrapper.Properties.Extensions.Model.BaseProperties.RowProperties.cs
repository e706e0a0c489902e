// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties
{
    public interface IRowPropertyDefinition : IPropertyDefinition
    {
        IModelCollection<IRowPropertyDefinitionItem> Items { get; }
    }

    public interface IRowPropertyDefinitionItem : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IDeleteable
    {
        int Position { get; set; }
    }

    // Base of the row kinds: the items in their order.
    public abstract class RowPropertyDefinition<TItem> : PropertyDefinition, IRowPropertyDefinition where TItem : RowPropertyDefinitionItem
    {
        protected RowPropertyDefinition(PropertyDefinitionsPackageRegistry package, string kind, Guid id, PropertyDefinitionType type, string name, string code)
            : base(package, kind, id, type, name, code)
        {
            Items = new ModelCollection<TItem>(package.Common.SubscriptionsManager);
        }

        public ModelCollection<TItem> Items { get; }
        IModelCollection<IRowPropertyDefinitionItem> IRowPropertyDefinition.Items => Items;

        protected TItem Add(TItem item)
        {
            item.Remove = () => Items.Assign(Items.Where(i => i != item));
            Items.Assign(Items.Append(item));
            Package.RegisterUndo(item.Delete);
            return item;
        }

        internal void Reorder(TItem item, int position)
        {
            var others = Items.Where(i => i != item).ToList();
            others.Insert(Math.Clamp(position, 0, others.Count), item);
            Items.Assign(others);
        }

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => null;
    }

    // One item of a row definition; its position is its place among the items.
    public abstract class RowPropertyDefinitionItem : ModelObject, IRowPropertyDefinitionItem
    {
        protected RowPropertyDefinitionItem(CommonModelRegistry registry, string kind) : base(registry, kind) { }

        internal Action Remove { get; set; }
        protected abstract IEnumerable<RowPropertyDefinitionItem> Siblings { get; }
        protected abstract void MoveTo(int position);

        public int Position
        {
            get => Siblings.ToList().IndexOf(this);
            set { MoveTo(value); Changed(nameof(Position)); }
        }

        protected override void OnDeleted() => Remove?.Invoke();
    }
}
