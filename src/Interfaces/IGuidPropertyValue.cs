namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Значение свойства типа <see cref="PropertyType.Guid"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGuidPropertyValue : IPropertyValue, IGuidPropertyValueData
{
    /// <summary>
    /// Wrapper полного описания значения свойства типа <see cref="PropertyType.Guid"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyValue WrapperGuidPropertyValue { get; }
}
