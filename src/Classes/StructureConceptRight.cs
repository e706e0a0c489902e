/*
 * Wraps a MetaManager structure concept right, which holds a subject's read and read-write flags
 * and its override state, and audits changes to them. Getters read straight from the wrapped
 * right, and Subject is built anew by the factory on each read. The Read, ReadWrite and
 * IsOverridden setters first compare against the current value. Only when the value changes do
 * they hand the access-control logger an action that sets the value, along with the security
 * object, concept and subject. Each setter then assigns the value directly, so the wrapped right
 * receives it whether or not it changed.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;


/// <summary>
/// Класс StructureConceptRight.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class StructureConceptRight : ApiObject, IStructureConceptRight
{
    /// <summary>
    /// Фабрика объектов.
    /// </summary>
    private readonly IFullMdmFactory _factory;


    #region Конструкторы

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="wrapperStructureConceptRight">Одноименный объект из MetaManager.</param>
    /// <param name="factory">Фабрика объектов.</param>
    /// <param name="registry">Реестр объектов MetaManager.</param>
    /// <param name="subscriptionsManager">Диспетчер подписок модели данных MetaManager.</param>
    /// <param name="objectIdMapper">IObjectIdMapper.</param>
    public StructureConceptRight(Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight wrapperStructureConceptRight, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperStructureConceptRight = wrapperStructureConceptRight;
        _factory = factory;

        // The subscription is made only once the wrapped right is stored.
        MainPropertySubscriber.SubscribeTo(WrapperStructureConceptRight);

        // Identifier is set only if ObjectType has a member named "StructureConceptRight".
        if (Enum.TryParse(nameof(StructureConceptRight), out Enums.ObjectType objectType))
        {
            Identifier = new Extensions.ApiObjectIdentifier(objectType, WrapperStructureConceptRight.ObjectId);
        }
    }
    #endregion

    #region Свойства объекта

    /// <inheritdoc cref="Subject"/>
    public ISecurityAccessSubject Subject => _factory.Create(WrapperStructureConceptRight.Subject) as ISecurityAccessSubject;

    /// <inheritdoc cref="IsOverriddenByReferenceAdministratorRight"/>
    [MetaMemberType(MemberTypes.Attribute)]
    public bool IsOverriddenByReferenceAdministratorRight => WrapperStructureConceptRight.IsOverriddenByReferenceAdministratorRight;

    /// <inheritdoc cref="IStructureConceptRight.CanChangeRead"/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanChangeRead => WrapperStructureConceptRight.CanChangeRead;

    /// <inheritdoc cref="IStructureConceptRight.CanChangeReadWrite"/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanChangeReadWrite => WrapperStructureConceptRight.CanChangeReadWrite;

    /// <summary>
    /// Обертываемое свойство.
    /// </summary>
    public Properties.Extensions.Model.Catalogization.Security.IStructureConceptRight WrapperStructureConceptRight { get; }


    /// <inheritdoc cref="WrapperWriteAccess"/>
    public override bool WrapperWriteAccess => WrapperStructureConceptRight.WriteAccess;
    #endregion

    #region Методы объекта

#pragma warning disable CS0108
    /// <inheritdoc cref="WrapperSignAllDerived"/>
    public override void WrapperSignAllDerived()
    {
        // Base signing precedes signing of the wrapped right; a null wrapped right is skipped.
        base.WrapperSignAllDerived();
        WrapperStructureConceptRight?.SignAllDerived();
    }
#pragma warning restore CS0108
    #endregion

    /// <summary>
    /// Регистратор системных журналов, ведущих учет действий, связанных с разграничением доступа.
    /// </summary>
    private AccessControlLogger AccessControlLogger => Registry.EventLoggersSource.AccessControlLogger;

    /// <inheritdoc cref="Read"/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool Read
    {
        get { return WrapperStructureConceptRight.Read; }
        set
        {
            // An unchanged value skips the audit entry but still reaches the direct assignment
            // below.
            if (Read != value)
            {
                // Granting read maps to Read and revoking it to None, so clearing Read is
                // audited as removing all access.
                RightLevel newRightLevel = value ? RightLevel.Read : RightLevel.None;
                // The context comes from the wrapped right's Security chain. The subject is cast
                // to IRole, so a subject that is not a role throws InvalidCastException before
                // anything is set.
                AccessControlLogger.LogConceptRightSetting(
                	() => WrapperStructureConceptRight.Read = value,
                	securityObject: WrapperStructureConceptRight.Security.StructureSecurityStorable.SecurityObject,
                	concept: WrapperStructureConceptRight.Security.Concept,
                	subject: (Wrapper.Security.Extensions.Model.IRole)WrapperStructureConceptRight.Subject,
                	newRightLevel: newRightLevel);
            }
            // This assignment runs on every call, including after a logged change.
            WrapperStructureConceptRight.Read = value;
        }
    }

    /// <inheritdoc cref="ReadWrite"/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool ReadWrite
    {
        get { return WrapperStructureConceptRight.ReadWrite; }
        set
        {
            // Same pattern as Read: the audit happens only on a real change.
            if (ReadWrite != value)
            {
                // Turning write on audits ReadWrite; turning it off audits Read, since read
                // access stays.
                RightLevel newRightLevel = value ? RightLevel.ReadWrite : RightLevel.Read;
                // The same security object, concept and role cast as in Read; a non-role subject
                // throws here.
                AccessControlLogger.LogConceptRightSetting(
                	() => WrapperStructureConceptRight.ReadWrite = value,
                	securityObject: WrapperStructureConceptRight.Security.StructureSecurityStorable.SecurityObject,
                	concept: WrapperStructureConceptRight.Security.Concept,
                	subject: (Wrapper.Security.Extensions.Model.IRole)WrapperStructureConceptRight.Subject,
                	newRightLevel: newRightLevel);
            }
            // This assignment runs unconditionally, whether or not an audit entry was written.
            WrapperStructureConceptRight.ReadWrite = value;
        }
    }

    /// <inheritdoc cref="IsOverridden"/>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool IsOverridden
    {
        get { return WrapperStructureConceptRight.IsOverridden; }
        set
        {
            // Only a change of the override flag is audited.
            if (IsOverridden != value)
            {
                // Overriding is logged through its own logger method, which takes the new bool
                // rather than a RightLevel.
                AccessControlLogger.LogConceptRightOverriding(
                	() => WrapperStructureConceptRight.IsOverridden = value,
                	securityObject: WrapperStructureConceptRight.Security.StructureSecurityStorable.SecurityObject,
                	concept: WrapperStructureConceptRight.Security.Concept,
                	subject: (Wrapper.Security.Extensions.Model.IRole)WrapperStructureConceptRight.Subject,
                	value);
            }
            // The flag is assigned directly whether or not the value changed.
            WrapperStructureConceptRight.IsOverridden = value;
        }
    }
}
