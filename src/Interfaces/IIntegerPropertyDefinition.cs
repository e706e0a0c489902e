namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Определение свойства типа <see cref="PropertyType.Integer"/>, что может быть присвоено типам <see cref="IGroupPropertyOwner"/> и <see cref="IElement"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IIntegerPropertyDefinition : IPropertyDefinition
{
    /// <summary>
    /// Wrapper полного описания определения свойства типа <see cref="PropertyType.Integer"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties.IIntegerPropertyDefinition WrapperIntegerPropertyDefinition { get; }

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Integer"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    IIntegerPropertyValue AssignIntegerPropertyValue(IPropertyValueOwner owner, IContract contract, int value);

    /// <summary>
    /// Присваивает значения свойства, которые хранятся только в том объекте, в котором были заданы.
    /// </summary>
    /// <param name="wideOperation">Широкая операция, в рамках которой происходит изменение.</param>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    void AssignIntegerPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, int value);

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Integer"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="data">Данные.</param>
    IIntegerPropertyValue AssignIntegerPropertyValue(IPropertyValueOwner owner, IContract contract, IIntegerPropertyValueData data);

    /// <summary>
    /// Создает данные значения свойства типа <see cref="PropertyType.Integer"/>.
    /// </summary>
    /// <param name="value">Значение.</param>
    IIntegerPropertyValueData CreateIntegerPropertyValueData(int value);
}
