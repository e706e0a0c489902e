namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;

    /// <summary>
    /// Property value whose assigned item holds a double and a description. Value is redeclared
    /// with new, so callers using this interface get IEnumDoubleItem rather than the more general
    /// item type.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumDoublePropertyValue : IEnumDoublePropertyValueData, IEnumWithDescriptionPropertyValue
    {
        /// <summary>
        /// The item of the predefined value list assigned to the property.
        /// </summary>
        new IEnumDoubleItem Value { get; }

        /// <summary>
        /// Enum double property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyValue WrapperEnumDoublePropertyValue { get; }
    }
}
