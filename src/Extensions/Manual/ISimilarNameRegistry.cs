using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

/// <summary>
///     РЕГИСТР ПРОВЕРКИ ПОХОЖИХ ИМЕН.
/// </summary>
public interface ISimilarNameRegistry
{
    /// <summary>
    /// Checks the proposed name against similar names for the given property owner.
    /// </summary>
    bool CheckSimilarName(IPropertyOwner propertyOwner, string name);
}
