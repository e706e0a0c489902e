/*
 * Base wrapper object that holds an identifier, a subscriptions manager and a registry. Its own
 * subscriber re-emits every event it receives from the publishers it subscribes to, with this
 * object as the sender, and then passes the event to OnEventProcessingOverride so subclasses can
 * react. Property changes go out the same way, as a PropertyChangedEvent through EmitEvent. Most
 * capability members return fixed defaults that subclasses replace by overriding the virtual
 * Wrapper members.
 */
using Welletec.Polynom.Wrapper.FullMdm.Operations;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Common.Interfaces;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public class ApiObject : IApiObject
{
    /// <summary>
    /// Used only by TypeId, to turn the ObjectType into a short class id.
    /// </summary>
    private readonly IObjectIdMapper _objectIdMapper;

    protected readonly IFullMdmRegistry Registry;

    /// <summary>
    /// Получает подписчика основного свойства.
    /// </summary>
    protected ISubscriber MainPropertySubscriber { get; }

    public bool CanEmit { get; set; } = true;

    /// <summary>
    /// Identifier keeps its default value here, with ObjectId 0 so IsEmpty is true, until a
    /// subclass sets it through the protected setter.
    /// </summary>
    public ApiObject(ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
    {
        _objectIdMapper = objectIdMapper;
        // Events from every publisher this subscriber is subscribed to arrive in EventProcessing.
        MainPropertySubscriber = new Subscriber(subscriptionsManager)
        {
            EventProcessing = EventProcessing
        };
        Registry = registry;

        SubscriptionsManager = subscriptionsManager;
    }

    public ApiObject(ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry, ApiObjectIdentifier identifier)
    {
        _objectIdMapper = objectIdMapper;
        MainPropertySubscriber = new Subscriber(subscriptionsManager)
        {
            EventProcessing = EventProcessing
        };
        Registry = registry;
        SubscriptionsManager = subscriptionsManager;
        Identifier = identifier;
    }

    private void EventProcessing(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event @event)
    {
        // The event is re-emitted with this object as the sender first, and only then does the
        // subclass hook see it.
        SubscriptionsManager.EmitEvent(this, @event);
        OnEventProcessingOverride(publisher, @event);
    }

    protected virtual void OnEventProcessingOverride(IPublisher publisher, Event @event)
    {
    }

    /// <summary>
    /// CallerMemberName supplies the caller's name, so a call from inside a property named X raises
    /// PropertyChangedEvent("X").
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        EmitEvent(new PropertyChangedEvent(propertyName));
    }

    public ObjectType ObjectType => Identifier.ObjectType;

    public int ObjectId => Identifier.ObjectId;

    public short TypeId
    {
        get
        {
            // Falls back to 0 when the mapper has no short id for this object type.
            return _objectIdMapper.TryGetShortClassId(Identifier.ObjectType, out var concreteType)
                ? concreteType
                : (short) 0;
        }
    }

    /// <summary>
    /// Возвращает идентификатор этого экземпляра в API обертке.
    /// </summary>
    public ApiObjectIdentifier Identifier { get; protected set; }

    public bool IsValid()
        => true;

    public event PropertyChangedEventHandler PropertyChanged;

    public ObjectStorageType StorageType => WrapperStorageType;

    /// <summary>
    /// Unless overridden, this is the SqlServer core storage type converted to the wrapper enum.
    /// </summary>
    public virtual ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(CoreObjectStorageType.SqlServer);

    public bool WriteAccess => WrapperWriteAccess;

    public virtual bool WrapperWriteAccess => true;

    public string GetProtectionMessage()
    {
        return string.Empty;
    }

    /// <summary>
    /// There is no setter, so an object whose class does not override this reports the enum's
    /// default value.
    /// </summary>
    public virtual ObjectState ObjectState { get; }

    /// <summary>
    /// This instance is alive.
    /// </summary>
    public bool IsAlive()
    {
        return WrapperIsAlive();
    }

    /// <summary>
    /// This instance is alive.
    /// </summary>
    public virtual bool WrapperIsAlive()
    {
        return true;
    }

    /// <summary>
    /// Signs all derived.
    /// </summary>
    public virtual void WrapperSignAllDerived()
    {
    }

    /// <summary>
    /// Signs all derived.
    /// </summary>
    public virtual void SignAllDerived()
    {
        WrapperSignAllDerived();
    }

    public ISubscriptionsManager SubscriptionsManager { get; }

    public void EmitEvent(Event anEvent)
    {
        // Subscribers of this object receive the event with this instance as the sender.
        SubscriptionsManager.EmitEvent(this, anEvent);
    }

    public IEnumerable<ISubscriber> Subscribers { get; set; }
}
