using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TableProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;


namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет декларацию колонки таблицы
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITablePropertyDefinitionColumn : IContractPropertySource
{
    #region Свойства

    /// <summary>
    /// Определяется, является ли колонка таблицы уникальной в рамках таблицы
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsUniqueInTable { get; set; }

    /// <summary>
    /// Декларация свойства таблицы, которой принадлежит колонка
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    ITablePropertyDefinition TablePropertyDefinition { get; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TableProperties.ITablePropertyDefinitionColumn WrapperTablePropertyDefinitionColumn { get; }

    #endregion

    #region Методы

    /// <summary> Установить группу атрибутов IsUniqueInTable
    /// </summary>
    IAsyncOperation SetIsUniqueInTableAsync();

    /// <summary> Установить группу атрибутов ~IsUniqueInTable
    /// </summary>
    IAsyncOperation ResetIsUniqueInTableAsync();

    #endregion

}
