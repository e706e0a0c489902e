namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;

    /// <summary>
    /// Property value whose assigned item holds a string and a description. Value is redeclared
    /// with new, so callers using this interface get IEnumStringItem rather than the more general
    /// item type.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumStringPropertyValue : IEnumStringPropertyValueData, IEnumWithDescriptionPropertyValue
    {
        /// <summary>
        /// The item of the predefined value list assigned to the property.
        /// </summary>
        new IEnumStringItem Value { get; }

        /// <summary>
        /// Enum string property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyValue WrapperEnumStringPropertyValue { get; }
    }
}
