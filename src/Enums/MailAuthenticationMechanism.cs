namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Механизм аутентификации
/// </summary>
public enum MailAuthenticationMechanism
{
    /// <summary>
    /// Без аутентификации
    /// </summary>
    NoAuthentication = 0,
    /// <summary>
    /// Пароль без защиты
    /// </summary>
    PasswordWithoutProtected = 1,
    /// <summary>
    /// Пароль с SASL
    /// </summary>
    PasswordWithSasl = 2
}
