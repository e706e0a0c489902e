namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item with description for <see cref="IEnumWithDescriptionPropertyDefinition"/>.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumWithDescriptionItem : IRowPropertyDefinitionItem, Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem
    {
        /// <summary>
        /// Description.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Description { get; set; }

        /// <summary>
        /// The generated wrapper of <see cref="EnumWithDescriptionItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionItem WrapperEnumWithDescriptionItem { get; }
    }
}
