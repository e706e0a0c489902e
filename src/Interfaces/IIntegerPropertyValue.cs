namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Значение свойства типа <see cref="PropertyType.Integer"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IIntegerPropertyValue : IPropertyValue, IIntegerPropertyValueData
{
    /// <summary>
    /// Wrapper полного описания значения свойства типа <see cref="PropertyType.Integer"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyValue WrapperIntegerPropertyValue { get; }
}
