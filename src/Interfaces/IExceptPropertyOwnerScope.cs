namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Scope that is one scope less another.
    /// </summary>
    public interface IExceptPropertyOwnerScope : IPropertyOwnerScope
    {
    }
}
