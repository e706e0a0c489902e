namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Определение свойства типа <see cref="PropertyType.Image"/>, что может быть присвоено типам <see cref="IGroupPropertyOwner"/> и <see cref="IElement"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IImagePropertyDefinition : IPropertyDefinition
{
    /// <summary>
    /// Wrapper полного описания определения свойства типа <see cref="PropertyType.Image"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties.IImagePropertyDefinition WrapperImagePropertyDefinition { get; }

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Image"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    IImagePropertyValue AssignImagePropertyValue(IPropertyValueOwner owner, IContract contract, byte[] value);

    /// <summary>
    /// Присваивает значения свойства, которые хранятся только в том объекте, в котором были заданы.
    /// </summary>
    /// <param name="wideOperation">Широкая операция, в рамках которой происходит изменение.</param>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    void AssignImagePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, byte[] value);

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Image"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="data">Данные.</param>
    IImagePropertyValue AssignImagePropertyValue(IPropertyValueOwner owner, IContract contract, IImagePropertyValueData data);

    /// <summary>
    /// Создает данные значения свойства типа <see cref="PropertyType.Image"/>.
    /// </summary>
    /// <param name="value">Значение.</param>
    IImagePropertyValueData CreateImagePropertyValueData(byte[] value);
}
