namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Определение свойства типа <see cref="PropertyType.Guid"/>, что может быть присвоено типам <see cref="IGroupPropertyOwner"/> и <see cref="IElement"/>.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IGuidPropertyDefinition : IPropertyDefinition
{
    /// <summary>
    /// Wrapper полного описания определения свойства типа <see cref="PropertyType.Guid"/>.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties.IGuidPropertyDefinition WrapperGuidPropertyDefinition { get; }

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Guid"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    IGuidPropertyValue AssignGuidPropertyValue(IPropertyValueOwner owner, IContract contract, Guid value);

    /// <summary>
    /// Присваивает значения свойства, которые хранятся только в том объекте, в котором были заданы.
    /// </summary>
    /// <param name="wideOperation">Широкая операция, в рамках которой происходит изменение.</param>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="value">Значение.</param>
    void AssignGuidPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, Guid value);

    /// <summary>
    /// Присваивает значение свойства типа <see cref="PropertyType.Guid"/>.
    /// </summary>
    /// <param name="owner">Владелец.</param>
    /// <param name="contract">Действие.</param>
    /// <param name="data">Данные.</param>
    IGuidPropertyValue AssignGuidPropertyValue(IPropertyValueOwner owner, IContract contract, IGuidPropertyValueData data);

    /// <summary>
    /// Создает данные значения свойства типа <see cref="PropertyType.Guid"/>.
    /// </summary>
    /// <param name="value">Значение.</param>
    IGuidPropertyValueData CreateGuidPropertyValueData(Guid value);
}
