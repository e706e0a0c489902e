using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Система уведомлений
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface INotificationSystem : IApiObject
    {
        #region Атрибуты

        /// <summary>
        /// Почтовая система
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        IMailNotificationSystem MailNotificationSystem { get; }

        /// <summary>
        /// Способы уведомления
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        NotificationTypes NotificationTypes { get; set; }

        #endregion Атрибуты

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.INotificationSystem WrapperNotificationSystem { get; }
    }
}
