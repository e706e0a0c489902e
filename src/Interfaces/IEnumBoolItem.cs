namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    /// <summary>
    /// Represents a predefined list item for <see cref="Bool"/>.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumBoolItem : IEnumWithDescriptionItem, Welletec.Polynom.Common.Values.EnumWithDescription.Bool.IEnumBoolItem
    {
        /// <summary>
        /// The predefined list item of <see cref="Bool"/>.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool Value { get; set; }

        /// <summary>
        /// The generated wrapper of <see cref="Bool.EnumBoolItem"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolItem WrapperEnumBoolItem { get; }
    }
}
