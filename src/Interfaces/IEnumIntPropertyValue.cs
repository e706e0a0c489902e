namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;

    /// <summary>
    /// Property value whose assigned item holds an int and a description. Value is redeclared with
    /// new, so callers using this interface get IEnumIntItem rather than the more general item
    /// type.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumIntPropertyValue : IEnumIntPropertyValueData, IEnumWithDescriptionPropertyValue
    {
        /// <summary>
        /// The item of the predefined value list assigned to the property.
        /// </summary>
        new IEnumIntItem Value { get; }

        /// <summary>
        /// Enum int property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyValue WrapperEnumIntPropertyValue { get; }
    }
}
