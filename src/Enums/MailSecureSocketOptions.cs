namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Параметры защиты SMTP сокета
/// </summary>
public enum MailSecureSocketOptions
{
    /// <summary>
    /// Без защиты
    /// </summary>
    None = 0,
    /// <summary>
    /// Автоматическое определение необходимости использовать защищенный сокет
    /// </summary>
    Auto = 1,
    /// <summary>
    /// Защищать (SSL/TLS), при подключении
    /// </summary>
    SslOnConnect = 2,
    /// <summary>
    /// Защищать (StartTLS)
    /// </summary>
    StartTls = 3,
    /// <summary>
    /// Защищать (StartTLS, при возможности)
    /// </summary>
    StartTlsWhenAvailable = 4
}
