namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;

    /// <summary>
    /// Property value whose assigned item holds a boolean and a description. Value is redeclared
    /// with new, so callers using this interface get IEnumBoolItem rather than the more general
    /// item type.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumBoolPropertyValue : IEnumBoolPropertyValueData, IEnumWithDescriptionPropertyValue
    {
        /// <summary>
        /// The item of the predefined value list assigned to the property.
        /// </summary>
        new IEnumBoolItem Value { get; }

        /// <summary>
        /// Enum logical property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyValue WrapperEnumBoolPropertyValue { get; }
    }
}
