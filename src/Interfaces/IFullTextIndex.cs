namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Полнотекстовый индекс.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IFullTextIndex : IApiObject
{
    /// <summary>
    /// Проверяет, загружен ли индекс.
    /// </summary>
    bool CheckIsLoaded();

    /// <summary>
    /// Выполняет поиск в индексе.
    /// </summary>
    /// <param name="searchText">Текст поиска.</param>
    IPropertyOwnerScope Search(string searchText);
}
