// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes
{
    public interface IStringAttribute : IModelObject, IDeleteable
    {
        string Value { get; }
        IModelObject StringAttributeOwner { get; }
    }

    // A string kept for an owner (an element's extra location); deleting it takes it off the owner.
    public class StringAttribute : ModelObject, IStringAttribute
    {
        private readonly Action<IStringAttribute> _onDeleted;

        public StringAttribute(CommonModelRegistry registry, IModelObject owner, string value, Action<IStringAttribute> onDeleted) : base(registry, "StringAttribute")
        {
            StringAttributeOwner = owner;
            Value = value;
            _onDeleted = onDeleted;
        }

        public string Value { get; }
        public IModelObject StringAttributeOwner { get; }

        protected override void OnDeleted() => _onDeleted?.Invoke(this);
    }
}
