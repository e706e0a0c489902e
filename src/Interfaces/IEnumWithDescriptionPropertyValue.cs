/*
 * Combines the property value contract, enum-with-description value data and the common
 * EnumWithDescription value interface, and adds one read-only property of the same-named
 * wrapper-layer type.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;

    /// <summary>
    /// The member type is fully qualified so that the name does not resolve to this interface
    /// instead.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumWithDescriptionPropertyValue : IPropertyValue, IEnumWithDescriptionPropertyValueData, Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue
    {
        /// <summary>
        /// Enum with description property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyValue WrapperEnumWithDescriptionPropertyValue { get; }
    }
}
