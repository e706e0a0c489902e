/*
 * Wraps a MetaManager string property value and exposes its text, bytes, state and equality
 * through the full-MDM interfaces. Construction stores the wrapped value, subscribes to it and
 * sets an identifier. After that, Value, IsNull, ToBytes, Equals and the access checks all read
 * straight from the wrapped object. ToValueData asks the registry's factory for the wrapper of
 * that same wrapped value.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using Welletec.Polynom.Exceptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Interfaces;
using Properties = Welletec.Polynom.Wrapper.Properties;
using System;


/// <summary>
/// значение типизированного свойства типа "текст".
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class StringPropertyValue : PropertyValue, IStringPropertyValue
{
    /// <summary>
    /// Фабрика объектов.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="wrapperStringPropertyValue">Одноименный объект из MetaManager.</param>
    /// <param name="factory">Фабрика объектов.</param>
    /// <param name="registry">Реестр объектов MetaManager.</param>
    /// <param name="subscriptionsManager">Диспетчер подписок модели данных MetaManager.</param>
    /// <param name="objectIdMapper">IObjectIdMapper.</param>
    public StringPropertyValue(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue wrapperStringPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperStringPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperStringPropertyValue = wrapperStringPropertyValue;
        _factory = factory;

        // The subscription comes after WrapperStringPropertyValue is assigned, since that property
        // is the subscription's target.
        MainPropertySubscriber.SubscribeTo(WrapperStringPropertyValue);

        // Identifier is set only when ObjectType has a member named "StringPropertyValue";
        // otherwise the base constructor's value stays.
        if (Enum.TryParse(nameof(StringPropertyValue), out ObjectType objectType))
        {
            Identifier = new Extensions.ApiObjectIdentifier(objectType, WrapperStringPropertyValue.ObjectId);
        }
    }

    /// <inheritdoc cref="IStringPropertyValue.Value"/>
    public string Value => WrapperStringPropertyValue.Value;


    /// <summary>
    /// Обертываемое свойство.
    /// </summary>
    public Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue WrapperStringPropertyValue { get; }

    /// <inheritdoc cref="IPropertyValue.WrapperPropertyValue" />
    public Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperStringPropertyValue;


    /// <inheritdoc cref="WrapperStorageType"/>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperStringPropertyValue.StorageType);

    /// <inheritdoc cref="WrapperWriteAccess"/>
    public override bool WrapperWriteAccess => WrapperStringPropertyValue.WriteAccess;


    /// <summary>
    /// Сравнить версии и значение.
    /// </summary>
    public bool Equals(StringPropertyValue other)
    {
        // Equality is decided by the wrapped values, not by wrapper identity, so two wrappers
        // around equal wrapped values compare equal. A null other passes null to the wrapped
        // Equals.
        return WrapperStringPropertyValue.Equals(other?.WrapperStringPropertyValue);
    }

#pragma warning disable CS0108
#pragma warning disable CS8609
    #region Методы объекта

    #region Методы скалярного значения

    /// <inheritdoc cref="ToBytes"/>
    public override byte[] ToBytes()
    {
        // The bytes come unchanged from the wrapped value, which decides the encoding.
        return WrapperStringPropertyValue.ToBytes();
    }

    #endregion

    /// <inheritdoc cref="WrapperIsAlive"/>
    public override bool WrapperIsAlive()
    {
        // A null wrapped value reads as not alive rather than throwing.
        return WrapperStringPropertyValue?.IsAlive ?? false;
    }

    /// <inheritdoc cref="WrapperSignAllDerived"/>
    public override void WrapperSignAllDerived()
    {
        // Base signing runs first, then the wrapped value's derived members are signed.
        base.WrapperSignAllDerived();
        WrapperStringPropertyValue?.SignAllDerived();
    }

    #endregion
#pragma warning restore CS8609
#pragma warning restore CS0108

    /// <inheritdoc cref="ToValueData"/>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public override IPropertyValueData ToValueData()
    {
        // The "as" cast yields null, not an exception, when the factory returns something other
        // than a StringPropertyValue.
        return Registry.Factory.Create(WrapperStringPropertyValue) as StringPropertyValue;
    }
    /// <inheritdoc cref="IsNull"/>
    public override bool IsNull { get => Value == null; }
}
