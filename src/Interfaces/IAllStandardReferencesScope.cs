namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope of all standard references.
    /// </summary>
    public interface IAllStandardReferencesScope : IPropertyOwnerScope
    {
    }
}
