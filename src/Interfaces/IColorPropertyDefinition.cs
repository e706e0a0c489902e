using System.ComponentModel;
using System.Drawing;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Definition of a colour-typed property. Values are assigned per owner and contract, and assigning
/// again overwrites any existing value, even an equal one.
/// </summary>
[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IColorPropertyDefinition : IPropertyDefinition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, ICodeableApiObject, IAbsoluteCodeableApiObject, IBaseGroupMember, IPropertyQualifier, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
{
    /// <summary>
    /// The wrapped definition from the colour properties model.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyDefinition WrapperColorPropertyDefinition { get; }

    /// <summary>
    /// Назначить объекту свойство типа "цветовое". Свойство добавляется в состав состояния для заданного владельца.
    /// Если в состоянии уже имеется значение для заданного определения свойства, то значение переустанавливается,
    /// даже если оно такое же, как и изначально.
    /// </summary>
    /// <param name="owner">Объект-владелец свойства. В качестве владельца могут выступать элемент и контрагент.</param>
    /// <param name="contract">Конкретный контракт для объектов-владельцев, к которому привязывается значение свойства.</param>
    /// <param name="value">Значение свойства "цвет".</param>
    /// <returns>Созданное или перезаписанное значение свойства виде <see cref="Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue"/>.</returns>
    /// <remarks>
    /// Метод потокобезопасен при условии безопасности используемых аргументов.
    /// </remarks>
    IColorPropertyValue AssignColorPropertyValue(IPropertyValueOwner owner, IContract contract, Color value);

    /// <summary>
    /// Только для расширений! Назначить объекту свойство типа "цветовое". Свойство добавляется в состав состояния для заданного владельца.
    /// Если в состоянии уже имеется значение для заданного определения свойства, то значение переустанавливается,
    /// даже если оно такое же, как и изначально.
    /// </summary>
    /// <param name="wideOperation">Операция.</param>
    /// <param name="owner">Объект-владелец свойства. В качестве владельца могут выступать элемент и контрагент.</param>
    /// <param name="contract">Конкретный контракт для объектов-владельцев, к которому привязывается значение свойства.</param>
    /// <param name="value">Значение свойства "цвет".</param>
    /// <remarks>
    /// Метод потокобезопасен при условии безопасности используемых аргументов.
    /// </remarks>
    void AssignColorPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, Color value);

    /// <summary>
    /// Назначить объекту свойство типа "цветовое". Свойство добавляется в состав состояния для заданного владельца.
    /// Если в состоянии уже имеется значение для заданного определения свойства, то значение переустанавливается,
    /// даже если оно такое же, как и изначально.
    /// </summary>
    /// <param name="owner">Объект-владелец свойства. В качестве владельца могут выступать элемент и контрагент.</param>
    /// <param name="contract">Конкретный контракт для объектов-владельцев, с которым связывается значение свойства.</param>
    /// <param name="data">Данные цветового свойства.</param>
    /// <returns>Созданное или перезаписанное значение свойства виде <see cref="Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue"/>.</returns>
    /// <remarks>
    /// Метод потокобезопасен при условии безопасности используемых аргументов.
    /// </remarks>
    IColorPropertyValue AssignColorPropertyValue(IPropertyValueOwner owner, IContract contract, IColorPropertyValueData data);

    /// <summary>
    /// Создать данные цветового свойства.
    /// </summary>
    /// <param name="value">Значение цветового свойства RGB-цвет.</param>
    /// <returns>Созданные данные.</returns>
    /// <remarks>
    /// Метод потокобезопасен при условии безопасности используемых аргументов.
    /// </remarks>
    IColorPropertyValueData CreateColorPropertyValueData(Color value);
}
