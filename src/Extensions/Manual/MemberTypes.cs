/*
 * Metamodel member kinds as single bits, with composite members formed by adding them:
 * DerivedAttribute 17 = Derived 16 + Attribute 1.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     ТИПЫ ЧЛЕНОВ МЕТАМОДЕЛИ.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
public enum MemberTypes : int
{
    Attribute = 1,
    Role = 2,
    Collection = 4,
    Operation = 8,
    Derived = 16,
    Default = 32,
    Undefined = 64,
    DerivedAttribute = 17,
    /// <summary>
    /// 49 = Default 32 + Derived 16 + Attribute 1.
    /// </summary>
    DerivedDefaultAttribute = 49,
    /// <summary>
    /// 34 = Default 32 + Role 2.
    /// </summary>
    RoleDefault = 34,
}
