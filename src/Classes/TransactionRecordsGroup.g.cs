using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PolynomWrapper = Welletec.Polynom.Wrapper;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="ITransactionRecordsGroup" />
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TransactionRecordsGroup : TimedRecordsGroup, ITransactionRecordsGroup
    {
        private readonly IFullMdmFactory _factory;

        public TransactionRecordsGroup(PolynomWrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup wrapperTransactionRecordsGroup, IFullMdmFactory factory, IFullMdmRegistry registry, 
			ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) 
			: base(wrapperTransactionRecordsGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperTransactionRecordsGroup = wrapperTransactionRecordsGroup;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperTransactionRecordsGroup);
            if (Enum.TryParse("TransactionRecordsGroup", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTransactionRecordsGroup.ObjectId);
            }
        }

        private ICollectionWrappingMember<ITransactionRecordsGroup> _transactionRecordsGroupsMember;
        public IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups => 
			(_transactionRecordsGroupsMember ??= _factory.CreateCollectionMember<PolynomWrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup, ITransactionRecordsGroup>(WrapperTransactionRecordsGroup.TransactionRecordsGroups, this, nameof(TransactionRecordsGroups))).Collection;

        [MetaMemberType(MemberTypes.Attribute)]
        public string Name => WrapperTransactionRecordsGroup.Name;

        [MetaMemberType(MemberTypes.Attribute)]
        public TransactionRecordsGroupResult TransactionResult => WrapperTransactionRecordsGroup.TransactionResult.ToTransactionRecordsGroupResult();

        [MetaMemberType(MemberTypes.Role)]
        public IUser User => _factory.Create(WrapperTransactionRecordsGroup.User) as IUser;

        [MetaMemberType(MemberTypes.Attribute)]
        public TransactionRecordsGroupResult Result => WrapperTransactionRecordsGroup.Result.ToTransactionRecordsGroupResult();

        #region Members

        #endregion

        #region WrapperProperties

        public PolynomWrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup WrapperTransactionRecordsGroup { get; }

        public PolynomWrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup WrapperTimedRecordsGroup => WrapperTransactionRecordsGroup;

        public PolynomWrapper.EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup => WrapperTransactionRecordsGroup;

        public IDeleteable WrapperDeleteableApiObject => WrapperTransactionRecordsGroup;

        public override ObjectStorageType WrapperStorageType => WrapperTransactionRecordsGroup.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperTransactionRecordsGroup.WriteAccess;

        #endregion

        #region WrapperMethods

        public void Delete()
        {
            WrapperTransactionRecordsGroup.Delete();
        }

        public override bool WrapperIsAlive()
        {
            return (WrapperTransactionRecordsGroup as IAbleToDie)?.IsAlive == true;
        }
        
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            (WrapperTransactionRecordsGroup as IModelObject)?.SignAllDerived();
        }

        #endregion
        #region Methods

        #endregion
    }
}
