/*
 * Merges the property value contract with enum value data, adding one read-only property of the
 * wrapper-layer enum value type.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;

    /// <summary>
    /// Its member type is fully qualified because an unqualified IEnumPropertyValue would name this
    /// interface itself.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumPropertyValue : IPropertyValue, IEnumPropertyValueData
    {
        /// <summary>
        /// Enum simple row property value wrapper.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyValue WrapperEnumPropertyValue { get; }
    }
}
