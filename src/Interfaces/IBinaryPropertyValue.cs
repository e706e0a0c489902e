/*
 * Declares a stored binary property value that also exposes its data through
 * IBinaryPropertyValueData. It builds on IRawPropertyValue rather than IPropertyValue.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Значение бинарного свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBinaryPropertyValue : IRawPropertyValue, IBinaryPropertyValueData
    {
        /// <summary>
        /// Properties-layer binary value counterpart.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyValue WrapperBinaryPropertyValue { get; }
    }
}
