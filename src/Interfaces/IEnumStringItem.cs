namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item for <see cref="String"/>.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumStringItem : Welletec.Polynom.Common.Values.EnumWithDescription.String.IEnumStringItem, IEnumWithDescriptionItem
    {
        /// <summary>
        /// Returns the predefined list item of <see cref="String"/>.
        /// </summary>	
        [MetaMemberType(MemberTypes.Attribute)]
        string Value { get; set; }

        /// <summary>
        /// The generated wrapper of <see cref="String.EnumStringItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringItem WrapperEnumStringItem { get; }
    }
}
