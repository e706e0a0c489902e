namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope of a full-text search expression.
    /// </summary>
    public interface IFullTextSearchScope : IPropertyOwnerScope
    {
    }
}
