/*
 * Declares a stored boolean property value that also exposes its data through
 * IBooleanPropertyValueData. It builds on IPropertyValue, unlike the binary value.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Значение логического свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBooleanPropertyValue : IPropertyValue, IBooleanPropertyValueData
    {
        /// <summary>
        /// Properties-layer boolean value counterpart.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyValue WrapperBooleanPropertyValue { get; }
    }
}
