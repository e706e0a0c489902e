namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope of the objects linked with another scope.
    /// </summary>
    public interface ILinkedWithPropertyOwnerScope : IPropertyOwnerScope
    {
    }
}
