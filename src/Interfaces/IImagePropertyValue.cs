namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Значение свойства типа <see cref="PropertyType.Image"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IImagePropertyValue : IRawPropertyValue, IImagePropertyValueData
{
    /// <summary>
    /// Wrapper полного описания значения свойства типа <see cref="PropertyType.Image"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyValue WrapperImagePropertyValue { get; }
}
