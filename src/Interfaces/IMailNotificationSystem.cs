using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System.Security.Authentication;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Настройки почтовой системы.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IMailNotificationSystem : IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Получить узел SMTP сервера или установить.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Host { get; set; }
        /// <summary>
        /// Получить корневой порт SMTP сервера или установить.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Port { get; set; }
        /// <summary>
        /// Метод аутентификации, используемый при отправке сообщений.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.MailAuthenticationMechanism AuthenticationMechanism { get; set; }
        /// <summary>
        /// Имя пользователя для аутентификации на сервере SMTP.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Login { get; set; }
        /// <summary>
        /// Пароль для аутентификации на сервере SMTP.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Password { get; set; }
        /// <summary>
        /// Параметры защиты SSL транспортного уровня, используемые при инициации SMTP-клиентского соединения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.MailSecureSocketOptions SecureSocketOptions { get; set; }
        /// <summary>
        /// Получить или установить обратный адрес.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string From { get; set; }
        /// <summary>
        /// Получить или установить кодировку заголовка и тела сообщений.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.MailBodyEncoding BodyEncoding { get; set; }
        /// <summary>
        /// Применяемые при отправке сообщений протоколы Secure Sockets Layer (SSL).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        System.Security.Authentication.SslProtocols SslProtocols { get; set; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.IMailNotificationSystem
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.IMailNotificationSystem WrapperMailNotificationSystem { get; }
        /// <summary>
        /// Проверить подключение.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void TestConnection();
    }
}
