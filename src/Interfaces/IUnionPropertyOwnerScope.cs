namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope that is the union of two scopes.
    /// </summary>
    public interface IUnionPropertyOwnerScope : IPropertyOwnerScope
    {
    }
}
