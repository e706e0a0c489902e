using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using ExternalAuthorizationsModel = Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Конфигурация протокола защиты транспортировки данных.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISslConfiguration :
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable
    {
        /// <summary>
        /// Путь к файлу сертификата.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string CertificatePath { get; set; }

        /// <summary>
        /// Пароль для файла сертификата.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string CertificatePassphrase { get; set; }

        /// <summary>
        /// Имя сервера.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string ServerName { get; set; }

        /// <summary>
        /// Игнорировать ошибки цепочки удаленного сертификата.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IgnoreRemoteCertificateChainErrors { get; set; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        ExternalAuthorizationsModel.ISslConfiguration WrapperSslConfiguration { get; }
    }
}
