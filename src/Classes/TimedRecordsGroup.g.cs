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
    /// <inheritdoc cref="ITimedRecordsGroup" />
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class TimedRecordsGroup : RecordsGroup, ITimedRecordsGroup
    {
        private readonly IFullMdmFactory _factory;

        public TimedRecordsGroup(PolynomWrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup wrapperTimedRecordsGroup, IFullMdmFactory factory, IFullMdmRegistry registry, 
			ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) 
			: base(wrapperTimedRecordsGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperTimedRecordsGroup = wrapperTimedRecordsGroup;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperTimedRecordsGroup);
            if (Enum.TryParse("TimedRecordsGroup", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTimedRecordsGroup.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime OpeningDateTime => WrapperTimedRecordsGroup.OpeningDateTime;

        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime ClosingDateTime => WrapperTimedRecordsGroup.ClosingDateTime;

        #region Members

        #endregion

        #region WrapperProperties

        public PolynomWrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup WrapperTimedRecordsGroup { get; }

        public PolynomWrapper.EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup => WrapperTimedRecordsGroup;

        public override ObjectStorageType WrapperStorageType => WrapperTimedRecordsGroup.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperTimedRecordsGroup.WriteAccess;

        #endregion

        #region WrapperMethods

        public override bool WrapperIsAlive()
        {
            return (WrapperTimedRecordsGroup as IAbleToDie)?.IsAlive == true;
        }
        
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            (WrapperTimedRecordsGroup as IModelObject)?.SignAllDerived();
        }

        #endregion

        #region Methods

        public ITransactionRecordsGroup AddTransactionRecordsGroupDirectly(DateTime openingDateTime, DateTime closingDateTime, TransactionRecordsGroupResult result)
        {
            var wrapperResult = Registry.EventLogRecordsModelRegistry.CreateTransactionRecordsGroup(WrapperTimedRecordsGroup, openingDateTime, closingDateTime, result.FromTransactionRecordsGroupResult());
            return (ITransactionRecordsGroup)Registry.Factory.Create(wrapperResult);
        }

        public IEventRecord AddEventRecordDirectly(string message, DateTime dateTime, 
			[GenerationOptions(GenerationOptions.DontNeedValidChecking)]
			IApiObject loggedObject, EventRecordType type, 
			[GenerationOptions(GenerationOptions.DontNeedValidChecking)]
			IReference reference)
        {
            var loggedObject_ObjectId = ((Engine.Common.Interfaces.IIdentificable)loggedObject)?.ObjectId ?? 0;
            var loggedObject_TypeId = loggedObject?.TypeId ?? 0;
            var reference_Id = reference?.Id ?? Guid.Empty;
            var wrapperResult = Registry.EventLogRecordsModelRegistry.CreateEventRecord(WrapperTimedRecordsGroup, message, dateTime, loggedObject_ObjectId, loggedObject_TypeId, type.FromEventRecordType(), reference_Id);
            return (IEventRecord)Registry.Factory.Create(wrapperResult);
        }
        #endregion
    }
}
