/*
 * Wraps a MetaManager string property definition and exposes it through the full-MDM interfaces,
 * converting between raw values, value data and assigned property values. The constructor stores
 * the wrapped definition, subscribes to it and builds an identifier. Every Wrapper* interface view
 * returns that same wrapped object, and storage type, write access and liveness are read from it.
 * Values move in one direction: a raw string is wrapped in a StringPropertyValueProxy, the
 * registry's factory turns the proxy into value data, and that data is assigned to an owner under
 * a contract through the base AssignPropertyValue. Conversion to the API form reads the Value of
 * string value data.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using Welletec.Polynom.Api.Service.Internal.EventLog;
using Enums;
using Exceptions;
using Extensions;
using Extensions.Manual;
using Extensions.SpecInterfaces;
using Interfaces;
using Properties = Welletec.Polynom.Wrapper.Properties;
using System;


/// <summary>
/// Текстовый наследник элемента типового проекта.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class StringPropertyDefinition : PropertyDefinition, IStringPropertyDefinition
{
    /// <summary>
    /// Фабрика объектов.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    #region Конструторы

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="wrapperStringPropertyDefinition">Одноименный объект из MetaManager.</param>
    /// <param name="factory">Фабрика объектов.</param>
    /// <param name="registry">Реестр объектов MetaManager.</param>
    /// <param name="subscriptionsManager">Диспетчер подписок модели данных MetaManager.</param>
    /// <param name="objectIdMapper">IObjectIdMapper.</param>
    public StringPropertyDefinition(Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition wrapperStringPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperStringPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperStringPropertyDefinition = wrapperStringPropertyDefinition;
        _factory = factory;
        
        // The subscription is made only after WrapperStringPropertyDefinition is assigned, because
        // that property is what gets subscribed; subscribing earlier would pass null.
        MainPropertySubscriber.SubscribeTo(WrapperStringPropertyDefinition);

        // Identifier is set only if ObjectType has a member named exactly
        // "StringPropertyDefinition". If TryParse fails, Identifier keeps whatever the base
        // constructor left in it.
        if (Enum.TryParse(nameof(StringPropertyDefinition), out ObjectType objectType))
        {
            Identifier = new Extensions.ApiObjectIdentifier(objectType, WrapperStringPropertyDefinition.ObjectId);
        }
    }
    #endregion

    #region Свойства объекта
    /// <summary>
    /// Обертываемое свойство.
    /// </summary>
    public Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition WrapperStringPropertyDefinition { get; }


    /// <inheritdoc cref="IPropertyDefinition.WrapperPropertyDefinition" />
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IDeleteableApiObject.WrapperDeleteableApiObject" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="ICodeableApiObject.WrapperCodeableApiObject" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IAbsoluteCodeableApiObject.WrapperAbsoluteCodeableApiObject" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IBaseGroupMember.WrapperBaseGroupMember" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IPropertyQualifier.WrapperPropertyQualifier" />
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IAbleToHaveId.WrapperAbleToHaveId" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IAbleToHaveChangeableName.WrapperAbleToHaveChangeableName" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IAbleToHaveName.WrapperAbleToHaveName" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperStringPropertyDefinition;
    /// <inheritdoc cref="IAbleToHaveDescription.WrapperAbleToHaveDescription" />
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperStringPropertyDefinition;


    /// <inheritdoc cref="WrapperStorageType"/>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperStringPropertyDefinition.StorageType);

    /// <inheritdoc cref="WrapperWriteAccess"/>
    public override bool WrapperWriteAccess => WrapperStringPropertyDefinition.WriteAccess;
    #endregion

    #region Методы объекта
#pragma warning disable CS0108
    /// <inheritdoc cref="WrapperIsAlive"/>
    public override bool WrapperIsAlive()
    {
        // The null-conditional makes a missing wrapped definition read as not alive instead of
        // throwing.
        return WrapperStringPropertyDefinition?.IsAlive ?? false;
    }

    /// <inheritdoc cref="WrapperSignAllDerived"/>
    public override void WrapperSignAllDerived()
    {
        // The base members are signed first, then the wrapped definition's own derived members. A
        // null wrapped definition is skipped.
        base.WrapperSignAllDerived();
        WrapperStringPropertyDefinition?.SignAllDerived();
    }
#pragma warning restore CS0108
    #endregion

    /// <inheritdoc cref="ToApiPropValueDataDeserializeInternal"/>
    public override IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue)
    {
        // Any object is accepted and turned into text with ToString, so an integer 42 becomes the
        // string "42". A null propertyValue throws NullReferenceException at this point. The third
        // proxy argument is passed as null.
        var stringPropertyValueProxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.StringPropertyValueProxy(propertyValue.ToString(), Registry.PropertiesModelRegistry.CommonModelRegistry, null);
        // Unlike CreateStringPropertyValueData, this hands the factory only the proxy, with no
        // hash or signature.
        return Registry.Factory.CreatePropertyValueData(stringPropertyValueProxy);
    }


    /// <summary>
    /// The value data must be string value data. Any other kind throws InvalidCastException, and a
    /// null argument fails when Value is read.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IStringPropertyValueData)propertyValue).Value);

    /// <summary>
    /// Serialization gives the same API value as ToApiPropValueData, so string values have no
    /// separate serialized form.
    /// </summary>
    public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public Extensions.SpecInterfaces.IStringPropertyValueData CreateStringPropertyValueData(string value)
    {
        // The proxy is built from the text and the common model registry. Its hash and signature
        // are read below so the factory can create the data from them.
        var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.StringPropertyValueProxy(value, Registry.PropertiesModelRegistry.CommonModelRegistry);
        // The value is new, so it is assigned from its proxy rather than looked up by hash.
        return (Extensions.SpecInterfaces.IStringPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
    }

    /// <summary>
    /// Each call builds fresh value data from the string and then delegates to the data overload,
    /// so assigning the same text twice creates two data objects.
    /// </summary>
    public Interfaces.IStringPropertyValue AssignStringPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignStringPropertyValue(owner, contract, CreateStringPropertyValueData(value));

    /// <summary>
    /// IWideOperation offers no way to enlist the assignment, so it is made at once.
    /// </summary>
    public void AssignStringPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignStringPropertyValue(owner, contract, value);

    /// <summary>
    /// The base result is cast to IStringPropertyValue. If AssignPropertyValue returns a value of
    /// another type, this throws InvalidCastException.
    /// </summary>
    public Interfaces.IStringPropertyValue AssignStringPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IStringPropertyValueData data) => (Interfaces.IStringPropertyValue)AssignPropertyValue(owner, contract, data);
}
