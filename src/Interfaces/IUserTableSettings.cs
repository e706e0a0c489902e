namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Table settings kept per user for one structure item, extending the common table settings
    /// contract.
    /// </summary>
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IUserTableSettings : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITableSettings, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// The structure item that owns these settings; it must be one that supports table
        /// settings.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStructureItemWithTableSettings StructureItem { get; }
        global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IUserTableSettings WrapperUserTableSettings { get; }
    }
}
