/*
 * Wraps a MetaManager structure concept security, which holds the rights tied to one concept
 * within a structure security, and exposes it through the full-MDM interfaces. The constructor
 * stores the wrapped object, subscribes to it and sets an identifier. Rights is backed by a
 * collection member that is created from the wrapped Rights on first read and reused afterwards.
 * Concept and StructureSecurity go to the factory on every read. Storage type, write access and
 * liveness are forwarded to the wrapped object.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using Welletec.Polynom.Api.Service.Exceptions;
using Welletec.Polynom.Exceptions;
using Welletec.Polynom.Logs;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;


/// <summary>
/// Класс StructureConceptSecurity.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class StructureConceptSecurity : ApiObject, IStructureConceptSecurity
{
    /// <summary>
    /// Фабрика объектов.
    /// </summary>
    private readonly IFullMdmFactory _factory;


    #region Конструкторы

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="wrapperStructureConceptSecurity">Одноименный объект из MetaManager.</param>
    /// <param name="factory">Фабрика объектов.</param>
    /// <param name="registry">Реестр объектов MetaManager.</param>
    /// <param name="subscriptionsManager">Диспетчер подписок модели данных MetaManager.</param>
    /// <param name="objectIdMapper">IObjectIdMapper.</param>
    public StructureConceptSecurity(Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity wrapperStructureConceptSecurity, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperStructureConceptSecurity = wrapperStructureConceptSecurity;
        _factory = factory;

        // The subscription follows assignment of the wrapped object that it targets.
        MainPropertySubscriber.SubscribeTo(WrapperStructureConceptSecurity);

        // Identifier is set only when ObjectType has a member named "StructureConceptSecurity".
        if (Enum.TryParse(nameof(StructureConceptSecurity), out Enums.ObjectType objectType))
        {
            Identifier = new Extensions.ApiObjectIdentifier(objectType, WrapperStructureConceptSecurity.ObjectId);
        }
    }
    #endregion

    #region Свойства объекта

    /// <summary>
    /// This is null until Rights is first read. After that one collection member, named "Rights"
    /// and owned by this object, serves every later read.
    /// </summary>
    private Extensions.ICollectionWrappingMember<IStructureConceptRight> _rightsMember;

    /// <inheritdoc cref="Rights"/>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IStructureConceptRight> Rights => (_rightsMember ?? (_rightsMember = _factory.CreateCollectionMember<Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight, IStructureConceptRight>(WrapperStructureConceptSecurity.Rights, this, nameof(Rights)))).Collection;

    /// <inheritdoc cref="Concept"/>
    [MetaMemberType(MemberTypes.Role)]
    public IConcept Concept => _factory.Create(WrapperStructureConceptSecurity.Concept) as IConcept;

    /// <inheritdoc cref="StructureSecurity"/>
    [MetaMemberType(MemberTypes.Role)]
    public IStructureSecurity StructureSecurity => _factory.Create(WrapperStructureConceptSecurity.StructureSecurity) as IStructureSecurity;

    /// <summary>
    /// Обертываемое свойство.
    /// </summary>
    public Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity WrapperStructureConceptSecurity { get; }

    /// <inheritdoc cref="WrapperStorageType"/>
    public override Enums.ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperStructureConceptSecurity.StorageType);

    /// <inheritdoc cref="WrapperWriteAccess"/>
    public override bool WrapperWriteAccess => WrapperStructureConceptSecurity.WriteAccess;
    #endregion

    #region Методы объекта
#pragma warning disable CS0108
    /// <inheritdoc cref="WrapperIsAlive"/>
    public override bool WrapperIsAlive()
    {
        // The null-conditional turns a missing wrapped object into false rather than an exception.
        return WrapperStructureConceptSecurity?.IsAlive ?? false;
    }

    /// <inheritdoc cref="WrapperSignAllDerived"/>
    public override void WrapperSignAllDerived()
    {
        // The base members are signed before the wrapped object's derived members; a null wrapped
        // object is skipped.
        base.WrapperSignAllDerived();
        WrapperStructureConceptSecurity?.SignAllDerived();
    }
#pragma warning restore CS0108
    #endregion
}
