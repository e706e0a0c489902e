namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITransaction : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.Transaction WrapperTransaction { get; }
        void Commit();
        /// <summary>
        /// Of the four operations, only Rollback is marked OperationOptions.Unsafe.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        void Rollback();
        /// <summary>
        /// Is a method rather than a property, so callers read the state by calling it.
        /// </summary>
        global::System.Boolean IsActive();
        void PreCommit();
    }
}
