using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Значение оптического свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IOpticPropertyValue :
        IPropertyValue,
        IOpticPropertyValueData
    {
        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IOpticPropertyValue WrapperOpticPropertyValue { get; }
    }
}
