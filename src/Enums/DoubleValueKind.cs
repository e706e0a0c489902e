using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Вид вещественного значения.
/// </summary> 
[GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
public enum DoubleValueKind
{
    /// <summary>
    /// Простой.
    /// </summary>
    Simple,

    /// <summary>
    /// Диапазон.
    /// </summary>
    Range,

    /// <summary>
    /// Допуск.
    /// </summary>
    Tolerance,

    /// <summary>
    /// Число в диапазоне.
    /// </summary>
    NumberInRange
}
