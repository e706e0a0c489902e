namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope that is the intersection of two scopes.
    /// </summary>
    public interface IIntersectPropertyOwnerScope : IPropertyOwnerScope
    {
    }
}
