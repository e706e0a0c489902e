namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item for enum.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumPropertyDefinitionItem : ISimpleRowPropertyDefinitionItem
    {
        /// <summary>
        /// The generated wrapper of <see cref="Enum.EnumPropertyDefinitionItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinitionItem WrapperEnumPropertyDefinitionItem { get; }
    }
}
