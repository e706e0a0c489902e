namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item for <see cref="Int"/>.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumIntItem : Welletec.Polynom.Common.Values.EnumWithDescription.Int.IEnumIntItem, IEnumWithDescriptionItem
    {
        /// <summary>
        /// Returns the predefined list item of <see cref="Int"/>.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Value { get; set; }

        /// <summary>
        /// The generated wrapper of <see cref="Int.EnumIntItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntItem WrapperEnumIntItem { get; }
    }
}
