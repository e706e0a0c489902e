namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITimedRecordsGroup : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRecordsGroup, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.DateTime OpeningDateTime { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.DateTime ClosingDateTime { get; }
        global::Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup WrapperTimedRecordsGroup { get; }
        /// <summary>
        /// Takes both bounds and the result at creation, and they match the get-only
        /// OpeningDateTime, ClosingDateTime and Result members of the returned group.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITransactionRecordsGroup AddTransactionRecordsGroupDirectly(global::System.DateTime openingDateTime, global::System.DateTime closingDateTime, global::Welletec.Polynom.Wrapper.FullMdm.Enums.TransactionRecordsGroupResult result);
        /// <summary>
        /// The logged object and the reference are separate interface-typed parameters, passed
        /// alongside the message text, the timestamp and the EventRecordType.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord AddEventRecordDirectly(global::System.String message, global::System.DateTime dateTime, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject loggedObject, global::Welletec.Polynom.Wrapper.FullMdm.Enums.EventRecordType type, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IReference reference);
    }
}
