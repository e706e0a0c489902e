namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Вид дерева данных
/// </summary>
public enum ScopeTreeKind
{
    /// <summary>
    /// Неопределенного типа
    /// </summary>
    None,
    /// <summary>
    /// Дерево каталогов
    /// </summary>
    ManagedScopes,
    /// <summary>
    /// Дерево концепций
    /// </summary>
    Concepts,
    /// <summary>
    /// Дерево объектов
    /// </summary>
    References
}
