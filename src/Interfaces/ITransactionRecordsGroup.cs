namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITransactionRecordsGroup : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITimedRecordsGroup, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRecordsGroup, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDeleteableApiObject
    {
        /// <summary>
        /// The element type is this interface itself, so each child group can hold further
        /// children, and groups can nest to any depth.
        /// </summary>
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITransactionRecordsGroup> TransactionRecordsGroups { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Name { get; }
        /// <summary>
        /// TransactionResult and Result below are both TransactionRecordsGroupResult attributes,
        /// and the interface declares no link between them.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.TransactionRecordsGroupResult TransactionResult { get; }
        /// <summary>
        /// Marked Role, so the group refers to an IUser object rather than holding the user's
        /// details as attributes.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser User { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.TransactionRecordsGroupResult Result { get; }
        global::Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup WrapperTransactionRecordsGroup { get; }
    }
}
