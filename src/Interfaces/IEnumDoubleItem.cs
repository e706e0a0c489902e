namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item for <see cref="Double"/>.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumDoubleItem : Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleItem, IEnumWithDescriptionItem
    {
        /// <summary>
        /// Returns the predefined list item of <see cref="Double"/>.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        double Value { get; set; }

        /// <summary>
        /// The generated wrapper of <see cref="Double.EnumDoubleItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoubleItem WrapperEnumDoubleItem { get; }
    }
}
