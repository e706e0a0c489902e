namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
/// Ограничения на количество присоединяемых экземпляров объектов в рамках связи.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]

public interface IJoinPointsCount : IApiObject
{
    /// <summary>
    /// Признак того, что ограничения заданы в виде диапазона.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool IsRange { get; set; }

    /// <summary>
    /// Точное ограничения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    int Value { get; set; }

    /// <summary>
    /// Признак того, что точное ограничение является бесконечностью.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool IsValueInfinity { get; set; }

    /// <summary>
    /// Нижняя граница диапазона ограничений.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    int MinValue { get; set; }

    /// <summary>
    /// Признак того, что нижняя граница ограничения диапазона является бесконечностью.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool IsMinValueInfinity { get; set; }

    /// <summary>
    /// Верхняя граница диапазона ограничений.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    int MaxValue { get; set; }

    /// <summary>
    /// Признак того, что верхняя граница ограничения диапазона является бесконечностью.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool IsMaxValueInfinity { get; set; }

    /// <summary>
    /// Wrapper полного описания ограничений на количество присоединяемых экземпляров объектов в рамках связи.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.IJoinPointsCount WrapperJoinPointsCount { get; }
}
