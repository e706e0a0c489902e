namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Конфигурация подключения к RabbitMQ.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IRabbitMqConfiguration : IBrokerConfiguration
    {
        /// <summary>
        /// Виртуальный хост.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
        string VirtualHost { get; set; }

        /// <summary>
        /// Признак использования SSL/TLS.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
        bool UseSsl { get; set; }

        /// <summary>
        /// Конфигурация SSL подключения.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        ISslConfiguration SslConfiguration { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />.
        /// </summary>
        Wrapper.Security.Extensions.Model.ExternalAuthorizations.IRabbitMqConfiguration WrapperRabbitMqConfiguration { get; }

        #region Operations

        /// <summary>
        /// Проверка параметров соединения с RabbitMQ.
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        bool CheckConnection();

        #endregion
    }
}
