/*
 * Operation option values stored in a byte: None is zero, and Unsafe and NoEvents are distinct
 * single bits.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     ПАРАМЕТРЫ ОПЕРАЦИИ.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
public enum OperationOptions : byte
{
    None = 0,
    Unsafe = 1,
    NoEvents = 2,
}
