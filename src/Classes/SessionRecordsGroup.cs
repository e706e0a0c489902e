/*
 * Wraps an event-log session records group from the lower wrapper layer and exposes it through
 * ISessionRecordsGroup, reading each property from the wrapped object at the moment it is asked
 * for. The constructor stores the wrapped object and the factory, subscribes the main property
 * subscriber to the wrapped object, and sets Identifier when ObjectType can parse this class's
 * name. Related objects reach callers as API objects through the factory: the user on every read,
 * and the transaction groups collection once, on first access. Storage type, write access,
 * liveness, deletion and signing of derived values all defer to the wrapped object.
 */
#pragma warning disable IDE0005

using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using EventLogRecords = Welletec.Polynom.Wrapper.EventLogRecords;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SessionRecordsGroup : TimedRecordsGroup, ISessionRecordsGroup
    {
        /// <summary>
        /// Kept to turn wrapped related objects into API objects when the user or the transaction
        /// groups are read.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Null until TransactionRecordsGroups is first read. It is then built once and reused, so
        /// every later read returns the same Collection instance.
        /// </summary>
        private ICollectionWrappingMember<ITransactionRecordsGroup> _transactionRecordsGroupsMember;

        public SessionRecordsGroup(EventLogRecords.Extensions.Model.ISessionRecordsGroup wrapperSessionRecordsGroup,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) : base(wrapperSessionRecordsGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperSessionRecordsGroup = wrapperSessionRecordsGroup;
            _factory = factory;
            // The subscription is made whether or not the parse below succeeds.
            MainPropertySubscriber.SubscribeTo(WrapperSessionRecordsGroup, new SubscriptionInfo(SubscriptionPriority.Value));

            // The non-generic-string Enum.TryParse overload used here is case-sensitive.
            // Identifier is set only when ObjectType has a member spelled exactly like the class
            // name. Otherwise Identifier keeps whatever the base constructor left in it.
            if (Enum.TryParse(nameof(SessionRecordsGroup), out ObjectType objType))
            {
                // The identifier pairs the parsed type with the ObjectId of the wrapped object,
                // not with an id owned by this wrapper.
                Identifier = new ApiObjectIdentifier(objType, WrapperSessionRecordsGroup.ObjectId);
            }
        }
    
        #region Implementation of ISessionRecordsGroup

        /// <inheritdoc/>
        public IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups => (_transactionRecordsGroupsMember ?? (_transactionRecordsGroupsMember =
            _factory.CreateCollectionMember<EventLogRecords.Extensions.Model.ITransactionRecordsGroup, ITransactionRecordsGroup>(WrapperSessionRecordsGroup.TransactionRecordsGroups, this, nameof(TransactionRecordsGroups)))).Collection;
    
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public SessionRecordsGroupResult SessionResult => WrapperSessionRecordsGroup.SessionResult.ToSessionRecordsGroupResult();
    
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IUser User => _factory.Create(WrapperSessionRecordsGroup.User) as IUser;
    
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string ModuleName => WrapperSessionRecordsGroup.ModuleName;
    
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string MachineName => WrapperSessionRecordsGroup.MachineName;
        #endregion
        #region Extensions Members
        /// <inheritdoc cref="ISessionRecordsGroup"/>
        public EventLogRecords.Extensions.Model.ISessionRecordsGroup WrapperSessionRecordsGroup { get; }
    
        #region Implementation of ITimedRecordsGroup

        /// <inheritdoc cref="ITimedRecordsGroup"/>
        public EventLogRecords.Extensions.Model.ITimedRecordsGroup WrapperTimedRecordsGroup => WrapperSessionRecordsGroup;
    
        #endregion

        #region Implementation of IRecordsGroup

        /// <inheritdoc cref="IRecordsGroup"/>
        public EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup => WrapperSessionRecordsGroup;
    
        #endregion

        #region Implementation of IDeleteableApiObject

        /// <inheritdoc cref="IDeleteableApiObject"/>
        public IDeleteable WrapperDeleteableApiObject => WrapperSessionRecordsGroup;
    
        #endregion
  
        #endregion
        #region Overrides of ApiObject

        /// <inheritdoc/>
        public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperSessionRecordsGroup).StorageType.ToObjectStorageType();
    
        /// <summary>
        /// Read from the wrapped object on each access and never cached, so a rights change shows
        /// up at once.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSessionRecordsGroup.WriteAccess;

        #region Implementation of IDeleteableApiObject

        /// <inheritdoc/>
        public void Delete()
        {
            // Deletion is passed straight to the wrapped object. The cached transaction groups
            // member is not reset here.
            WrapperSessionRecordsGroup.Delete();
        }

        #endregion

        /// <inheritdoc/>
        public override bool WrapperIsAlive()
        {
            // When the wrapped object is not an IAbleToDie, the cast gives null and the result is
            // false, so such an object counts as not alive.
            return (WrapperSessionRecordsGroup as IAbleToDie)?.IsAlive ?? false;
        }

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base step runs first. The wrapped object is then told to sign its derived values
            // only if it is an IModelObject, and otherwise only the base step happens.
            base.WrapperSignAllDerived();
            (WrapperSessionRecordsGroup as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }

        #endregion
    }
}
